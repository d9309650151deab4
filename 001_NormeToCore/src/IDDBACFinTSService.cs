/*
 * Declares how BACSegment orders are built from address, account and debit data, and how a
 * returned segment plus a list of accounts is turned back into DebitData.
 */
using DDBAC.Net.FinTS;
using DDBAC.Net;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NormeTo.Core
{
	public interface IDDBACFinTSService
	{
		Task<BACSegment> CreateChangeAddressOrder(AddressData addressData);
		Task<BACSegment> CreateGetDebitDataOrder(BACAccount bacAccount);
		Task<DebitData> ParseGetDebitDataOrder(IList<Account> accounts, BACSegment segment);
		Task<BACSegment> CreateRejectDebitOrder(BACAccount bacAccount, DebitData debitData);
	}
}
