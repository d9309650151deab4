/*
 * Groups HBCI segment codes by business area as string constants, so callers name a segment by
 * area and action instead of by a literal.
 */
namespace NormeTo.Core
{
	public static class HbciCode
	{
		public static class AccountTransactions
		{
			public const string Retrieve = "HKKAZ";
		}

		public static class DateOrders
		{
			public const string Retrieve = "HKCSB";
		}

		public static class Documents
		{
			/// <summary>
			/// This code starts with HI, while the others start with HK.
			/// </summary>
			public const string List = "HIKAU";
			public const string Receipt = "HKQTG";
		}

		public static class PayeeAccounts
		{
			public const string Retrieve = "HKCUB";
		}

		public static class Saldo
		{
			public const string Retrieve = "HKSAL";
		}

		public static class StandingOrders
		{
			public const string Retrieve = "HKCDB";
		}

		public static class Templates
		{
			public const string Retrieve = "HKCVB";
		}
	}
}
