/*
 * Refreshes balance and statements for one account by looking up its latest stored movement date,
 * sending it to the batch job backend keyed by the account's backend id, and then saving the
 * results and updating waiting-for-response flags. An RDH bank contact out-of-sync error is handed
 * to a handler that may rerun the update, and a batch with errors still has its valid items saved
 * before the exception is rethrown.
 */
using System;
using System.Collections.Generic;
using DDBAC.Net;
using System.Threading.Tasks;
using DDBAC.Net.Services;

namespace NormeTo.Core
{
    public partial class AccountProcessService : AbstractProcessService, IAccountProcessService
    {
        private async Task UpdateAccountStatementsForAccount(Account account, Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, bool handleRdhBankContactOutOfSync)
        {
            Dictionary<string, DateTime?> accountMovementDatesForAccount = new Dictionary<string, DateTime?>();

            // SpecifyKind only relabels the stored date as UTC and leaves its clock value
            // unchanged.
            accountMovementDatesForAccount.Add(account.BackendId, DateTime.SpecifyKind(await this.accountMovementDataService.GetLatestAccountMovementDateForAccount(account.Id.Value).ConfigureAwait(false), DateTimeKind.Utc));

            try
            {
                var batchJobResultItems = await this.batchJobBackendService.UpdateBalanceAndStatementsForAccount(credentials, challengeResponseCallback, accountMovementDatesForAccount).ConfigureAwait(false);

                await this.UpdateWaitingForResponseFlagOfAccountsAndSaveResults(batchJobResultItems, credentials.BankContact).ConfigureAwait(false);
            }
            catch (RdhBankContactOutOfSyncException ex)
            {
                // The rerun passes false, so a nested out-of-sync error is handed on with handling
                // turned off.
                await HandleRdhBankContactOutOfSyncExceptionIfPossible(credentials, ex, handleRdhBankContactOutOfSync, () => UpdateAccountStatementsForAccount(account, credentials, challengeResponseCallback, false)).ConfigureAwait(false);
            }
            catch (BatchJobResultsContainErrorsException ex)
            {
                // Saving the valid items first keeps the partial successes when the exception
                // propagates.
                await UpdateWaitingForResponseFlagOfAccountsAndSaveResults(ex.ValidResultItems, credentials.BankContact).ConfigureAwait(false);

                throw ex;
            }
        }
    }
}
