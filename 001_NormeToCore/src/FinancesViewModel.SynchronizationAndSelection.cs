/*
 * Synchronizes bank contacts and rebuilds the list items shown for them, and restores an account
 * selection on Android tablets. The Synchronize overloads run the account synchronization and
 * then, on the main thread, replace BankContactItems and attach bank contact and account view
 * configs to them by index before updating the status and balance rows. For selection,
 * RememberSelectedAccount stores the index pair of the chosen account. ReselectDefaultAccount
 * tries that pair and then the first account, both through SelectAccount, which checks bounds
 * before it runs SelectAccountCommand. ViewModelState, BankContactItems and the two remembered
 * indices are shared by all of these.
 */
using System;
using System.Windows.Input;
using System.Collections.Generic;
using System.Linq;
using NorlaNia.NorlaNiaBanking.Data;
using NorlaNia.NorlaNiaBanking.Service;
using MvvmCross.Core.ViewModels;
using QuasaDex.Misc.Core;
using System.Threading.Tasks;
using static NorlaNia.NorlaNiaBanking.Service.Synchronization.BackgroundSynchronizationService;
using NorlaNiaMobileApp.Core.Configuration;
using static NorlaNia.NorlaNiaBanking.Data.BPD;
using Builders;

namespace NormeTo.Core
{
	public partial class FinancesViewModel : BaseTanChallengeViewModel
	{

		#region Properties

		/// <summary>
		/// Triggers after clicking on BankContacts Info button
		/// </summary>
		public IMvxCommand ShowInfoDetailCommand
		{
			get
			{
				// Each read of the property creates a new command, which takes the contact of the
				// tapped item as SelectedBankContact.
				return new MvxCommand<BankContactItem>(parameter =>
				{
					SelectedBankContact = parameter.BankContact;
				});
			}
		}

		#endregion

		/// <summary>
		/// A null list means "synchronize every contact currently shown". When there are no
		/// contacts the method returns before the try, so neither ViewModelState nor
		/// BankDetailTaskCompletionSource is touched.
		/// </summary>
		public async Task Synchronize(IList<BankContact> bankContacts = null, bool useMaximalQueryInterval = false, bool updateBPD = false)
		{
			if (bankContacts == null)
			{
				if (HasBankContacts == FinancesViewBankContactUpdateState.HasNoBankContact)
					return;

				bankContacts = BankContactItems.Select(_ => _.BankContact).ToList();
			}

			try
			{
				ViewModelState = FinancesViewModelState.IsLoading;

				// After ConfigureAwait(false) the code may continue off the UI thread, which is
				// why the item and state updates below go through InvokeOnMainThreadAsync.
				await SynchronizeAllAccounts(bankContacts, useMaximalQueryInterval, updateBPD).ConfigureAwait(false);

				await InvokeOnMainThreadAsync(() =>
				{
					// Items, bank contact configs and account configs are paired by position, so
					// the factories must return lists in the same order and of the same length as
					// bankContacts. For example, contact 2 gets viewConfigs[2], and its account 1
					// gets accountViewConfigs[1].
					BankContactItems = BankContactItem.ForBankContacts(bankContacts);
					var viewConfigs = BankContactViewConfig.ForBankContacts(bankContacts);
					for (int i = 0; i < bankContacts.Count; i++)
					{
						var bankContact = bankContacts[i];
						var bankContactViewConfig = viewConfigs[i];

						// The ContainsKey check stops a missing inbox from throwing, and such a
						// contact simply shows no new messages.
						bankContactViewConfig.HasNewMessages = bankContact.Folders.ContainsKey(FolderId.Inbox) && bankContact.Folders[FolderId.Inbox].NumberNewMessagesUnseen > 0;

						var bankContactItem = BankContactItems[i];
						bankContactItem.BankContactViewConfig = bankContactViewConfig;

						var accountViewConfigs = AccountViewConfig.ForAccounts(bankContact);
						for (int j = 0; j < bankContact.Accounts.Count; j++)
						{
							var accountItem = bankContactItem.AccountItems[j];
							accountItem.AccountViewConfig = accountViewConfigs[j];
						}
					}

					ViewModelState = FinancesViewModelState.IsNotLoading;

					// UpdateBankContactsStatus runs after the rebuild because it reads the new
					// item count.
					UpdateBankContactsStatus();

					CreateAccountBalanceItems();
				});

				DebugService.Log($"Syncronization in Finances VM done for {bankContacts.Count}", DebugService.LogLevel.Info);
			}
			catch (Exception ex)
			{
				ViewModelState = FinancesViewModelState.DidNotLoad;
			}
			finally
			{
				// This runs whether the synchronization succeeded or failed, so anything waiting
				// on the source is released in both cases.
				BankDetailTaskCompletionSource.SetResult(true);
			}
		}

