/*
 * Handles the finances screen's selection actions: reloading data, synchronizing, and taps on bank
 * contacts and accounts. What a tap does depends on ViewModelState. In Edit it opens a detail
 * screen for the tapped item. In View it synchronizes a bank contact or opens an account's
 * movement or depot list.
 */
using QuasaDex.Misc.Core;
using DDBAC;
using MvvmCross.Platform;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public partial class FinancesViewModel : BaseTanChallengeViewModel
    {
        private async Task ReloadAsync()
        {
            await LoadDataAsync();
        }

        /// <summary>
        /// Passes null instead of a list of bank contact ids, with the same two flags used for a
        /// single contact.
        /// </summary>
        private async void SynchronizeAll()
        {
            await Synchronize(null, false, true);
        }

        private async void SelectBankContact(BankContactItem item)
        {
            // A null selection is ignored.
            if (item == null)
            {
                return;
            }

            if (ViewModelState == FinancesViewModelState.Edit)
            {
                // PIN security methods open the PIN/TAN detail screen; every other method opens
                // the key data detail screen.
                if (item.BankContact.Characteristics.SecurityMethod.IsPinSecurityMethod())
                    ShowViewModel<BankContactPinTanMethodDetailViewModel>(new { bankContactId = item.BankContact.Id.Value });
                else
                    ShowViewModel<BankContactKeyDataMethodDetailViewModel>(new { bankContactId = item.BankContact.Id.Value });
                return;
            }

            // Only contacts that are approved and not blocked are synchronized, as a one-item id
            // list; any other contact shows its info detail instead.
            if (item.IsApproved && !item.IsBlocked)
            {
                await Synchronize(new List<int> { item.BankContact.Id.Value }, false, true);
            }
            else
            {
                ShowInfoDetailCommand.Execute(item);
            }
        }

        private async void SelectAccount(AccountItem item)
        {
            if (ViewModelState == FinancesViewModelState.View)
            {
                // On iOS tablets, earlier selections are cleared and this item is marked selected
                // before SelectAccountItem runs.
                if (deviceInfoService.FormFactor == NMFormFactor.Tablet && deviceInfoService.Platform == NMPlatform.iOS)
                {
                    ClearSelectedAccountItems();
                    item.IsSelected = true;
                }

                SelectAccountItem(item);

                // The account is saved for suggestions before navigating, only if it can be used
                // for any order.
                if (item.Account != null && item.Account.Characteristics.CanBeUsedForAnyOrder)
                {
                    await accountProcessService.SaveAccountForAccountSuggestion(item.Account);
                }

                int? accountId;
                // Types other than Account and Depot get no navigation in View mode.
                if (item.Account.Characteristics.Type == AccountType.Account)
                {
                    accountId = item.Account.Id;
                    AccountMovementListViewModel.Input input = AccountMovementListViewModel.Input.CreateInputForAccountId(accountId.Value);
                    ShowViewModel<AccountMovementListViewModel>(input);
                }
                else if (item.Account.Characteristics.Type == AccountType.Depot)
                {
                    accountId = item.Account.Id;
                    ShowViewModel<DepotListViewModel>(new { accountId = accountId.Value });
                }
            }
            else if (ViewModelState == FinancesViewModelState.Edit)
            {
                int? accountId = item.Account.Id;
                // In Edit mode, any type other than Account opens the depot detail screen.
                if (item.Account.Characteristics.Type == AccountType.Account)
                {
                    ShowViewModel<AccountDetailViewModel>(new { accountId = accountId.Value });
                }
                else
                {
                    ShowViewModel<DepotDetailViewModel>(new { accountId = accountId.Value });
                }
            }
        }
    }
}
