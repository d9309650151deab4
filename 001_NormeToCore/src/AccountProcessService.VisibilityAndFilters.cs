/*
 * Hides and shows accounts and builds a grouped list of accounts for filtering. Hiding can first
 * ask the user to confirm. It then deletes the account's movements, holdings entries and post
 * documents, and saves the config as invisible. Showing only saves the visible flag and records
 * the account as recently made visible. The filter list starts with a section holding one item
 * with no account, then adds a section for each bank contact that has at least one account passing
 * the predicates.
 */
using DDBAC.Net;
using QuasaDex.Core.Core;
using QuasaDex.Security.Core;
using QuasaDex.Resources.Core;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace NormeTo.Core
{
	public partial class AccountProcessService : AbstractProcessService, IAccountProcessService
	{
		public async Task<bool> HideAccount(AccountViewConfig accountViewConfig, bool withoutConfirmation)
		{
			// When withoutConfirmation is true, no alert is shown and deletion starts at once.
			if (!withoutConfirmation)
			{
				ConfirmationAlertResult confirmationAlertResult = await asyncAlertService.ShowConfirmationAlert(NMResources.GetString("alert_title_hide_account"),
					NMResources.GetString("alert_message_hide_account"),
					NMResources.GetString("alert_button_ok"),
					NMResources.GetString("alert_button_cancel"));

				// Any result other than Confirmed, such as a cancel, returns false and leaves all
				// data untouched.
				if (confirmationAlertResult != ConfirmationAlertResult.Confirmed)
				{
					return false;
				}
			}

			// The three removals run in order before IsVisible is changed, so if one throws, the
			// visibility flag is never saved.
			await accountMovementDataService.RemoveAccountMovements(accountViewConfig.AccountId).ConfigureAwait(false);
			await holdingsEntriesDataService.RemoveHoldingsEntries(accountViewConfig.AccountId).ConfigureAwait(false);
			await postDocumentsDataService.RemovePostDocumentsForAccount(accountViewConfig.AccountId).ConfigureAwait(false);

			accountViewConfig.IsVisible = false;
			await accountViewConfigDataService.UpdateAccountViewConfigs(new List<AccountViewConfig>() { accountViewConfig }).ConfigureAwait(false);

			return true;
		}


        public async Task ShowAccount(AccountViewConfig accountViewConfig, Account account)
        {
            accountViewConfig.IsVisible = true;
            await accountViewConfigDataService.UpdateAccountViewConfigs(new List<AccountViewConfig>() { accountViewConfig }).ConfigureAwait(false);

			this.AddAccountToListOfAccountsRecentlySetVisible(account);
		}


        public async Task<IList<NMListSectionViewItem<AccountFilterViewItem, string>>> GetSortedAccountFilterViewItems(int? selectedAccountId = null, Func<BankContact, bool> bankContactPredicate = null, Func<Account, bool> accountPredicate = null)
		{
			List<NMListSectionViewItem<AccountFilterViewItem, string>> result = new List<NMListSectionViewItem<AccountFilterViewItem, string>>();

			// The item with a null account stands for no account filter; it starts selected when
			// selectedAccountId has no value.
			result.Add(new NMListSectionViewItem<AccountFilterViewItem, string>
			{
				Header = string.Empty,
				Items = new List<AccountFilterViewItem>
				{
					new AccountFilterViewItem(null, !selectedAccountId.HasValue)
				}
			});

			foreach (BankContact bankContact in (await bankContactDataService.GetBankContacts(false)))
			{
				if(bankContactPredicate != null && !bankContactPredicate(bankContact))
				{
					continue;
				}

				List<AccountFilterViewItem> groupRows = new List<AccountFilterViewItem>();

				foreach (Account account in (await accountDataService.GetAccountsByBankContactId(bankContact.Id.Value)))
				{
					if(accountPredicate != null && !accountPredicate(account))
					{
						continue;
					}

					groupRows.Add(new AccountFilterViewItem(account, account.Id == selectedAccountId));
				}

				// Contacts with no matching accounts get no section, so empty headers never
				// appear.
				if (groupRows.Count == 0)
				{
					continue;
				}
				
				// A null or empty DisplayName falls back to Name for the section header.
				string key = string.IsNullOrEmpty(bankContact.DisplayName) ? bankContact.Name : bankContact.DisplayName;

				result.Add(new NMListSectionViewItem<AccountFilterViewItem, string>
				{
					Header = key,
					Items = groupRows
				});
			}

			return result;
		}
	}
}