		/// <summary>
		/// Contacts are fetched only for exactly one id. For ids [4], contact 4 is loaded and
		/// synchronized; for [4, 7] or an empty list, bankContacts stays null and the other
		/// overload synchronizes every shown contact.
		/// </summary>
		public async Task Synchronize(List<int> bankContactIds, bool useMaximalQueryInterval, bool updateBPD)
		{
			var bankContacts = null as IList<BankContact>;

			if (bankContactIds.Count == 1)
			{
				bankContacts = await BankContactService.GetBankContacts(bankContactIds).ConfigureAwait(false);
				DebugService.Log($"Single BankContactService.GetBankContactsByIds in Finances VM for {bankContacts.Count}", DebugService.LogLevel.Info);
			}

			await Synchronize(bankContacts, useMaximalQueryInterval, updateBPD);
		}

		private async Task Synchronize(Credentials credentials)
		{
			BankContact bankContact = null;

			await InvokeOnMainThreadAsync(() =>
			{
				ViewModelState = FinancesViewModelState.IsLoading;

				var finances = Builder.Construct<InAppPurchaseConfiguration>();
				// Which identification is taken from the credentials depends on whether the
				// InAppPurchaseConfiguration is active.
				var identity = finances.isActive ? credentials.OrderJustIdentification() : credentials.OrderIdentification();
				bankContact = identity == null ? null : new BankContact(identity);
			});

			// Without an identity the method returns here, after ViewModelState has already been
			// set to IsLoading.
			if (bankContact == null)
			{
				return;
			}

			try
			{
				await SynchronizeAllBPDAccounts(bankContact);
				await InvokeOnMainThreadAsync(() =>
				{
					// The shown list is replaced by this one contact, so index 0 below always
					// refers to it.
					BankContactItems = BankContactItem.ForBankContacts(new List<BankContact> { bankContact });
					var viewConfigurations = BankContactViewConfig.ForBankContacts(new List<BankContact> { bankContact });
					var bankContactItem = BankContactItems[0];
					// For an unapproved contact the item is kept without a view config and no
					// account is selected.
					if (!bankContactItem.BankContact.Characteristics.IsApproved)
						return;
					var bankContactViewConfig = viewConfigurations[0];

					bankContactItem.BankContactViewConfig = bankContactViewConfig;
					SelectAccount(0, 0);
				});
				DebugService.Log($"Syncronization in Finances VM end for {bankContact.AuthenticationIdentification}", DebugService.LogLevel.Info);
			}
			catch (Exception)
			{
				ViewModelState = FinancesViewModelState.DidNotLoad;
			}

		}

		private List<BankContact> GetMigratedBankContactsWithoutSynchronization()
		{
			var bankContacts = new List<BankContact>();
			foreach (var bankContactItem in BankContactItems)
			{
				// DateOfLastSync equal to default(DateTime) counts as never synchronized, so only
				// migrated contacts that have not yet synchronized are collected.
				if (bankContactItem.BankContact.Characteristics.IsMigrated && bankContactItem.BankContact.DateOfLastSync == default(DateTime))
					bankContacts.Add(bankContactItem.BankContact);
			}
			return bankContacts;
		}

