/*
 * Keeps holdings entries per account: read them by account id, replace them for several accounts
 * at once, or remove them by account id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NormeTo.Core
{
	public interface IHoldingsEntriesDataService
	{
		void Initialize();

		Task<IList<HoldingsEntry>> GetHoldingsEntriesForAccountId(int accountId);

		Task ReplaceAllHoldingsEntriesForAccounts(IList<Account> accounts, IList<HoldingsEntry> holdingsEntries);

		Task RemoveHoldingsEntries(int accountId);
	}
}
