/*
 * Maps one row of the SQLite "BankContact" table to a property bag and turns it into a BankContact
 * with ToBankContact. The display name, name, user ID, customer ID, PIN, key password, TAN method
 * and characteristics columns carry the MasterKeyDDBACEncryptionHookConverter attribute. The bank
 * code, both label columns and the sync date carry no converter. Reading and writing rows is left
 * to the NMDatabaseObject base and the SQLite mapper.
 */
using SQLite;
using QuasaDex.Data.Sqlite;
using DDBAC.Net;

namespace NormeTo.Core.LegacyDatabase
{
	[Table("BankContact")]
	public class LegacyBankContact : NMDatabaseObject
	{
		private int? id;

		/// <summary>
		/// Id is nullable, so an instance may hold no key, and ToBankContact copies a null Id
		/// across unchanged.
		/// </summary>
		[PrimaryKey]
		public int? Id
		{
			get => id;
			set => id = value;
		}

		private string displayName;

		[NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
		public string DisplayName
		{
			get => displayName;
			set => displayName = value;
		}

		private string bankCode;

		public string BankCode
		{
			get => bankCode;
			set => bankCode = value;
		}

		private string name;

		[NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
		public string Name
		{
			get => name;
			set => name = value;
		}

		private string userIdName;

		public string UserIdName
		{
			get => userIdName;
			set => userIdName = value;
		}

		private string userId;

		[NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
		public string UserId
		{
			get => userId;
			set => userId = value;
		}

		private string customerIdName;

		public string CustomerIdName
		{
			get => customerIdName;
			set => customerIdName = value;
		}

		private string customerId;

		[NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
		public string CustomerId
		{
			get => customerId;
			set => customerId = value;
		}

		private BACSecureString pin;

		[NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
		public BACSecureString Pin
		{
			get => pin;
			set => pin = value;
		}

		private BACSecureString keyPassword;

		[NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
		public BACSecureString KeyPassword
		{
			get => keyPassword;
			set => keyPassword = value;
		}

		private TANMethod selectedTANMethod;

		[NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
		public TANMethod SelectedTANMethod
		{
			get => selectedTANMethod;
			set => selectedTANMethod = value;
		}

		private System.DateTime dateOfLastSync;

		public System.DateTime DateOfLastSync
		{
			get => dateOfLastSync;
			// Every assigned value goes through ToDateTimeInUtc with DateTimeKind.Utc before it is
			// stored, so reading the property back can give a different value than the one
			// assigned.
			set => dateOfLastSync = value.ToDateTimeInUtc(System.DateTimeKind.Utc);
		}

		private BankContactCharacteristics characteristics;

		[NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
		public BankContactCharacteristics Characteristics
		{
			get => characteristics;
			set => characteristics = value;
		}

		/// <summary>
		/// Copies each property one to one into a new BankContact. When a column is added, it must
		/// also be added here, or its value is lost when converting.
		/// </summary>
		public BankContact ToBankContact()
		{
			return new BankContact
			{
				Id = Id,
				DisplayName = DisplayName,
				BankCode = BankCode,
				Name = Name,
				UserIdName = UserIdName,
				UserId = UserId,
				CustomerIdName = CustomerIdName,
				CustomerId = CustomerId,
				Pin = Pin,
				KeyPassword = KeyPassword,
				SelectedTANMethod = SelectedTANMethod,
				DateOfLastSync = DateOfLastSync,
				Characteristics = Characteristics
			};
		}
	}
}