		private void RememberSelectedAccount(AccountItem selectedAccountItem)
		{
			// Outside Android tablets, or while not fully loaded, the stored indices are left
			// unchanged.
			if (deviceInfoService.Platform != NMPlatform.Android || deviceInfoService.FormFactor != NMFormFactor.Tablet || ViewModelState != FinancesViewModelState.IsNotLoading)
				return;

			if (BankContactItems != null)
			{
				for (int i = 0; i < BankContactItems.Count; i++)
				{
					for (int j = 0; j < BankContactItems[i].AccountItems.Count; j++)
					{
						// Items are matched by reference, and the first match ends the search.
						if (selectedAccountItem == BankContactItems[i].AccountItems[j])
						{
							lastSelectedBankContactIndex = i;
							lastSelectedAccountIndex = j;
							return;
						}
					}
				}
			}

			// When the item is not found the pair becomes -1, -1, which SelectAccount rejects, so
			// a later reselect falls back to the first account.
			lastSelectedBankContactIndex = -1;
			lastSelectedAccountIndex = -1;
		}

		private void ReselectDefaultAccount()
		{
			// Because of short-circuiting, the reselect is tried only when all the other
			// conditions hold, and SelectFirstAccount runs only if that reselect returns false.
			if (bcn && deviceInfoService.Platform == NMPlatform.Android && deviceInfoService.FormFactor == NMFormFactor.Tablet && ViewModelState == FinancesViewModelState.IsNotLoading && !ReselectLastSelectedAccount())
				SelectFirstAccount();
		}

		private bool ReselectLastSelectedAccount()
		{
			return SelectAccount(lastSelectedBankContactIndex, lastSelectedAccountIndex);
		}

		private bool SelectFirstAccount()
		{
			return SelectAccount(0, 0);
		}

		private bool SelectAccount(int indexOfBankContact, int indexOfAccount)
		{
			// The order of the checks matters because each index is tested before it is used. For
			// example, with two contacts where contact 1 has three accounts, the pair (1, 3) fails
			// on 3 >= 3 and returns false without indexing.
			if (indexOfBankContact == -1 || indexOfAccount == -1 || BankContactItems == null || indexOfBankContact >= BankContactItems.Count || indexOfAccount >= BankContactItems[indexOfBankContact].AccountItems.Count || BankContactItems[indexOfBankContact].BankContact == null || !BankContactItems[indexOfBankContact].BankContact.Characteristics.IsApproved)
				return false;

			var accountItem = BankContactItems[indexOfBankContact].AccountItems[indexOfAccount];
			// When the command cannot run, false is returned, so callers such as
			// ReselectDefaultAccount can try another account.
			if (!SelectAccountCommand.CanExecute(accountItem))
				return false;

			SelectAccountCommand.Execute(accountItem);
			return true;
		}

		/// <summary>
		/// This rebuild matches the one in Synchronize but reads the BankContacts property, is not
		/// marshalled to the main thread, and does not refresh the status or the balance rows.
		/// </summary>
		private async Task UpdateBankAccountModels(bool useMaximalQueryInterval = false)
		{
			ViewModelState = FinancesViewModelState.IsLoading;

			await SynchronizeAllAccounts(null, useMaximalQueryInterval).ConfigureAwait(false);

			BankContactItems = BankContactItem.ForBankContacts(BankContacts);

			var viewConfigs = BankContactViewConfig.ForBankContacts(BankContacts);
			for (var i = 0; i < BankContacts.Count; i++)
			{
				var bankContact = BankContacts[i];
				var bankContactViewConfig = viewConfigs[i];
				var bankContactItem = BankContactItems[i];
				bankContactItem.BankContactViewConfig = bankContactViewConfig;
				var accountViewConfigs = AccountViewConfig.ForAccounts(bankContact);
				for (var j = 0; j < bankContact.Accounts.Count; j++)
				{
					var accountItem = bankContactItem.AccountItems[j];
					accountItem.AccountViewConfig = accountViewConfigs[j];
				}
			}
			ViewModelState = FinancesViewModelState.IsNotLoading;
		}

		private void UpdateBankContactsStatus()
		{
			// A running synchronization takes precedence and gives Unknown, even when items exist.
			if (isSynchronizing)
				HasBankContacts = FinancesViewBankContactUpdateState.Unknown;
			else if (BankContactItems.Count <= 0)
				HasBankContacts = FinancesViewBankContactUpdateState.HasNoBankContact;
			else
				HasBankContacts = FinancesViewBankContactUpdateState.HasBankContact;
		}

