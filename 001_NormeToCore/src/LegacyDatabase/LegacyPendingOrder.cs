/*
 * Maps a row of the SQLite table "PendingOrder" onto properties that sqlite-net reads and writes,
 * and copies that row into a PendingOrder through ToPendingOrder. Amount, Currency, the remittee
 * name and IBAN, IntendedUse and Cycle carry an NMHookConverter attribute naming the same
 * converter type. The ids, order type and both dates do not carry it. The two date setters pass
 * each incoming value through ToDateTimeInUtc before storing it.
 */
using System;
using QuasaDex.Data.Sqlite;
using SQLite;

namespace NormeTo.Core.LegacyDatabase
{
	[Table("PendingOrder")]
	public class LegacyPendingOrder : NMDatabaseObject
	{
		private int? id;
		/// <summary>
		/// The new modifier hides the Id inherited from NMDatabaseObject, so code that holds this
		/// object as the base type reaches the base member and not this nullable primary key.
		/// </summary>
		[PrimaryKey]
		public new int? Id { get { return this.id; } set { this.id = value; } }

		private string backendId;
		public string BackendId { get { return this.backendId; } set { this.backendId = value; } }

		private int bankContactId;
		public int BankContactId { get { return this.bankContactId; } set { this.bankContactId = value; } }

		/// <summary>
		/// The backing field is named account_id, but the property it serves is RemitterAccountId.
		/// </summary>
		private int account_id;
		public int RemitterAccountId { get { return this.account_id; } set { this.account_id = value; } }

		private decimal amount;
		[NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
		public decimal Amount { get { return this.amount; } set { this.amount = value; } }

		private Currency currency;
		[NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
		public Currency Currency { get { return this.currency; } set { this.currency = value; } }

		private string remitteeName;
		[NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
		public string RemitteeName { get { return this.remitteeName; } set { this.remitteeName = value; } }

		private string remitteeIban;
		[NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
		public string RemitteeIban { get { return this.remitteeIban; } set { this.remitteeIban = value; } }

		private string intendedUse;
		[NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
		public string IntendedUse { get { return this.intendedUse; } set { this.intendedUse = value; } }

		private OrderType type;
		public OrderType Type { get { return this.type; } set { this.type = value; } }

		private DateTime dateOfExecution;
		/// <summary>
		/// Every assigned value goes through ToDateTimeInUtc with DateTimeKind.Utc, so the getter
		/// returns the converted value and not the one the caller passed.
		/// </summary>
		public DateTime DateOfExecution { get { return this.dateOfExecution; } set { this.dateOfExecution = value.ToDateTimeInUtc(DateTimeKind.Utc); } }

		private StandingOrderCycle cycle;
		[NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
		public StandingOrderCycle Cycle { get { return this.cycle; } set { this.cycle = value; } }

		private DateTime finalExecution;
		/// <summary>
		/// FinalExecution is normalised on set in the same way as DateOfExecution.
		/// </summary>
		public DateTime FinalExecution { get { return this.finalExecution; } set { this.finalExecution = value.ToDateTimeInUtc(DateTimeKind.Utc); } }


		/// <summary>
		/// Copies all thirteen properties one to one into a new PendingOrder, reading the dates
		/// back through their getters, which already hold the converted values.
		/// </summary>
		public PendingOrder ToPendingOrder()
		{
			return new PendingOrder
			{
				Id = this.Id,
				BackendId = this.BackendId,
				BankContactId = this.BankContactId,
				RemitterAccountId = this.RemitterAccountId,
				Amount = this.Amount,
				Currency = this.Currency,
				RemitteeName = this.RemitteeName,
				RemitteeIban = this.RemitteeIban,
				IntendedUse = this.IntendedUse,
				Type = this.Type,
				DateOfExecution = this.DateOfExecution,
				Cycle = this.Cycle,
				FinalExecution = this.FinalExecution
			};
		}
	}
}
