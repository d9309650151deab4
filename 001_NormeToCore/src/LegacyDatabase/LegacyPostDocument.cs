/*
 * Maps a row of the SQLite table "PostDocument" and copies it, field for field, into a
 * PostDocument through ToPostDocument. Only Name carries the hook converter attribute, and only
 * Date is passed through ToDateTimeInUtc on set.
 */
using System;
using QuasaDex.Data.Sqlite;
using SQLite;

namespace NormeTo.Core.LegacyDatabase
{
	[Table("PostDocument")]
	public class LegacyPostDocument : NMDatabaseObject
	{
		private int? id;
		[PrimaryKey]
		public new int? Id { get { return id; } set { this.id = value; } }

		private string backendId;
		public string BackendId { get { return backendId; } set { this.backendId = value; } }

		private DateTime year;
		/// <summary>
		/// Unlike Date, Year is stored exactly as it is assigned, with no UTC conversion.
		/// </summary>
		public DateTime Year { get { return year; } set { this.year = value; } }

		private int bankContactId;
		public int BankContactId { get { return bankContactId; } set { this.bankContactId = value; } }

		private int accountId;
		public int AccountId { get { return accountId; } set { this.accountId = value; } }

		private string name;
		[NMHookConverter(typeof(MasterKeyDDBACEncryptionHookConverter))]
		public string Name { get { return name; } set { this.name = value; } }

		private DateTime date;
		public DateTime Date { get { return date; } set { this.date = value.ToDateTimeInUtc(DateTimeKind.Utc); } }

		private PostDocument.PostDocumentKind kind;
		public PostDocument.PostDocumentKind Kind { get { return kind; } set { this.kind = value; } }

		private bool isUnread;
		public bool IsUnread { get { return isUnread; } set { this.isUnread = value; } }

		/// <summary>
		/// Builds a new PostDocument from all nine properties; Id stays null when the row has no
		/// key.
		/// </summary>
		public PostDocument ToPostDocument()
		{
			return new PostDocument
			{
				Id = Id,
				BackendId = BackendId,
				Year = Year,
				BankContactId = BankContactId,
				AccountId = AccountId,
				Name = Name,
				Date = Date,
				Kind = Kind,
				IsUnread = IsUnread
			};
		}
	}
}
