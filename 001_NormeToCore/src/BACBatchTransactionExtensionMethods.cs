/*
 * Classifies a batch transaction by exact, case-sensitive string match: the templates check reads
 * the order segment's type code, and the other checks read the transaction name.
 */
using DDBAC.Net;

namespace NormeTo.Core
{
	public static class BACBatchTransactionExtensionMethods
	{
		public static bool IsTemplatesRetrievalTransaction(this BACBatchTransaction transaction)
		{
			// A null order segment or segment type throws here instead of returning false; the
			// same holds for a null name below.
			return transaction.OrderSegment.Type.Equals("HKCVB");
		}

		public static bool IsXkolbMobileTransaction(this BACBatchTransaction transaction)
		{
			return transaction.Name.Equals("xkolb_mobile");
		}

		public static bool IsXkolbIpCostTransaction(this BACBatchTransaction transaction)
		{
			return transaction.Name.Equals("xkolb_ipcost");
		}

		public static bool IsXkolbTbStatusTransaction(this BACBatchTransaction transaction)
		{
			return transaction.Name.Equals("xkolb_tb_status");
		}

		public static bool IsXkolbCardTransaction(this BACBatchTransaction transaction)
		{
			return transaction.Name.Equals("xkolb_card");
		}
	}
}
