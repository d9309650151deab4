/*
 * Persists the holdings entries of depot accounts by account id, wrapping every database failure
 * in UnexpectedDatabaseException. Initialize sets up the HoldingsEntry table; the other methods
 * read, replace or delete an account's entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace NormeTo.Core
{
	/// <summary>
	/// Stores the holdings (securities) of depot accounts.
	/// </summary>
	public class HoldingsEntriesDataService : IHoldingsEntriesDataService
	{
		private readonly IDatabaseService _databaseService;

		public HoldingsEntriesDataService(IDatabaseService databaseService)
		{
			_databaseService = databaseService;
		}

		public void Initialize()
		{
			_databaseService.InitializeTable<HoldingsEntry>();
		}

		public async Task<IList<HoldingsEntry>> GetHoldingsEntriesForAccountId(int accountId)
		{
			try
			{
				return await _databaseService.GetAll<HoldingsEntry>(entry => entry.AccountId == accountId).ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				throw new UnexpectedDatabaseException($"Failed to get holdings-entries for account-id '{accountId}'", ex);
			}
		}

		public async Task ReplaceAllHoldingsEntriesForAccounts(IList<Account> accounts, IList<HoldingsEntry> holdingsEntries)
		{
			// These checks sit before the try block, so a null argument surfaces as an assertion
			// failure, not a database exception.
			ArgAssertion.AssertArgumentIsNotNull(accounts, nameof(accounts));
			ArgAssertion.AssertArgumentIsNotNull(holdingsEntries, nameof(holdingsEntries));

			try
			{
				// Accounts without an id are skipped; for ids 3 and 5, the entries of both are
				// deleted before any new entry is written.
				foreach (var account in accounts.Where(a => a.Id.HasValue))
				{
					var accountId = account.Id.Value;
					var currentEntries = await _databaseService.GetAll<HoldingsEntry>(entry => entry.AccountId == accountId).ConfigureAwait(false);
					// Deleting is skipped when the account has no entries yet.
					if (currentEntries.Count > 0)
					{
						await _databaseService.DeleteAll(currentEntries).ConfigureAwait(false);
					}
				}

				// All given entries are written in one call, whichever account they belong to;
				// they are not checked against the accounts list.
				await _databaseService.InsertOrReplaceAll(holdingsEntries).ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				throw new UnexpectedDatabaseException($"Failed to replace the holdings-entries of {accounts.Count} accounts", ex);
			}
		}

		public async Task RemoveHoldingsEntries(int accountId)
		{
			try
			{
				// The matching entries are loaded first, then deleted as a list.
				var entries = await _databaseService.GetAll<HoldingsEntry>(entry => entry.AccountId == accountId).ConfigureAwait(false);
				await _databaseService.DeleteAll(entries).ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				throw new UnexpectedDatabaseException($"Failed to delete holdings-entries for account with id '{accountId}'", ex);
			}
		}
	}
}
