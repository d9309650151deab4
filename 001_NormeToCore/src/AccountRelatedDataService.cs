/*
 * Deletes all data stored for an account: its view configuration, its movements and its holdings
 * entries, each through its own injected data service. Each removal is awaited before the next
 * begins, and a list of accounts is handled one account after another.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NormeTo.Core
{
	public class AccountRelatedDataService : IAccountRelatedDataService
	{
		private readonly IAccountViewConfigDataService _accountViewConfigDataService;
		private readonly IAccountMovementDataService _accountMovementsDataService;
		private readonly IHoldingsEntriesDataService _holdingsEntriesDataService;
		
		public AccountRelatedDataService(IAccountViewConfigDataService accountViewConfigDataService,IAccountMovementDataService accountMovementsDataService,IHoldingsEntriesDataService holdingEntriesDataService)
		{
			_accountViewConfigDataService = accountViewConfigDataService;
			_accountMovementsDataService = accountMovementsDataService;
			_holdingsEntriesDataService = holdingEntriesDataService;
		}

		public async Task RemoveDataRelatedToAccount(int accountId)
		{
			// ConfigureAwait(false) lets the continuation run off the caller's context; if one
			// removal throws, the removals after it are not attempted.
			await  _accountViewConfigDataService.RemoveAccountViewConfig(accountId).ConfigureAwait(false);
			await  _accountMovementsDataService.RemoveAccountMovements(accountId).ConfigureAwait(false);
			await _holdingsEntriesDataService.RemoveHoldingsEntries(accountId).ConfigureAwait(false);
		}

		public async Task RemoveDataRelatedToAccounts(IList<Account> accounts)
		{
			// Id is read through .Value, so an account whose Id is null throws before any of its
			// data is removed.
			foreach (var account in accounts)
				await RemoveDataRelatedToAccount(account.Id.Value).ConfigureAwait(false);
		}
	}
}
