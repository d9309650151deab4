/*
 * Stores and reads AccountMovement rows through the injected IDatabaseService, matched by account
 * id plus either a backend id or a row id. Initialize has to run before the other methods so the
 * table exists. Apart from Initialize, each method that calls the database itself rethrows any
 * failure as UnexpectedDatabaseException wrapping the original. Lookups that find several matching
 * rows log a warning and return the first one. GetLatestAccountMovementDateForAccount reuses
 * GetAccountMovementsByAccountId instead of querying on its own.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using MvvmCross.Platform;

namespace NormeTo.Core
{
    public class AccountMovementDataService
        : IAccountMovementDataService
    {
        /// <summary>
        /// Tag passed to Mvx.TaggedWarning for the duplicate-row warnings.
        /// </summary>
        private const string tag = "DB";

        private readonly IDatabaseService _databaseService;

        public AccountMovementDataService(IDatabaseService databaseService)
        {
            _databaseService = databaseService;
        }

        public void Initialize()
        {
            _databaseService.InitializeTable<AccountMovement>();
        }

        /// <summary>
        /// Returns the row matching both ids, inserting one first when none exists; after the
        /// insert it calls itself again so the caller gets the row as read back from the database.
        /// </summary>
        public async Task<AccountMovement> GetOrCreateAccountMovement(int accountId, string backendId)
        {
            // This check sits outside the try, so a null backendId is not turned into
            // UnexpectedDatabaseException.
            ArgAssertion.AssertArgumentIsNotNull(backendId, nameof(backendId));

            try
            {
                // Rows whose BackendId is null are excluded before Equals is called on it.
                var existingAccountMovements = await _databaseService
                    .GetAll<AccountMovement>(am => am.AccountId == accountId && am.BackendId != null && am.BackendId.Equals(backendId))
                    .ConfigureAwait(false);

                if (existingAccountMovements.Count > 1)
                {
                    Mvx.TaggedWarning(tag, $"GetOrCreateAccountMovement(int accountId={accountId}, string backendId={backendId} found {existingAccountMovements.Count} AccountMovement-objects. Only the first found AccountMovement is returned!");
                    return existingAccountMovements[0];
                }

                if (existingAccountMovements.Count == 1)
                {
                    return existingAccountMovements[0];
                }

                // IsNew is set only on rows created here, letting callers tell a fresh insert from
                // an existing row.
                var newAccountMovement = new AccountMovement
                {
                    Id = null, // null triggers database-autoincrement
                    AccountId = accountId,
                    BackendId = backendId,
                    CreationDateTime = DateTime.UtcNow,
                    IsNew = true
                };

                await _databaseService.InsertOrReplace(newAccountMovement).ConfigureAwait(false);

                // The second call finds the inserted row rather than returning the local object,
                // whose Id was left null.
                return await GetOrCreateAccountMovement(accountId, backendId).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException($"Failed to get or create account movement for account-id '{accountId}' with hash-value '{backendId}'", ex);
            }
        }

        public async Task UpdateAccountMovements(IList<AccountMovement> accountMovements)
        {
            if (accountMovements == null)
                throw new ArgumentNullException(nameof(accountMovements));

            try
            {
                await _databaseService.InsertOrReplaceAll(accountMovements).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // The message reports how many rows were in the failed batch.
                throw new UnexpectedDatabaseException($"Failed to update {accountMovements.Count} account-movements", ex);
            }
        }

        public async Task<IList<AccountMovement>> GetAccountMovementsByAccountId(int accountId)
        {
            try
            {
                var accountMovements = await _databaseService
                    .GetAll<AccountMovement>(movement => movement.AccountId == accountId)
                    .ConfigureAwait(false);

                // Newest CreationDateTime comes first in the returned list.
                return accountMovements.OrderByDescending(m => m.CreationDateTime).ToList();
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException($"Failed to get account-movement for account-id '{accountId}'", ex);
            }
        }

        public async Task<AccountMovement> GetAccountMovementByIds(int accountId, int accountMovementId)
        {
            try
            {
                // Only accountMovementId filters the query; accountId appears just in the warning
                // text.
                var result = await _databaseService
                    .GetAll<AccountMovement>(am => am.Id == accountMovementId)
                    .ConfigureAwait(false);

                if (result == null)
                    return null;

                if (result.Count > 1)
                {
                    Mvx.TaggedWarning(tag, $"GetAccountMovementByIds(int accountId={accountId}, int accountMovemenId={accountMovementId} found {result.Count} AccountMovement-objects. Only the first found AccountMovement is returned!");
                    return result[0];
                }

                return result.Count == 0 ? null : result[0];
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException($"Failed to get account-movement with id '{accountMovementId}'", ex);
            }
        }

        /// <summary>
        /// Returns default(DateTime), that is DateTime.MinValue, when the account has no movements.
        /// </summary>
        public async Task<DateTime> GetLatestAccountMovementDateForAccount(int accountId)
        {
            var movements = await GetAccountMovementsByAccountId(accountId).ConfigureAwait(false);

            if (movements == null || movements.Count == 0)
                return default(DateTime);

            // Re-sorts by EntryDate, so the creation-date order from
            // GetAccountMovementsByAccountId does not decide the result; for entry dates of 1
            // March and 5 March it returns 5 March.
            return movements.OrderByDescending(x => x.EntryDate).ToList()[0].EntryDate;
        }

        public async Task RemoveAccountMovements(int accountId)
        {
            try
            {
                // Rows are loaded first and then deleted as a set; an account without movements
                // passes an empty list to DeleteAll.
                var movements = await _databaseService.GetAll<AccountMovement>(movement => movement.AccountId == accountId).ConfigureAwait(false);
                await _databaseService.DeleteAll(movements).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                throw new UnexpectedDatabaseException($"Failed to delete account-movements for account with id '{accountId}'", ex);
            }
        }
    }
}
