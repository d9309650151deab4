/*
 * Handles what the finances view does when it appears. It reloads bank contacts and
 * synchronization progress, then does one of three things: resumes a TAN challenge the user left
 * the app for, synchronizes with credentials stored earlier, or just redraws the view. Smart
 * auto-synchronization may follow. It also sends unapproved or blocked contacts to their screens
 * and turns contact lists into id-based synchronization.
 */
using System.Linq;
using System.Collections.Generic;

using System.Threading.Tasks;
using System;

using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.PhoneCall;


using SQLite;
using DDBAC.Net.Services;
using DDBAC.Net.FinTS;
using System.Net.Http;

namespace NormeTo.Core
{
    public partial class FinancesViewModel
        : BaseTanChallengeViewModel
    {
        /// <summary>
        /// Approval is checked first, so an unapproved contact goes to activation even if it is
        /// also blocked. An approved, unblocked contact causes no navigation.
        /// </summary>
        void InitiateCommunication(BankContactItem item) {
            if (!item.IsApproved) {
                ShowViewModel<ActivateBankContactViewModel>(new NavigationParameter<int>(item.BankContact.Id.Value));
            } else if (item.IsBlocked) {
                ShowViewModel<BlockedBankContactDetailViewModel>(new NavigationParameter<int>(item.BankContact.Id.Value));
            }
        }

        /// <summary>
        /// Sets the contact state back to Unknown and both progress values to zero before
        /// reloading, so the view starts from a blank state.
        /// </summary>
        async void ResetAndRefresh() {
            HasBankContacts = FinancesViewBankContactUpdateState.Unknown;
            PreviousPercentage = 0;
            SynchronizationProgress = 0;
            await LoadBankContactsAsync(false);
            UpdateView();
        }

        private async void RefreshOnAppearing() {
            isActive = true;
            InitializeView();
            // The pending credentials are copied and cleared before any await, so each set is used
            // at most once.
            var askForCreedentials = pendingCredentials != null;
            Credentials creds = pendingCredentials;
            pendingCredentials = null;
            var hasLeftApplication = tanChallengeState.HasLeftApplicationOnP2RTanChallenge;
            if (!hasLeftApplication && !askForCreedentials) {
                // StartNew<Task> yields a Task<Task>. Awaiting it waits only until LoadDataAsync
                // hands back its task, not until that task completes.
                await Task.Factory.StartNew<Task>(LoadDataAsync);
            }
            await LoadBankContactsAsync(false);
            var pro = SynchronizationProgressExtensionMethods.ToOverallProgress(synchronizationService.CurrentSynchronizationProgresses);
            UpdateSynchronizationProgress(pro);
            UpdateSynchronizationState(pro);
            await accountSuggestionService.ClearSavedAccountForAccountSuggestion();
            // A left TAN challenge takes precedence over pending credentials. Only the last branch
            // redraws the view directly.
            if (hasLeftApplication) {
                tanChallengeState.HasLeftApplicationOnP2RTanChallenge = false;
                await Synchronize(tanChallengeState.P2RTanChallengeBankContactIds, false, false);
            } else if (askForCreedentials) {
                await SynchronizeWithCredentialsAsync(creds);
            } else {
                UpdateView();
            }
            // This runs after whichever branch above was taken.
            if (autoSynchronization == AutoSynchronization.Smart) {
                await AutoSynchronizeAsync();
            }
        }

        /// <summary>
        /// Synchronizes the bank contacts.
        /// </summary>
        /// <param name="bankContacts">Bank contacts.</param>
        /// <param name="performFIDAUDownload">Passed on to the synchronization.</param>
        /// <param name="force">Passed on to the synchronization.</param>
        private async Task SynchronizeBankContacts(IList<BankContact> bankContacts, bool performFIDAUDownload = false, bool force = false) {
            // Contacts without an id are skipped. A null list makes the whole chain null, so
            // Synchronize receives null.
            await Synchronize(bankContacts?.Where(s => s.Id.HasValue)
                                .Select(s => s.Id.Value).ToList(),
                              performFIDAUDownload, force);
        }
    }
}
