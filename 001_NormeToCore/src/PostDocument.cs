using System;
using System.Text;
using SQLite;

namespace NormeTo.Core
{
	/// <summary>
	/// A document of the bank's post box (statement, contract or security paper) of an account.
	/// </summary>
	public class PostDocument : BaseDatabaseObject
	{
		public enum PostDocumentKind
		{
			Unknown = 0,
			Statement = 1,
			ContractRelated = 2,
			CustomerAndAccountRelated = 3,
			SecurityPaperRelated = 4
		}

		private DateTime year;
		private DateTime date;

		public PostDocument()
		{
		}

		[PrimaryKey]
		public int? Id { get; set; }

		public string BackendId { get; set; }

		public DateTime Year
		{
			get { return year; }
			set { year = value.ToDateTimeInUtc(DateTimeKind.Utc); }
		}

		public int BankContactId { get; set; }

		public int AccountId { get; set; }

		[EncryptedField]
		public string Name { get; set; }

		public DateTime Date
		{
			get { return date; }
			set { date = value.ToDateTimeInUtc(DateTimeKind.Utc); }
		}

		public PostDocumentKind Kind { get; set; }

		public bool IsUnread { get; set; }

		public override byte[] EncryptionContext
		{
			get { return Encoding.UTF8.GetBytes(GetType().FullName + "_" + BankContactId.ToString()); }
		}
	}
}
