using System;
using System.Collections.Generic;
using DDBAC.Net;
using System.Threading.Tasks;
using DDBAC.Net.Services;

namespace NormeTo.Core
{
    public partial class AccountProcessService : AbstractProcessService, IAccountProcessService
    {
        public async Task UpdateOrdersForAccount(Account account, Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, bool handleRdhBankContactOutOfSync)
        {
            Dictionary<string, DateTime?> accountMovementDatesForAccount = new Dictionary<string, DateTime?>();

            accountMovementDatesForAccount.Add(account.BackendId, null);

            try
            {
                IList<IBatchJobResultItem> batchJobResultItems = await this.accountDataService.UpdateOrdersForAccount(credentials, challengeResponseCallback, accountMovementDatesForAccount).ConfigureAwait(false);

                await ProcessBatchJobResultItems(credentials.BankContact, batchJobResultItems).ConfigureAwait(false);
            }
            catch (RdhBankContactOutOfSyncException ex)
            {
                await HandleRdhBankContactOutOfSyncExceptionIfPossible(credentials, ex, handleRdhBankContactOutOfSync, () => UpdateOrdersForAccount(account, credentials, challengeResponseCallback, false)).ConfigureAwait(false);
            }
            catch (BatchJobResultsContainErrorsException ex)
            {
                await ProcessBatchJobResultItems(credentials.BankContact, ex.ValidResultItems).ConfigureAwait(false);

                throw ex;
            }
        }

        public async Task UpdateBalanceAndStatementsForAccount(Account account, Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, bool handleRdhBankContactOutOfSync)
        {
            Dictionary<string, DateTime?> accountMovementDatesForAccount = new Dictionary<string, DateTime?>();

            accountMovementDatesForAccount.Add(account.BackendId, this.ConvertDateTimeToUtcKind(await this.accountMovementDataService.GetLatestAccountMovementDateForAccount(account.Id.Value).ConfigureAwait(false)));

            try
            {
                var batchJobResultItems = await this.accountDataService.UpdateBalanceAndStatementsForAccount(credentials, challengeResponseCallback, accountMovementDatesForAccount).ConfigureAwait(false);

                await this.ProcessBatchJobResultItems(batchJobResultItems).ConfigureAwait(false);
            }
            catch (RdhBankContactOutOfSyncException ex)
            {
                await HandleRdhBankContactOutOfSyncExceptionIfPossible(credentials, ex, handleRdhBankContactOutOfSync, () => UpdateBalanceAndStatementsForAccount(account, credentials, challengeResponseCallback, false)).ConfigureAwait(false);
            }
            catch (BatchJobResultsContainErrorsException ex)
            {
                await ProcessBatchJobResultItems(ex.ValidResultItems).ConfigureAwait(false);

                throw ex;
            }
        }
    }
}
