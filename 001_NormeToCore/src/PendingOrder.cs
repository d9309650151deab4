/*
 * Holds one pending bank order as a SQLite row: the contact and account ids, order type and dates
 * are plain columns, while the properties tagged EncryptedField carry the sensitive details. Both
 * date setters pass values through ToDateTimeInUtc, and EncryptionContext derives per-record bytes
 * from the identifiers.
 */
using System;
using SQLite;

namespace NormeTo.Core
{
	public class PendingOrder:BaseDatabaseObject, IBatchJobResultItem
	{
		#region SQL

		[PrimaryKey]
		public int? Id { get; set; }

		public string BackendId { get; set; }

		public int BankContactId { get; set; }

		public int RemitterAccountId { get; set; }

		[EncryptedField]
		public decimal Amount { get; set; }

		[EncryptedField]
		public Currency Currency { get; set; }

		[EncryptedField]
		public string RemitteeName { get; set; }

		[EncryptedField]
		public string RemitteeIban { get; set; }

		[EncryptedField]
		public string IntendedUse { get; set; }

		public OrderType Type { get; set; }

		private DateTime dateOfExecution;

		public DateTime DateOfExecution {
			get{ return dateOfExecution; }
			// Every assignment goes through the conversion, so the field holds only the converted
			// value.
			set{ dateOfExecution = value.ToDateTimeInUtc (DateTimeKind.Utc); }
		}

		[EncryptedField]
		public StandingOrderCycle Cycle{ get; set; }

		private DateTime finalExecution;

		public DateTime FinalExecution {
			get { return finalExecution; }
			set { finalExecution = value.ToDateTimeInUtc (DateTimeKind.Utc); }
		}

		public override byte[] EncryptionContext {
			get {
				// The context is the type name, BackendId, BankContactId and RemitterAccountId
				// joined by underscores, so changing any of these changes the context. A null
				// BackendId concatenates as an empty segment.
				return System.Text.Encoding.UTF8.GetBytes (GetType ().FullName + "_" + BackendId + "_" + BankContactId + "_" + RemitterAccountId);}
		}

		#endregion
	}
}
