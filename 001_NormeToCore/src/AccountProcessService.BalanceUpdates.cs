/*
 * Refreshes balances and statements from the bank side for either both accounts of a transfer or a
 * single account. Each method reads the latest stored movement date for each account, converts it
 * to UTC and keys it by the account's backend id. It passes that map, the credentials and the
 * transaction-number callback to the retrieval service, then refreshes the last-update date from
 * the valid result items. An out-of-sync exception goes to a handler along with a closure that
 * repeats the call, and a batch with errors still records its valid items before being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DDBAC.Net;
using QuasaDex.Misc;
using QuasaDex.Security;

namespace NormeTo.Core
{
    public partial class AccountProcessService : AbstractProcessService, IAccountProcessService
    {
        #region <b> Methods </b>

        /// <summary>
        /// Both accounts are sent in a single retrieval call rather than updated one after another.
        /// </summary>
        public async Task UpdateAccountBalancesAndStatementsForTransfer(Account accountEntity, Account toAccountEntity, Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> determineTransactionNumberCallback, bool retryAllowed)
        {
            // The loop condition is false, so the body runs exactly once, and the return leaves
            // it.
            do // artificial scope.
            {
                // The collection initializer uses Add, so if both accounts share the same
                // BackendId it throws ArgumentException before any bank call. The two date lookups
                // are awaited one after the other, the source account first.
                Dictionary<string, DateTime?> latestCaughtAccountMovementDatesByHBCIAccountNumbers =
                    new Dictionary<string, DateTime?>
                    {
                        {
                            accountEntity.BackendId,
                            this.ConvertToUTCDateTime(
                                await this.accountMovementDataService.GetLatestAccountMovementDateForAccount(
                                    accountEntity.Id.Value).ConfigureAwait(false))
                        },
                        {
                            toAccountEntity.BackendId,
                            this.ConvertToUTCDateTime(
                                await this.accountMovementDataService.GetLatestAccountMovementDateForAccount(
                                    toAccountEntity.Id.Value).ConfigureAwait(false))
                        }
                    };

                try
                {

                    // The accounts reach the retrieval service only as keys of the date map; the
                    // entities themselves are not passed.
                    IList<IBatchJobResultItem> validResultItems = await this.bankSideAccountMovementRetrievalService.UpdateBalancesAndStatementsForTransfer(
                        credentials, determineTransactionNumberCallback,
                        latestCaughtAccountMovementDatesByHBCIAccountNumbers).ConfigureAwait(false);

                    await this.RefreshDateOfLastBalanceAndStatementsUpdatesIfNeeded(validResultItems).ConfigureAwait(false);

                }
                catch (RdhBankContactOutOfSyncException exception)
                {
                    // The handler receives the caller's retryAllowed flag and decides whether to
                    // run the closure. The closure calls this method again with retryAllowed
                    // false, so a second out-of-sync failure is handled with retries disabled.
                    await this.HandleRdhBankContactOutOfSyncExceptionIfPossible(credentials, exception, retryAllowed,
                        async () =>
                        {
                            await this.UpdateAccountBalancesAndStatementsForTransfer(accountEntity, toAccountEntity,
                                credentials, determineTransactionNumberCallback, false).ConfigureAwait(false);
                        }).ConfigureAwait(false);
                }
                catch (BatchJobResultsContainErrorsException exception)
                {
                    // Items that succeeded in a partly failed batch still update the last-refresh
                    // date before the exception reaches the caller.
                    await this.RefreshDateOfLastBalanceAndStatementsUpdatesIfNeeded(exception.ValidResultItems).ConfigureAwait(false);

                    throw exception;
                }

                return;

            } while (false);
        }

        /// <summary>
        /// Follows the same flow as the transfer variant, but for a single account.
        /// </summary>
        public async Task UpdateAccountBalanceAndStatementsForAccount(Account accountEntity, Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> determineTransactionNumberCallback, bool retryAllowed)
        {
            do // artificial scope.
            {
                // The map holds one entry, keyed by this account's BackendId, with the
                // UTC-converted date of its latest stored movement.
                Dictionary<string, DateTime?> latestCaughtAccountMovementDatesByHBCAccountNumbers =
                    new Dictionary<string, DateTime?>
                    {
                        {
                            accountEntity.BackendId,
                            this.ConvertToUTCDateTime(
                                await this.accountMovementDataService.GetLatestAccountMovementDateForAccount(
                                    accountEntity.Id.Value).ConfigureAwait(false))
                        }
                    };

                try
                {

                    IList<IBatchJobResultItem> validResultItems = await this.bankSideAccountMovementRetrievalService.UpdateBalanceAndStatementsForAccount(
                        credentials, determineTransactionNumberCallback,
                        latestCaughtAccountMovementDatesByHBCAccountNumbers).ConfigureAwait(false);

                    await this.RefreshDateOfLastBalanceAndStatementsUpdatesIfNeeded(validResultItems).ConfigureAwait(false);

                }
                catch (RdhBankContactOutOfSyncException exception)
                {
                    // As in the transfer variant, the retry closure passes retryAllowed false,
                    // which limits automatic retries to one through this path.
                    await this.HandleRdhBankContactOutOfSyncExceptionIfPossible(credentials, exception, retryAllowed,
                        async () =>
                        {
                            await this.UpdateAccountBalanceAndStatementsForAccount(accountEntity, credentials,
                                determineTransactionNumberCallback, false).ConfigureAwait(false);
                        }).ConfigureAwait(false);
                }
                catch (BatchJobResultsContainErrorsException exception)
                {
                    // Valid items are recorded first, so a failed batch does not discard the
                    // progress it made.
                    await this.RefreshDateOfLastBalanceAndStatementsUpdatesIfNeeded(exception.ValidResultItems).ConfigureAwait(false);

                    throw exception;
                }

                return;

            } while (false);
        }

        #endregion
    }
}
