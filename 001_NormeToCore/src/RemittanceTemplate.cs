/*
 * Stores a saved transfer template as a SQLite row keyed by Id, with several content properties
 * marked EncryptedField. Equality looks only at what the template would send: name, recipient,
 * IBAN, intended use, amount and currency. EncryptionContext is built from the type name and the
 * three identifiers, so changing BackendId, BankContactId or RemitterAccountId changes the context
 * bytes.
 */
using System;
using System.Text;
using Newtonsoft.Json;
using QuasaDex.Misc.Core;
using QuasaDex.Security;
using SQLite;

namespace NormeTo.Core
{
	public class RemittanceTemplate : BaseDatabaseObject, IBatchJobResultItem, IEquatable<RemittanceTemplate>
	{
		int? _id;
		string _backendId;
		int _bankContactId;
		int _remitterAccountId;
		string _name;
		string _recipientName;
		string _recipientIban;
		string _intendedUse;
		decimal _amount;
		Currency _currency;
		DateTime _lastUsedInRemittance;

		public RemittanceTemplate ()
		{
		}

		[PrimaryKey]
		public int? Id {
			get {
				return _id;
			}
			set {
				_id = value;
			}
		}

		public string BackendId {
			get {
				return _backendId;
			}
			set {
				_backendId = value;
			}
		}

		public int BankContactId {
			get {
				return _bankContactId;
			}
			set {
				_bankContactId = value;
			}
		}

		public int RemitterAccountId {
			get {
				return _remitterAccountId;
			}
			set {
				_remitterAccountId = value;
			}
		}

		[EncryptedField]
		public string Name {
			get {
				return _name;
			}
			set {
				_name = value;
			}
		}

		[EncryptedField]
		public string RecipientName {
			get {
				return _recipientName;
			}
			set {
				_recipientName = value;
			}
		}

		[EncryptedField]
		public string RecipientIban {
			get {
				return _recipientIban;
			}
			set {
				_recipientIban = value;
			}
		}

		[EncryptedField]
		public string IntendedUse {
			get {
				return _intendedUse;
			}
			set {
				_intendedUse = value;
			}
		}

		[EncryptedField]
		public decimal Amount {
			get {
				return _amount;
			}
			set {
				_amount = value;
			}
		}

		[EncryptedField]
		public Currency Currency {
			get {
				return _currency;
			}
			set {
				_currency = value;
			}
		}

		public DateTime LastUsedInRemittance {
			get {
				return _lastUsedInRemittance;
			}
			set {
				// Every assigned value is passed through ToDateTimeInUtc with DateTimeKind.Utc
				// before it is stored, and the getter returns that stored result unchanged.
				_lastUsedInRemittance = value.ToDateTimeInUtc(DateTimeKind.Utc);
			}
		}

		/// <summary>
		/// Id, BackendId, BankContactId, RemitterAccountId and LastUsedInRemittance are not
		/// compared here, so two stored copies with different keys count as equal. String checks
		/// use ordinal, case-sensitive comparison, and two null strings count as equal.
		/// </summary>
		public bool Equals (RemittanceTemplate other)
		{
			if (other == null)
				return false;

			if (Name != other.Name)
				return false;

			if (RecipientName != other.RecipientName)
				return false;

			if (RecipientIban != other.RecipientIban)
				return false;

			if (IntendedUse != other.IntendedUse)
				return false;

			if (Amount != other.Amount)
				return false;

			// When this Currency is non-null, its own Equals decides the result. When it is null,
			// the templates are equal only if the other Currency is also null.
			if (this.Currency != null)
				return this.Currency.Equals (other.Currency);

			if (other.Currency != null)
				return false;

			return true;
		}

		#region Implementation of IEncryptionEntity

		public override byte [] EncryptionContext {
			get {
				// String concatenation treats a null BackendId as empty. For example, null, 5 and
				// 7 give "NormeTo.Core.RemittanceTemplate__5_7" before UTF-8 encoding.
				return Encoding.UTF8.GetBytes (this.GetType ().FullName + "_" + BackendId + "_" + BankContactId + "_" + RemitterAccountId);
			}
		}
		#endregion
	}
}
