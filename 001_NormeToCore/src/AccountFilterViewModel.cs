/*
 * A view model for choosing an account filter. Init reads an optional Input, turns its flags into
 * optional contact and account predicates, and asks the account process service for sectioned list
 * items. Picking an item marks only that item as selected, saves an AccountFilterOption under the
 * input's data-container key if there is one, publishes an UpdateAccountFilterOptionMessage and
 * closes the view.
 */
using System;
using QuasaDex.Core.Core;
using MvvmCross.Plugins.Messenger;
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;

namespace NormeTo.Core
{
	public class AccountFilterViewModel : NMViewModel
	{
		readonly IAccountProcessService accountProcessService;
		readonly IDataContainerService dataContainerService;
		readonly IMvxMessenger messenger;

		/// <summary>
		/// Stays null when Init gets no Input or the Input has no key. In that case a choice is
		/// published but not saved.
		/// </summary>
		string filterChoiceDataContainerKey;
		int? currentlyFilteredAccountId;

		IList<NMListSectionViewItem<AccountFilterViewItem, string>> sectionViewItems;
		public AccountFilterViewModel(IAccountProcessService accountProcessService, IDataContainerService dataContainerService, IMvxMessenger messenger)
		{
			this.accountProcessService = accountProcessService;
			this.dataContainerService = dataContainerService;
			this.messenger = messenger;
			sectionViewItems = new List<NMListSectionViewItem<AccountFilterViewItem, string>>();
		}

		/// <summary>
		/// Callers can't await this method. SectionViewItems keeps the constructor's empty list
		/// until the service call returns.
		/// </summary>
		public async void Init(Input input)
		{
			// A predicate stays null when its flag is off and is passed to the service as null.
			Func<BankContact, bool> bankContactPredicate = null;
			Func<Account, bool> accountPredicate = null;

			if (input == null)
			{
				filterChoiceDataContainerKey = null;
				currentlyFilteredAccountId = null;
			}
			else
			{
				filterChoiceDataContainerKey = input.FilterChoiceDataContainerKey;
				currentlyFilteredAccountId = input.CurrentlyFilteredAccountId;

				if (input.OnlyDravavanContacts)
					bankContactPredicate = BankContactExtensionMethods.IsDravavanBankContact;

				if (input.OnlyAccountsThatCanRejectDebit)
					accountPredicate = (f) => f.Characteristics.CanBeUsedToRejectDebit;
			}

			var menuItems = await accountProcessService.CreateAccountFilterSectionViewItems(currentlyFilteredAccountId, bankContactPredicate, accountPredicate);
			SectionViewItems = menuItems;
		}

		public IList<NMListSectionViewItem<AccountFilterViewItem, string>> SectionViewItems
		{
			get { return sectionViewItems; }
			set 
			{ 
				sectionViewItems = value;
				RaisePropertyChanged(() => SectionViewItems);
			}
		}

		/// <summary>
		/// Each read of this property builds a new command.
		/// </summary>
		public IMvxCommand SelectViewItemCommand
		{
			get { return new MvxCommand<object>(OnSelectViewItem); }
		}

		public IMvxCommand CloseCommand
		{
			get { return new MvxCommand(OnCloseTapped); }
		}

		/// <summary>
		/// Clears the flag on every item in every section, so the chosen item ends up as the only
		/// selected one, even across sections.
		/// </summary>
		void SelectViewItem(AccountFilterViewItem viewItem)
		{
			foreach (var item in SectionViewItems)
			{
				foreach (var menuItem in item.Items)
				{
					menuItem.IsSelected = false;
				}
			}

			viewItem.IsSelected = true;
		}

		void SaveFilterOption(AccountFilterOption filterOption)
		{
			if (filterChoiceDataContainerKey != null)
				dataContainerService.SaveData(filterChoiceDataContainerKey, filterOption);
		}

		void OnSelectViewItem(object parameter)
		{
			var accountFilterViewItem = parameter as AccountFilterViewItem;
			if (accountFilterViewItem == null)
				return;

			SelectViewItem(accountFilterViewItem);

			var accountFilterOption = new AccountFilterOption(accountFilterViewItem.AccountToFilterWith);
			SaveFilterOption(accountFilterOption);

			#pragma warning disable 618
			// Warning 618 flags use of an obsolete member. It is suppressed only around this
			// Publish call.
			messenger.Publish<UpdateAccountFilterOptionMessage>(new UpdateAccountFilterOptionMessage(this, accountFilterOption));
			#pragma warning restore 618

			Close(this);
		}

		void OnCloseTapped()
		{
			Close(this);
		}

		public class Input
		{
			string filterChoiceDataContainerKey;
			/// <summary>
			/// Stored as a plain int, with Int32.MinValue meaning no account. For example, new
			/// Input(key, null, false, false) stores MinValue, and CurrentlyFilteredAccountId then
			/// returns null.
			/// </summary>
			int currentlyFilteredAccountIdValue;

			/// <summary>
			/// Leaves the stored id at 0, so CurrentlyFilteredAccountId returns 0 here, not null.
			/// </summary>
			public Input()
			{
			}

			public Input(
				string filterChoiceDataContainerKey,
				int? currentlyFilteredAccountId,
				bool onlyDravavanContacts,
				bool onlyAccountsThatCanRejectDebit)
			{
				FilterChoiceDataContainerKey = filterChoiceDataContainerKey;
				CurrentlyFilteredAccountIdValue = currentlyFilteredAccountId != null ? currentlyFilteredAccountId.Value : Int32.MinValue;
				OnlyDravavanContacts = onlyDravavanContacts;
				OnlyAccountsThatCanRejectDebit = onlyAccountsThatCanRejectDebit;
			}

			public string FilterChoiceDataContainerKey
			{
				get { return filterChoiceDataContainerKey; }
				private set { filterChoiceDataContainerKey = value; }
			}

			public int CurrentlyFilteredAccountIdValue
			{
				get { return currentlyFilteredAccountIdValue; }
				private set { currentlyFilteredAccountIdValue = value; }
			}

			public bool OnlyDravavanContacts
			{
				get;
				private set;
			}

			public bool OnlyAccountsThatCanRejectDebit
			{
				get;
				private set;
			}

			/// <summary>
			/// Turns the sentinel back into null. A real id equal to Int32.MinValue would also come
			/// back as null.
			/// </summary>
			public int? CurrentlyFilteredAccountId
			{
				get
				{
					if (CurrentlyFilteredAccountIdValue == Int32.MinValue)
						return null;

					return CurrentlyFilteredAccountIdValue;
				}
			}
		}
	}
}
