/*
 * Refreshes a bank contact's accounts: the banking job service updates templates using each
 * available account's last sync date keyed by IBAN, and balances and transactions are then loaded
 * from the returned batch results. Stored accounts left out by GetAvailableAccounts are passed
 * along as not processed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DDBAC.Net;
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
    public partial class AccountProcessService : AbstractProcessService, IAccountProcessService
    {
        public async Task RefreshAccounts(Credentials A_Credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> A_Func, Boolean A_DeleteCompletedTanMedia)
        {
            IList<Account> allAccounts = await accountDataService.GetAccountsByBankContactId(A_Credentials.BankContact.Id.Value).ConfigureAwait(false);

            // Stays null when the contact has no stored accounts, so UpdateTemplates then gets no
            // sync dates.
            Dictionary<String, DateTime?> availableLastSyncDate = null;

            var notProcessedAccounts = new List<Account>();

            if (allAccounts != null && allAccounts.Count > 0)
            {
                List<Account> availableAccounts = await GetAvailableAccounts(allAccounts).ConfigureAwait(false);

                // ToDictionary throws if two available accounts share an IBAN.
                availableLastSyncDate = availableAccounts.ToDictionary(account => account.IBAN, account => account.LastSyncDate);
                notProcessedAccounts = allAccounts.ToList().Except(availableAccounts).ToList();
            }

            try
            {
                IList<IBatchJobResultItem> batchResultItems = await bankingJobService.UpdateTemplates(A_Credentials, A_Func, availableLastSyncDate).ConfigureAwait(false);

                await GetAccountBalancesAndTransactions(A_Credentials.BankContact, batchResultItems, notProcessedAccounts).ConfigureAwait(false);
            }
            catch (RdhBankContactOutOfSyncException e)
            {
                // Balances are not loaded on this path; recovery gets a callback that reruns
                // UpdateTemplates with false.
                await HandleRdhBankContactOutOfSyncExceptionIfPossible(A_Credentials, e, A_DeleteCompletedTanMedia, async () => await UpdateTemplates(A_Credentials, A_Func, false).ConfigureAwait(false)).ConfigureAwait(false);
            }
            catch (BatchJobResultsContainErrorsException e)
            {
                // On partial failure the valid result items are still processed before the
                // exception is rethrown.
                await GetAccountBalancesAndTransactions(A_Credentials.BankContact, e.ValidResultItems, notProcessedAccounts).ConfigureAwait(false);

                throw e;
            }
        }
    }
}
