/*
 * Maintains the finance overview's list of bank contacts and their accounts: it loads them into
 * item objects, reloads them on update or synchronization messages, and turns selection, reorder
 * and edit-mode actions into navigation or state changes. Loading runs from
 * LoadBankContactItemsAsync through CreateBankContactItemAsync to LoadAccountItemsAsync, building
 * one BankContactItem per contact and one AccountItem per account, each constructed with the
 * shared synchronizationProcessService. The finished list replaces BankContactItems in a single
 * assignment. RefreshAsync synchronizes first and reloads afterwards, with SetIsSynchronizing set
 * around the synchronization. Progress messages update both SynchronizationProgress and
 * LoadingProgress, and selection handlers record a tracking event before navigating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DDBAC.Net;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

using QuasaDex.Data.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;

namespace NormeTo.Core
{
    public partial class FinancesViewModel : BaseTanChallengeViewModel
    {
        /// <summary>
        /// Runs as an async void message handler, so any loading exception is caught here and
        /// BankContactItems keeps its previous contents.
        /// </summary>
        private async void OnUpdateFinances(UpdateFinancesMessage _)
        {
            try
            {
                var bankContactItems = await LoadBankContactItemsAsync();
                BankContactItems = bankContactItems;
            }
            catch (Exception)
            {
                // Keep the current items when loading fails
            }
        }

        /// <summary>
        /// Rebuilds the whole list after a credentials update; unlike OnUpdateFinances, this
        /// handler has no try/catch around the load.
        /// </summary>
        private async void OnUpdateBankContactWithCredentials(UpdateBankContactWithCredentialsMessage _)
        {
            var bankContactItems = await LoadBankContactItemsAsync();
            BankContactItems = bankContactItems;
        }

        private void OnSynchronizationProgress(SynchronizationProgressMessage _)
        {
            // Folds every current per-contact progress into one overall value, which then drives
            // both progress properties.
            var synchronizationProgress = synchronizationProcessService.CurrentSynchronizationProgresses.ToOverallProgress();
            UpdateSynchronizationProgress(synchronizationProgress);
            UpdateLoadingProgress(synchronizationProgress);
            // The comparison is strict, so 0.99995 ends synchronizing and an exact 0.9999 does
            // not; the margin absorbs float rounding just below 1.
            if (synchronizationProgress > 0.9999)
            {
                SetIsSynchronizing(false);
            }
        }

        private void UpdateSynchronizationProgress(float progress)
        {
            // Keeps the old value before overwriting it, so both the previous and the new progress
            // are available at once.
            PreviousPercentage = this.SynchronizationProgress;
            this.SynchronizationProgress = progress;
        }

        private async void UpdateLoadingProgress(float progress)
        {
            float synchronizationProgress;

            // Below 1 the value is nudged up by 0.001, for example 0.5 becomes 0.501. At 1 or more
            // the exact value is shown for 500 ms and then LoadingProgress becomes -1.
            if (progress < 1)
            {
                // To prevent flickering
                synchronizationProgress = progress + 0.001f;
                // Sync on MainThread to ensure to progress don't replace progress signal
                await InvokeOnMainThreadAsync(() => LoadingProgress = synchronizationProgress);
            }
            else
            {
                // Sync on MainThread to ensure to progress don't replace progress signal
                await InvokeOnMainThreadAsync(() => LoadingProgress = progress);

                await Task.Delay(500);

                // This reset is not wrapped in InvokeOnMainThreadAsync, unlike the two assignments
                // above it.
                LoadingProgress = -1;
            }
        }

        private void DeselectAllBankContactItems()
        {
            foreach (var bank in BankContactItems)
            {
                bank.IsSelected = false;
            }
        }

        private void DeselectAllAccountItems()
        {
            // Flattens the accounts of every bank contact into one sequence, so every account in
            // the list is cleared.
            foreach (var accountItem in from bank in BankContactItems from accountItem in bank.AccountItems select accountItem)
            {
                accountItem.IsSelected = false;
            }
        }

        private async Task ReloadBankContactItemsAsync()
        {
            var bankContactItems = await LoadBankContactItemsAsync();

            BankContactItems = bankContactItems;
        }

        private async Task<IList<BankContactItem>> LoadBankContactItemsAsync()
        {
            // With ConfigureAwait(false) the rest of the load may run off the calling context;
            // only the caller assigns the result to BankContactItems.
            var bankContacts = await this.GetBankContactsAsync().ConfigureAwait(continueOnCapturedContext: false);
            var bankContactItems = new List<BankContactItem>();

            foreach (var bankContact in bankContacts)
            {
                // Contacts are processed one after another, so the items keep the order returned
                // by GetBankContactsAsync.
                var bankContactItem = await CreateBankContactItemAsync(bankContact);

                bankContactItems.Add(bankContactItem);
            }

            return bankContactItems;
        }

        private async Task<BankContactItem> CreateBankContactItemAsync(BankContact bankContact)
        {
            var accounts = await LoadAccountItemsAsync(bankContact).ConfigureAwait(continueOnCapturedContext: false);
            var bankContactItem = new BankContactItem(this.synchronizationProcessService)
            {
                BankContact = bankContact,
                AccountItems = accounts
            };

            return bankContactItem;
        }

        private async Task<IList<AccountItem>> LoadAccountItemsAsync(BankContact bankContact)
        {
            var accounts = await this.GetAccountsAsync(bankContact).ConfigureAwait(continueOnCapturedContext: false);
            var accountItems = new List<AccountItem>();

            foreach (var account in accounts)
            {
                // Each account gets its own OrderModel built from the pair of its bank contact and
                // the account.
                var orderModel = OrderModel.Create(bankContact, account);
                var accountItem = new AccountItem(this.synchronizationProcessService)
                {
                    Account = account,
                    OrderModel = orderModel
                };

                accountItems.Add(accountItem);
            }

            return accountItems;
        }

        private async Task RefreshAsync()
        {
            // The reload must wait for synchronization so it reads the data that synchronization
            // just produced.
            await this.SynchronizeBankContactsAsync().ConfigureAwait(continueOnCapturedContext: false);
            await this.ReloadBankContactItemsAsync().ConfigureAwait(continueOnCapturedContext: false);
        }

        private async Task SynchronizeBankContactsAsync()
        {
            // The synchronization task starts before the flag is set; the finally block clears the
            // flag whether the task succeeds or throws.
            var synchronizationTask = this.synchronizationProcessService.SynchronizeAsync();

            this.SetIsSynchronizing(true);

            try
            {
                await synchronizationTask.ConfigureAwait(continueOnCapturedContext: false);
            }
            finally
            {
                this.SetIsSynchronizing(false);
            }
        }

        private async void ReloadOnViewModelWillAppear()
        {
            // Runs the base appear hook first, then reloads the list every time the view is about
            // to appear.
            base.OnViewModelWillAppear();

            await ReloadBankContactItemsAsync();
        }

        private async void OnBankContactItemSelected(BankContactItem bankContactItem)
        {
            await TrackAction(NMEvent.Setup_BankingOverview_BankContact);

            ShowBankContactItem(bankContactItem);
        }

        private void ShowBankContactItem(BankContactItem bankContactItem)
        {
            // In View state, tapping a contact only expands or collapses its accounts and does not
            // navigate.
            if (ViewModelState == FinancesViewModelState.View)
            {
                ToggleShowAccountsForBankContactItem(bankContactItem);
                return;
            }

            // Only on iOS tablets is a contact marked as selected; clearing the others first
            // leaves exactly this one selected.
            if (deviceInfoService.FormFactor == NMFormFactor.Tablet && deviceInfoService.Platform == NMPlatform.iOS)
            {
                DeselectAllBankContactItems();
                bankContactItem.IsSelected = true;
            }

            var bankContactId = bankContactItem.BankContact.Id;
            // Contacts with a PIN security method open the PIN/TAN detail, and all others open the
            // key data detail; both pass the contact's Id.Value.
            if (bankContactItem.BankContact.Characteristics.SecurityMethod.IsPinSecurityMethod())
            {
                base.ShowViewModel<BankContactPinTanMethodDetailViewModel>(new { bankContactId = bankContactId.Value }, null, null);
                return;
            }

            base.ShowViewModel<BankContactKeyDataMethodDetailViewModel>(new { bankContactId = bankContactId.Value }, null, null);
        }

        private async void OnAccountItemSelected(AccountItem accountItem)
        {
            await TrackAction(NMEvent.Setup_BankingOverview_Account);

            ShowAccountItem(accountItem);
        }

        private void ShowAccountItem(AccountItem accountItem)
        {
            var bankContactItem = accountItem.BankContactItem;
            base.ShowViewModel<TabBalancesViewModel>(new { bankContactId = bankContactItem.BankContact.Id.Value, accountId = accountItem.Account.Id.Value }, null, null);
        }

        private void OnBankContactItemMoved(ItemMovedToIndexArgs<BankContactItem> args)
        {
            // The source index comes from the current list before the move, so the item must still
            // be in BankContactItems.
            var sourceIndex = BankContactItems.IndexOf(args.Item);
            MoveBankContact(sourceIndex, args.DestinationIndex);
        }

        private void OnAccountItemMoved(AccountItemMovedToIndexArgs args)
        {
            var sourceBankContactIndex = BankContactItems.IndexOf(args.BankContactItem);
            // The account index is taken within its own bank contact's list, while the destination
            // index comes from the event args.
            var sourceAccountIndex = args.BankContactItem.AccountItems.IndexOf(args.Item);
            MoveAccount(sourceBankContactIndex, sourceAccountIndex, args.DestinationIndex);
        }

        private void StartEditing()
        {
            ViewModelState = FinancesViewModelState.Edit;
        }

        private void FinishEditing()
        {
            ViewModelState = FinancesViewModelState.View;
        }

        private void ShowNewRemittance()
        {
            // The device info service is resolved from the Mvx container here instead of using the
            // deviceInfoService field.
            var deviceInfoService = Mvx.Resolve<INMDeviceInfoService>();

            // iOS tablets switch to tab 0, Android opens the root view model, and every other case
            // opens NewRemittanceViewModel.
            if (deviceInfoService.Platform == NMPlatform.iOS && deviceInfoService.FormFactor == NMFormFactor.Tablet)
            {
                base.ShowViewModel<TabRemittanceViewModel>(null, PresentationParameters.SwitchTabPresentationParams(0), null);
                return;
            }

            if (deviceInfoService.Platform == NMPlatform.Android)
            {
                base.ShowViewModel<NewRemittanceRootViewModel>();
                return;
            }

            base.ShowViewModel<NewRemittanceViewModel>();
        }

        private void ToggleEditing()
        {
            if (ViewModelState == FinancesViewModelState.View)
            {
                // Switching goes through the commands, so their CanExecute checks decide whether
                // the state changes at all.
                if (EditCommand.CanExecute())
                {
                    EditCommand.Execute();
                }
                return;
            }

            // In Edit state, if FinishEditingCommand cannot execute, the call does nothing.
            if (ViewModelState == FinancesViewModelState.Edit && FinishEditingCommand.CanExecute())
            {
                FinishEditingCommand.Execute();
            }
        }

        private void ShowAddBankContact()
        {
            // Android opens the add-contact root view model, and every other platform starts with
            // the onboarding view model.
            if (deviceInfoService.Platform == NMPlatform.Android)
            {
                base.ShowViewModel<AddBankContactRootViewModel>();
                return;
            }
            base.ShowViewModel<AddBankContactOnBoardingViewModel>();
        }
    }
}
