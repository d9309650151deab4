/*
 * Represents one security holding of an account as a SQLite row, with most holding fields marked
 * for encryption, its price date passed through UTC conversion, and an encryption context built
 * from the type name and account id.
 */
using System;
using QuasaDex.Data.Core;
using QuasaDex.Misc.Core;
using SQLite;
namespace NormeTo.Core
{
	public class HoldingsEntry : BaseDatabaseObject, IBatchJobResultItem
	{
		private DateTime dateOfPrice;

		[PrimaryKey]
		public int? Id { get; set; }

		public int AccountId { get; set; }

		[EncryptedField]
		public string Wkn { get; set; }

		[EncryptedField]
		public string Isin { get; set; }

		[EncryptedField]
		public string Name { get; set; }

		[EncryptedField]
		public decimal Quantity { get; set; }

		[EncryptedField]
		public decimal PricePerUnit { get; set; }

		[EncryptedField]
		public Currency Currency { get; set; }

		[EncryptedField]
		public bool IsQuotedInPercent { get; set; }

		public DateTime DateOfPrice
		{
			get { return dateOfPrice; }
			// Every assigned date goes through ToDateTimeInUtc before being stored, so the getter
			// returns the converted value.
			set { dateOfPrice = value.ToDateTimeInUtc (DateTimeKind.Utc); }
		}

		public override byte[] EncryptionContext
		{
			// For account 42 the context is the type's full name plus "_42" in UTF-8, so it
			// differs per account and changes whenever AccountId does.
			get { return System.Text.Encoding.UTF8.GetBytes (GetType ().FullName + "_" + AccountId.ToString ()); }
		}
	}
}
