/*
 * Maps a row of the RemittanceTemplate table to a RemittanceTemplate by copying each column into a
 * new object. Six properties carry an NMHookConverter attribute naming
 * MasterKeyDDBACEncryptionHookConverter, but nothing in this class calls that converter.
 * LastUsedInRemittance changes each value as it is set, so the stored date is always the converted
 * one.
 */
using System;
using System.Linq.Expressions;
using QuasaDex.Data.Sqlite;
using SQLite;

namespace NormeTo.Core.LegacyDatabase
{
	[Table("RemittanceTemplate")]
	public class LegacyRemittanceTemplate : NMDatabaseObject
	{
		private DateTime _lastUsedInRemittance;

		/// <summary>
		/// Id is nullable, and a null Id is copied unchanged into the result.
		/// </summary>
		[PrimaryKey]
		public int? Id { get; set; }

		public string BackendId { get; set; }

		public int BankContactId { get; set; }

		public int RemitterAccountId { get; set; }

		[NMHookConverter(typeof (MasterKeyDDBACEncryptionHookConverter))]
		public string Name { get; set; }

		[NMHookConverter(typeof (MasterKeyDDBACEncryptionHookConverter))]
		public string RecipientName { get; set; }

		[NMHookConverter(typeof (MasterKeyDDBACEncryptionHookConverter))]
		public string RecipientIban { get; set; }

		[NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
        public string IntendedUse { get; set; }

		[NMHookConverter(typeof (MasterKeyDDBACEncryptionHookConverter))]
		public decimal Amount { get; set; }

		[NMHookConverter(typeof (MasterKeyDDBACEncryptionHookConverter))]
		public Currency Currency { get; set; }

		public DateTime LastUsedInRemittance
		{
			get { return _lastUsedInRemittance; }
			// Every assignment goes through ToDateTimeInUtc with DateTimeKind.Utc, so the getter
			// never returns the raw value that was set.
			set { _lastUsedInRemittance = value.ToDateTimeInUtc(DateTimeKind.Utc); }
		}


		/// <summary>
		/// All eleven mapped properties are copied, and LastUsedInRemittance is read through its
		/// getter, so the result receives the converted date.
		/// </summary>
		public RemittanceTemplate ToRemittanceTemplate()
		{
			return new RemittanceTemplate
			{
				Id = Id,
				BackendId = BackendId,
				BankContactId = BankContactId,
				RemitterAccountId = RemitterAccountId,
				Name = Name,
				RecipientName = RecipientName,
				RecipientIban = RecipientIban,
				IntendedUse = IntendedUse,
				Amount = Amount,
				Currency = Currency,
				LastUsedInRemittance = LastUsedInRemittance,
			};
		}
	}
}