		private IList<BankContactViewConfig> GetBankContactViewConfigs(IList<BankContactItem> bankContactItems)
		{
			var bankContactViewConfigs = new List<BankContactViewConfig>();
			foreach (var bankContactItem in bankContactItems)
				bankContactViewConfigs.Add(bankContactItem.BankContactViewConfig);
			return bankContactViewConfigs;
		}

		private async void UpdateBankContactsAndAccountsWithoutNecessityOfSynchronizing(int indexOfBankContact, int indexOfAccount, int indexOfItem)
		{
			await InvokeOnMainThreadAsync(() =>
			{
				// The shown list is narrowed to the chosen contact, so indexOfBankContact is reset
				// to 0 to point at it.
				var bankContacts = new List<BankContact>() { BankContactItems[indexOfBankContact].BankContact };
				BankContactItems = BankContactItem.ForBankContacts(bankContacts);
				indexOfBankContact = 0;
				var bankContactAccounts = bankContacts[0].Accounts;
				for (var j = 0; j < bankContactAccounts.Count; j++)
				{
					// The account is located by comparing each account of the contact with the
					// item at indexOfAccount in the freshly built list, and the matching account's
					// items and configs are then rebuilt.
					if (bankContactAccounts[j] == BankContactItems[indexOfBankContact].AccountItems[indexOfAccount].Account)
					{
						// AccountFinancing accounts skip the IsLoading state, while other accounts
						// briefly pass through it.
						if (!(bankContactAccounts[j] is AccountFinancing))
						{
							ViewModelState = FinancesViewModelState.IsLoading;
						}

						BankContactItems[indexOfBankContact].AccountItems = AccountItem.ForAccounts(bankContactAccounts);
						var viewConfigsOfAccounts = AccountViewConfig.ForAccounts(bankContactAccounts);
						for (var k = 0; k < viewConfigsOfAccounts.Count; k++)
						{
							var accountItem = BankContactItems[indexOfBankContact].AccountItems[k];
							accountItem.AccountViewConfig = viewConfigsOfAccounts[k];
						}
						var bankContactViewConfig = BankContactViewConfig.ForBankContacts(bankContacts);
						BankContactItems[indexOfBankContact].BankContactViewConfig = bankContactViewConfig[0];
						ViewModelState = FinancesViewModelState.IsNotLoading;
						// The account at the same index in the rebuilt items is remembered for
						// later reselection.
						RememberSelectedAccount(BankContactItems[indexOfBankContact].AccountItems[indexOfAccount]);
					}
				}
			});
		}

		private IList<AccountViewConfig> GetAccountViewConfigs(IList<AccountItem> accountItems)
		{
			var accountViewConfigs = new List<AccountViewConfig>();
			foreach (var accountItem in accountItems)
				accountViewConfigs.Add(accountItem.AccountViewConfig);
			return accountViewConfigs;
		}

		private async void ShowInfo(BankContactItem bankContactItem)
		{
			SelectedBankContact = bankContactItem.BankContact;
		}

		private void CreateAccountBalanceItems()
		{
			// The calculator yields one display string per currency across all shown items.
			TotalSumsGroupedByCurrency = BalanceCalculator.ListOfBalanceStringsGroupedByCurrency(BankContactItems);

			var temp = new List<AccountBalanceItem>();

			for (var i = 0; i < TotalSumsGroupedByCurrency.Count; i++)
			{
				// Only the last row gets the localized title, and earlier rows get an empty one.
				// With three currencies, rows 0 and 1 are untitled and row 2 carries the title.
				if (i < TotalSumsGroupedByCurrency.Count - 1)
				{
					temp.Add(new AccountBalanceItem
					{
						AccountBalanceDisplayString = TotalSumsGroupedByCurrency[i],
						Title = string.Empty
					});
				}
				else
				{
					temp.Add(new AccountBalanceItem
					{
						AccountBalanceDisplayString = TotalSumsGroupedByCurrency[i],
						Title = QuasaDex.Resources.Core.NMResources.GetString("account_balance_item_title")
					});
				}
			}

			// The rows are collected in a local list and assigned once at the end.
			AccountBalanceItems = temp;
		}

	}
}
