/*
 * Stores PendingOrder records: replace all of them for one BankContact, read them by OrderType or
 * by id, or remove them by bank contact id; Initialize is synchronous.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NormeTo.Core
{
	public interface IPendingOrdersDataService
	{
		void Initialize ();

		Task ReplaceAllPendingOrdersForBankContact(BankContact bankContact, IList<PendingOrder> pendingOrders);

		Task<IList<PendingOrder>> GetPendingOrders (OrderType orderType);

		Task<PendingOrder> GetPendingOrder (int pendingOrderId);

		Task RemovePendingOrders(int bankContactId);
	}
}
