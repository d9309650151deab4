/*
 * Lets the user pick a remitter account from accounts grouped under bank contacts. Init reads the
 * navigation input, and each time the view appears it reloads the contacts and their accounts,
 * filters them and sorts both levels by weight. The selected id is kept in accountId, which Init,
 * the selection command and the messenger handler all write and GetAccountItems reads to mark the
 * selected item. Choosing an account saves its item under the caller's data-container key and
 * closes the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DDBAC.Net;
using DDBAC.Net.Services;
using MvvmCross.Core.ViewModels;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	public class ChooseRemitterAccountViewModel : NMViewModel, INMCloseableViewModel
	{
		/// <summary>
		/// Navigation parameters. AccountFilterType is an int here and is cast to the enum in Init.
		/// </summary>
		public class Input
		{
			public string Title { get; set; }

			public string DataContainerKey { get; set; }

			public int AccountId { get; set; }

			public int AccountFilterType { get; set; }
		}

		/// <summary>
		/// None shows every visible account. The two cash values restrict both the bank contacts
		/// and the accounts listed.
		/// </summary>
		public enum AccountFilterType
		{
			None,
			CashPayout,
			CashPayment,
		}

		readonly IBankContactDataService bankContactDataService;
		readonly IAccountDataService accountDataService;
		readonly IDataContainerService dataContainerService;
		readonly IAccountViewConfigDataService accountViewConfigDataService;
		readonly INMDeviceInfoService deviceInfoService;
		readonly IMvxMessenger messenger;
		/// <summary>
		/// One comparer sorts both the contact list and each contact's account list.
		/// </summary>
		readonly WeightComparer weightComparer = new WeightComparer();
		readonly IBankContactViewConfigDataService bankContactViewConfigDataService;

		/// <summary>
		/// Id of the selected account. Values of 0 or less mean nothing is preselected.
		/// </summary>
		int accountId;
		string dataContainerKey;
		AccountFilterType accountFilterType;
		private string title;
		private Account remitterAccount;
		private IList<ChooseRemitterBankContactViewItem> bankContactItems;
		private MvxSubscriptionToken subscriptionToken;

		public ChooseRemitterAccountViewModel(IBankContactDataService bankContactDataService, IAccountDataService accountDataService, IDataContainerService dataContainerService, IAccountViewConfigDataService accountViewConfigDataService, INMDeviceInfoService deviceInfoService, IMvxMessenger messenger, IBankContactViewConfigDataService bankContactViewConfigDataService)
		{
			this.bankContactDataService = bankContactDataService;
			this.accountDataService = accountDataService;
			this.dataContainerService = dataContainerService;
			this.accountViewConfigDataService = accountViewConfigDataService;
			this.deviceInfoService = deviceInfoService;
			this.messenger = messenger;
			this.bankContactViewConfigDataService = bankContactViewConfigDataService;

			// Subscribed in the constructor, so messages are handled even before Init or the first
			// load.
			subscriptionToken = messenger.Subscribe<RemitterAccountSelectedMessage>(OnRemitterAccountSelected);
		}

		public void Init(Input input)
		{
			// A null or empty title falls back to the localized default title.
			Title = String.IsNullOrEmpty(input.Title) ? NMResources.GetString("choose_remitter_account_view_title") : input.Title;
			dataContainerKey = input.DataContainerKey;
			accountId = input.AccountId;
			// Any int other than 1 or 2 matches neither cash filter, so it behaves like None.
			accountFilterType = (AccountFilterType)input.AccountFilterType;
		}

		public string Title
		{
			get { return title; }
			set
			{
				title = value;
				RaisePropertyChanged("Title");
			}
		}

		public Account RemitterAccount
		{
			get { return remitterAccount; }
			set
			{
				remitterAccount = value;
				RaisePropertyChanged("RemitterAccount");
			}
		}

		public IList<ChooseRemitterBankContactViewItem> BankContactItems
		{
			get { return bankContactItems; }
			set
			{
				bankContactItems = value;
				RaisePropertyChanged("BankContactItems");
			}
		}

		/// <summary>
		/// Contacts load before RemitterAccount, so GetAccountItems marks the preselected item
		/// using the current accountId.
		/// </summary>
		public override async void OnViewModelWillAppear()
		{
			base.OnViewModelWillAppear();

			BankContactItems = await GetBankContacts();

			if (accountId > 0) RemitterAccount = await accountDataService.GetAccountById(accountId);
		}

		public IMvxCommand CloseCommand
		{
			get
			{
				return new MvxCommand(CloseView);
			}
		}

		public IMvxCommand SelectAccountCommand
		{
			get
			{
				return new MvxCommand<ChooseRemitterAccountContactViewItem>(SelectAccount);
			}
		}

		/// <summary>
		/// RemitterAccount is set even when the message carries null. If the items are not loaded
		/// yet, only the id is stored, and the next load marks that account.
		/// </summary>
		void OnRemitterAccountSelected(RemitterAccountSelectedMessage msg)
		{
			RemitterAccount = msg.RemitterAccount;
			if (msg.RemitterAccount == null) return;

			if (BankContactItems == null) {
				accountId = msg.RemitterAccount.Id.Value;
				return;
			}

			foreach (ChooseRemitterBankContactViewItem bankContactItem in BankContactItems) {
				var accountItem = bankContactItem.AccountItems.FirstOrDefault(item => item.Account.Id == msg.RemitterAccount.Id);
				if (accountItem == null) continue;

				DeselectAllAccounts();

				accountItem.IsSelected = true;
				accountId = accountItem.Account.Id.Value;
			}
		}

		void DeselectAllAccounts()
		{
			foreach (var account in BankContactItems.SelectMany(bankContactItem => bankContactItem.AccountItems)) {
				account.IsSelected = false;
			}
		}

		async Task<IList<ChooseRemitterBankContactViewItem>> GetBankContacts()
		{
			var bankContacts = await bankContactDataService.GetBankContacts(false);
			var items = new List<ChooseRemitterBankContactViewItem>();

			foreach (BankContact bankContact in bankContacts) {
				// With either cash filter, contacts for which IsDravavanBankContact returns false
				// are skipped entirely.
				if ((accountFilterType == AccountFilterType.CashPayout || accountFilterType == AccountFilterType.CashPayment) && !bankContact.IsDravavanBankContact()) {
					continue;
				}

				var config = await bankContactViewConfigDataService.GetOrCreateBankContactViewConfig(bankContact);

				var accountItems = await GetAccountItems(bankContact);
				// Contacts with no remaining accounts after filtering are left out of the list.
				if (accountItems.Count <= 0) continue;

				var item = new ChooseRemitterBankContactViewItem(bankContact, config, accountItems);
				items.Add(item);
			}

			items.Sort(weightComparer);

			return items;
		}

		async Task<IList<ChooseRemitterAccountContactViewItem>> GetAccountItems(BankContact bankContact)
		{
			var accounts = await accountDataService.GetAccountsForOrdersByBankContactId(bankContact.Id.Value);
			var items = new List<ChooseRemitterAccountContactViewItem>();

			foreach (var account in accounts) {
				var config = await accountViewConfigDataService.GetOrCreateAccountViewConfig(account);

				// The comparison is against a nullable Id, so an account without an Id is never
				// marked selected.
				var item = new ChooseRemitterAccountContactViewItem(account, config) { 
					IsSelected = account.Id == accountId
				};

				// Accounts whose view config is hidden are dropped, even if they are the selected
				// one.
				if (!config.IsVisible) continue;

				// For example, under CashPayout, an account whose CanBeUsedForCashPayout is false
				// is skipped even when it is visible.
				if ((accountFilterType == AccountFilterType.CashPayout && !account.Characteristics.CanBeUsedForCashPayout) || (accountFilterType == AccountFilterType.CashPayment && !account.Characteristics.CanBeUsedForCashPayment)) continue;

				items.Add(item);
			}

			items.Sort(weightComparer);

			return items;
		}

		void CloseView()
		{
			Close(this);
		}

		/// <summary>
		/// Selection is exclusive: every item is cleared before this one is marked. The item is
		/// stored under dataContainerKey before the view closes.
		/// </summary>
		void SelectAccount(ChooseRemitterAccountContactViewItem vm)
		{
			DeselectAllAccounts();

			vm.IsSelected = true;
			accountId = vm.Account.Id.Value;
			dataContainerService.SaveData(dataContainerKey, vm);

			Close(this);
		}
	}
}
