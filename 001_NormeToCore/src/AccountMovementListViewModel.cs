/*
 * Drives a screen that lists the movements of one bank account, with a balance overlay, a text
 * filter, manual synchronization and navigation to detail, account and remittance screens. Init
 * and every reload go through UpdateAccountMovementItems, which re-reads the account, loads its
 * movements into AllAccountMovementItems and builds the one-entry balance list. Setting
 * AllAccountMovementItems or FilterString recomputes the visible AccountMovementItems. Messenger
 * subscriptions exist only between OnViewModelWillAppear and OnViewModelWillDisappear, and
 * disappearing also marks the account and its unread movements as read. On iOS tablets only, Start
 * resumes an interrupted remittance input or an open TAN challenge kept in user preferences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DDBAC.Net;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Data.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	/// <summary>
	/// TAN challenge handling comes from the base class; its TanChallengeCallback is passed into
	/// account synchronization.
	/// </summary>
	public class AccountMovementListViewModel : BaseTanChallengeViewModel
	{
		/// <summary>
		/// Navigation parameter for Init. A negative AccountId means there is no account to query,
		/// and ShowNoMovementsFallback then chooses between the fallback view and the empty screen.
		/// </summary>
		public class Input
		{
			public int AccountId { get; private set; }

			/// <summary>
			/// Zero is queryable; only negative ids, such as the -1 used by the two factory methods
			/// below, are not.
			/// </summary>
			public bool HasQueryableAccountId => AccountId >= 0;

			public bool ShowNoMovementsFallback { get; private set; }

			public static Input CreateInputForAccountId(int accountId) =>
				new Input { AccountId = accountId, ShowNoMovementsFallback = false };

			public static Input CreateEmptyScreenInput() =>
				new Input { AccountId = -1, ShowNoMovementsFallback = false };

			public static Input CreateNoMovementsFallbackInput() =>
				new Input { AccountId = -1, ShowNoMovementsFallback = true };
		}

		#region Private members

		private readonly IAccountDataService accountDataService;

		private readonly IAccountMovementDataService accountMovementDataService;

		private readonly IExceptionReportingService exceptionReportingService;

		private readonly INMDeviceInfoService deviceInfoService;

		private readonly ISynchronizationProcessService synchronizationProcessService;

		private readonly ICredentialsService credentialsService;

		private readonly IBankContactDataService bankContactDataService;

		private readonly IUserPreferencesService userPreferencesService;

		private readonly MvvmCross.Plugins.Messenger.IMvxMessenger messenger;

		/// <summary>
		/// Tokens from the weak subscriptions made on appearance; keeping them in fields keeps the
		/// subscriptions alive, and null means not subscribed.
		/// </summary>
		private MvvmCross.Plugins.Messenger.MvxSubscriptionToken movementsUpdatedSubscriptionToken;

		private MvvmCross.Plugins.Messenger.MvxSubscriptionToken accountUpdatedSubscriptionToken;

		private Account accountBackingField;

		/// <summary>
		/// Unfiltered movements as loaded; AccountMovementItems is the filtered view derived from
		/// this list.
		/// </summary>
		private IList<AccountMovementListItem> allAccountMovementItemsBackingField;

		private IList<AccountMovementListItem> accountMovementItemsBackingField;

		private IList<AccountBalanceItem> accountBalanceItemsBackingField;

		private bool showNoMovementsFallbackBackingField;

		private bool isSearchFieldVisibleBackingField;

		private string filterStringBackingField;

		private bool shouldShowDateOfLastSyncBackingField;

		private EmptyDataViewItem emptyDataItemBackingField;

		private bool isSynchronizingBackingField;

		public bool HasMovements
		{
			get
			{
				if (AllAccountMovementItems != null)
				{
					return AllAccountMovementItems.Count > 0;
				}

				return false;
			}
		}

		/// <summary>
		/// True only when nothing is loaded and the fallback is off. For example,
		/// CreateEmptyScreenInput gives ShowNoMovementsFallback false, so with no movements
		/// HasMovements is false and this returns true; CreateNoMovementsFallbackInput gives true,
		/// so this returns false.
		/// </summary>
		public bool ShowEmptyScreen
		{
			get
			{
				if (HasMovements)
				{
					return false;
				}

				return !ShowNoMovementsFallback;
			}
		}

		/// <summary>
		/// True only when a TAN challenge is saved and the app was left while that challenge was on
		/// screen.
		/// </summary>
		private bool ShouldShowTanChallengeViewModel
		{
			get
			{
				if (!userPreferencesService.HasTanChallenge)
				{
					return false;
				}
				else
				{
					return userPreferencesService.HasLeftApplicationOnTanChallenge;
				}
			}
		}

		private bool IsTanChallengeExpired => userPreferencesService.IsOpenTanChallengeExpired;

		private TypeOfTanChallenge TypeOfOpenTanChallenge => userPreferencesService.TypeOfOpenTanChallenge;

		#endregion

		#region Public members

		public Account Account
		{
			get
			{
				return accountBackingField;
			}

			set
			{
				accountBackingField = value;
				// Display name, last-sync date and search hint are all computed from Account, so
				// bound views are told to re-read them as well.
				RaisePropertyChanged(() => Account);
				RaisePropertyChanged(() => AccountDisplayName);
				RaisePropertyChanged(() => DateOfLastSyncDisplayString);
				RaisePropertyChanged(() => SearchFieldHint);
			}
		}

		/// <summary>
		/// Private, and notifies only the derived flags; the setter refilters immediately, so
		/// AccountMovementItems always follows the newest full list.
		/// </summary>
		private IList<AccountMovementListItem> AllAccountMovementItems
		{
			get
			{
				return allAccountMovementItemsBackingField;
			}

			set
			{
				allAccountMovementItemsBackingField = value;
				RaisePropertyChanged(() => HasMovements);
				RaisePropertyChanged(() => ShowEmptyScreen);
				UpdateFilteredMovementsForString();
			}
		}

		public IList<AccountMovementListItem> AccountMovementItems
		{
			get
			{
				return accountMovementItemsBackingField;
			}

			set
			{
				accountMovementItemsBackingField = value;
				RaisePropertyChanged(() => AccountMovementItems);
			}
		}

		public IList<AccountBalanceItem> AccountBalanceItems
		{
			get
			{
				return accountBalanceItemsBackingField;
			}

			private set
			{
				accountBalanceItemsBackingField = value;
				RaisePropertyChanged(() => AccountBalanceItems);
				RaisePropertyChanged(() => OverlaySumTitleLabel);
				RaisePropertyChanged(() => OverlaySumValueLabel);
			}
		}

		/// <summary>
		/// Falls back to Name when DisplayName is null or empty; gives an empty string before an
		/// account is loaded.
		/// </summary>
		public string AccountDisplayName
		{
			get
			{
				if (Account == null)
				{
					return "";
				}
				else if (string.IsNullOrEmpty(Account.DisplayName))
				{
					return Account.Name;
				}

				return Account.DisplayName;
			}
		}

		public bool ShowNoMovementsFallback
		{
			get
			{
				return showNoMovementsFallbackBackingField;
			}

			set
			{
				showNoMovementsFallbackBackingField = value;
				RaisePropertyChanged(() => ShowNoMovementsFallback);
				RaisePropertyChanged(() => ShowEmptyScreen);
			}
		}

		public bool IsSearchFieldVisible
		{
			get
			{
				return isSearchFieldVisibleBackingField;
			}

			set
			{
				isSearchFieldVisibleBackingField = value;
				RaisePropertyChanged(() => IsSearchFieldVisible);
			}
		}

		public string FilterString
		{
			get
			{
				return filterStringBackingField;
			}

			set
			{
				filterStringBackingField = value;
				RaisePropertyChanged(() => FilterString);
				UpdateFilteredMovementsForString();
			}
		}

		public string DateOfLastSyncDisplayString
		{
			get
			{
				if (Account == null)
				{
					return string.Empty;
				}

				return Account.DateOfLastSync.ToGermanDateOnlyStringInLocalTime();
			}
		}

		public bool ShouldShowDateOfLastSync
		{
			get
			{
				return shouldShowDateOfLastSyncBackingField;
			}

			set
			{
				shouldShowDateOfLastSyncBackingField = value;
				RaisePropertyChanged(() => ShouldShowDateOfLastSync);
			}
		}

		public string SearchFieldHint =>
			string.Format(
				NMResources.GetString("account_movement_list_view_search_field_hint_format_string"),
				AccountDisplayName
			);

		public EmptyDataViewItem EmptyDataItem
		{
			get
			{
				return emptyDataItemBackingField;
			}

			set
			{
				emptyDataItemBackingField = value;
				RaisePropertyChanged(() => EmptyDataItem);
			}
		}

		/// <summary>
		/// Title and value labels both come from the first balance item, and give empty strings
		/// while the list is null or empty.
		/// </summary>
		public string OverlaySumTitleLabel
		{
			get
			{
				if (AccountBalanceItems == null)
				{
					return "";
				}
				else if (AccountBalanceItems.Count > 0)
				{
					return AccountBalanceItems[0].Title;
				}
				else
				{
					return "";
				}
			}
		}

		public string OverlaySumValueLabel
		{
			get
			{
				if (AccountBalanceItems == null)
				{
					return "";
				}
				else if (AccountBalanceItems.Count > 0)
				{
					return AccountBalanceItems[0].AccountBalanceDisplayString;
				}
				else
				{
					return "";
				}
			}
		}

		/// <summary>
		/// The overlay is hidden only on iOS tablets.
		/// </summary>
		public bool ShouldHideOverlaySum
		{
			get
			{
				if (deviceInfoService.Platform == NMPlatform.iOS)
				{
					return (deviceInfoService.FormFactor == NMFormFactor.Tablet);
				}
				else
				{
					return false;
				}
			}
		}

		public bool IsSynchronizing
		{
			get
			{
				return isSynchronizingBackingField;
			}

			set
			{
				isSynchronizingBackingField = value;
				RaisePropertyChanged(() => IsSynchronizing);
			}
		}

		#endregion

		#region Constructors

		public AccountMovementListViewModel(
			IAccountDataService accountDataService,
			IAccountMovementDataService accountMovementDataService,
			IExceptionReportingService exceptionReportingService,
			INMDeviceInfoService deviceInfoService,
			ISynchronizationProcessService synchronizationProcessService,
			ICredentialsService credentialsService,
			IBankContactDataService bankContactDataService,
			IUserPreferencesService userPreferencesService,
			MvvmCross.Plugins.Messenger.IMvxMessenger messenger,
			IChallengeProcessService challengeProcessService
		) : base(challengeProcessService)
		{
			this.accountDataService = accountDataService;

			this.accountMovementDataService = accountMovementDataService;

			this.exceptionReportingService = exceptionReportingService;

			this.deviceInfoService = deviceInfoService;

			this.synchronizationProcessService = synchronizationProcessService;

			this.credentialsService = credentialsService;

			this.bankContactDataService = bankContactDataService;

			this.userPreferencesService = userPreferencesService;

			this.messenger = messenger;

			// Assigned through the backing field, so no change notification is raised during
			// construction.
			shouldShowDateOfLastSyncBackingField = false;

			// Default content for the empty-data view; it stays in place unless a caller replaces
			// EmptyDataItem.
			EmptyDataItem = new EmptyDataViewItem()
			{
				TitleText = NMResources.GetString("new_remittance_no_account_info_title"),
				DescriptionText = NMResources.GetString("account_movement_list_view_empty_data_fallback_text")
			};
		}

		#endregion

		#region Input handling

		/// <summary>
		/// Starts from empty lists so bindings see non-null collections while loading runs.
		/// </summary>
		public async void Init(Input input)
		{
			AllAccountMovementItems = new List<AccountMovementListItem>();
			AccountMovementItems = new List<AccountMovementListItem>();
			AccountBalanceItems = new List<AccountBalanceItem>();

			// Runs even for a negative id; the finally block in UpdateAccountMovementItems sets
			// ShowNoMovementsFallback from whatever was loaded.
			await UpdateAccountMovementItems(input.AccountId);

			// For inputs without a queryable id, the flag chosen by the caller replaces the value
			// computed during loading, which decides between the empty screen and the fallback.
			if (!input.HasQueryableAccountId)
			{
				ShowNoMovementsFallback = input.ShowNoMovementsFallback;

				return;
			}
		}

		#endregion

		/// <summary>
		/// Resumption order: an interrupted new-remittance input wins, and only otherwise is a
		/// saved TAN challenge reopened.
		/// </summary>
		public override void Start()
		{
			base.Start();

			// Resuming interrupted input is only supported on iOS tablets
			if (deviceInfoService.Platform != NMPlatform.iOS || deviceInfoService.FormFactor != NMFormFactor.Tablet)
			{
				return;
			}

			// Both conditions are needed: the app was left on that view and input data was saved.
			if (userPreferencesService.HasLeftApplicationOnNewRemittanceView && userPreferencesService.HasNewRemittanceInputData)
			{
				if (ShowNewRemittanceViewModelCommand.CanExecute())
				{
					ShowNewRemittanceViewModelCommand.Execute();
				}

				return;
			}

			if (!ShouldShowTanChallengeViewModel)
			{
				return;
			}

			// An expired challenge is cleared from preferences and nothing is shown.
			if (IsTanChallengeExpired)
			{
				userPreferencesService.GetAndClearSavedTanChallengeData();
				return;
			}

			// Each challenge type reopens its own security-check screen; unknown types do nothing.
			switch (TypeOfOpenTanChallenge)
			{
				case TypeOfTanChallenge.Order:
				{
					ShowViewModel<OrderSecurityCheckViewModel>();
					break;
				}

				case TypeOfTanChallenge.ChangeAddress:
				{
					ShowViewModel<AddressSecurityCheckViewModel>();
					break;
				}

				case TypeOfTanChallenge.RejectDebit:
				{
					ShowViewModel<DebitSecurityCheckViewModel>();
					break;
				}

				case TypeOfTanChallenge.Synchronize:
				{
					ShowViewModel<BankContactPinTanMethodDetailViewModel>();
					break;
				}

				default:
				{
					break;
				}
			}
		}

		/// <summary>
		/// Subscribes on each appearance; OnViewModelWillDisappear removes the subscriptions, so
		/// each visible period has one pair.
		/// </summary>
		public override async void OnViewModelWillAppear()
		{
			base.OnViewModelWillAppear();

			// Note: we want to use weak subscriptions to be able to attach new `this` references
			// to the static MvxMessenger instance *after* the ViewModel has been closed and
			// therefore destroyed, making sure the data can receive updated even after a re-push
			// of the view into the navigation stack -- which would cause a new `this` reference
			// to be formed, as the MvvmCross framework will create a new ViewModel instance.
			movementsUpdatedSubscriptionToken = messenger.Subscribe<UpdateMovementsMessage>(
                                AccountMovementsUpdated, MvxReference.Weak
			);

			// Note: see above
			accountUpdatedSubscriptionToken = messenger.Subscribe<UpdateAccountMessage>(
                                AccountUpdated, MvxReference.Weak
			);

			// Only an already loaded account is reloaded here; before Init has set Account,
			// nothing is fetched.
			if (Account != null)
			{
				// Reload data once on appearance, to apply any existing changes (which will happen after
				// viewing AccountMovementDetailViewModel).
				// Most likely the currently open records will have already been marked as read, which means
				// that any unread cues will possibly be removed in the list view
				int accountId = Account.Id.Value;
				await UpdateAccountMovementItems(accountId);
			}
		}

		/// <summary>
		/// Unsubscribes and clears the tokens, so a later appearance subscribes again without
		/// stacking handlers.
		/// </summary>
		public override void OnViewModelWillDisappear()
		{
			base.OnViewModelWillDisappear();

			// De-register subscription(s) for messages,
			// because we don't need it when another ViewModel appears
			// (otherwise there would be 2 view models
			//	because account movements are being reloaded from 2 view models)
			if (movementsUpdatedSubscriptionToken != null)
			{
				messenger.Unsubscribe<UpdateMovementsMessage>(movementsUpdatedSubscriptionToken);
				movementsUpdatedSubscriptionToken = null;
			}

			if (accountUpdatedSubscriptionToken != null)
			{
				messenger.Unsubscribe<UpdateAccountMessage>(accountUpdatedSubscriptionToken);
				accountUpdatedSubscriptionToken = null;
			}

			if (Account != null)
			{
				// Reset "read" state; this needs to happen on disappearance of the view
				// because AccountMovementDetailViewModel is a different ViewModel and can additionally
				// be opened from other places in the app
				MarkAccountAsRead();
				// Sets IsUnread to false on the loaded model objects and saves them.
				MarkAllAccountMovementsForAccountAsRead();
			}
		}

		#region Commands

		/// <summary>
		/// Opens the detail screen for the tapped item, passing its account id and movement id.
		/// </summary>
		public IMvxCommand SelectAccountMovementCommand
		{
			get
			{
				return new MvxCommand<AccountMovementListItem>((AccountMovementListItem accountMovementItem) =>
				{
					ShowViewModel<AccountMovementDetailViewModel>(
						new {
							accountId = accountMovementItem.AccountMovement.AccountId,
							accountMovementId = accountMovementItem.AccountMovement.Id.Value
						}
					);
				});
			}
		}

		/// <summary>
		/// Each read of this property builds a new command; executing it flips
		/// IsSearchFieldVisible.
		/// </summary>
		public IMvxCommand ToggleSearchFieldVisibilityCommand
		{
			get 
			{
				return new MvxCommand(() =>
					{
						if (IsSearchFieldVisible)
						{
							IsSearchFieldVisible = false;
						} 
						else 
						{
							IsSearchFieldVisible = true;
						}
					}
				);
			}
		}

		public IMvxCommand ShowAccountDetailCommand
		{
			get
			{
				return new MvxCommand(() =>
					{
						if (Account != null)
						{
							ShowViewModel<AccountDetailViewModel>(new { accountId = Account.Id.Value });
						}
					}
				); 
			}
		}

		/// <summary>
		/// Phones and all Android devices get the root remittance flow; any other case, such as an
		/// iOS tablet, opens NewRemittanceViewModel directly.
		/// </summary>
		public IMvxCommand ShowNewRemittanceViewModelCommand
		{
			get
			{
				return new MvxCommand(() =>
					{
						if (deviceInfoService.FormFactor == NMFormFactor.Phone || deviceInfoService.Platform == NMPlatform.Android)
						{
							ShowViewModel<NewRemittanceRootViewModel>();
						}
						else
						{
							ShowViewModel<NewRemittanceViewModel>();
						}
					}
				); 
			}
		}

		public IMvxCommand SynchronizeAccountCommand
		{
			get
			{
				// The command runs SynchronizeAccount; errors are reported inside that method.
				return new MvxCommand(async () =>
					{
						await SynchronizeAccount();
					}
				); 
			}
		}

		public IMvxCommand CloseCommand
		{
			get
			{
				return new MvxCommand(() =>
					{
						Close(this);
					}
				);
			}
		}

		#endregion

		#region Private utility methods

		/// <summary>
		/// Reports any failure as an alert instead of throwing. ShowNoMovementsFallback is set in
		/// finally, so it is computed even after an exception, from whatever list was kept.
		/// </summary>
		private async Task UpdateAccountMovementItems(int accountId)
		{
			try
			{
				// Always, and forcibly reload Account information first.
				//
				// This may happen if we either travel to `AccountMovementListViewModel`
				// via `AccountDetailViewModel` (via `AccountListViewModel`).
				// Then we'd open the `AccountMovementDetailViewModel` from `AccountMovementListViewModel`,
				// which we return to via closing it.
				//
				// Because we are already at `AccountMovementListViewModel` when closing
				// `AccountMovementDetailViewModel`, we wouldn't typically reload `Account` contents,
				// the `Account` would still point to the `AccountDetailViewModel` that was opened from `AccountListViewModel`!
				//
				// We need to reload `Account` from the database here,
				// because we might be viewing stale data otherwise.
				Account = await accountDataService.GetAccountById(accountId);

				// Clearing the list also clears AccountMovementItems through the setter, so no
				// stale movements from another account stay visible.
				if (Account == null)
				{
					// No valid `Account` means we can't get movements or balance history
					AllAccountMovementItems = null;
				}
				else if (Account != null)
				{
					IList<AccountMovementListItem> movements = await GetAllAccountMovementItems();
					AllAccountMovementItems = movements;

					// Always exactly one entry: the saldo formatted with the account's currency
					// symbol, which feeds both overlay labels.
					AccountBalanceItems = new List<AccountBalanceItem> {
						new AccountBalanceItem
						{
							AccountBalanceDisplayString = Account.Saldo.ToAmountStringWithCurrencySymbol(Account.Currency.DisplayString),
							Title = NMResources.GetString("account_balance_item_title")
						}
					};
				}
			}
			catch (UnexpectedDatabaseException exception)
			{
				exceptionReportingService.ReportUnexpectedDatabaseException(
					exception,
					showAsAlert: true
				);
			}
			catch (Exception exception)
			{
				exceptionReportingService.ReportException(
					exception,
					showAsAlert: true
				);
			}
			finally
			{
				// This should only be true if validation of the data has failed,
				// meaning either:
				//
				// 	- That we haven't gotten a set of movements at all
				// 	- That the set of movements is empty
				ShowNoMovementsFallback = (AllAccountMovementItems == null || AllAccountMovementItems.Count == 0);
			}
		}

		/// <summary>
		/// Returns an empty list, never null, when there is no account or it has no id yet; each
		/// movement is wrapped in its own list item.
		/// </summary>
		private async Task<IList<AccountMovementListItem>> GetAllAccountMovementItems()
		{
			List<AccountMovementListItem> accountMovementListItems = new List<AccountMovementListItem>();

			if (Account == null || !Account.Id.HasValue)
			{
				return accountMovementListItems;
			}

			var movements = await accountMovementDataService.GetAccountMovementsByAccountId(Account.Id.Value);

			foreach (var movement in movements)
			{
				var listItem = new AccountMovementListItem(movement);
				accountMovementListItems.Add(listItem);
			}

			return accountMovementListItems;
		}

		/// <summary>
		/// Uses a case-insensitive ordinal substring match. An item is kept if any of date,
		/// intended use, amount display, amount search string or remitter name contains the filter,
		/// checked in that order. The else-if chain adds each item at most once, even when several
		/// fields match.
		/// </summary>
		private void UpdateFilteredMovementsForString()
		{
			if (!string.IsNullOrEmpty(FilterString) && AllAccountMovementItems != null)
			{
				var filteredList = new List<AccountMovementListItem>();

				// For example, filter "rent" keeps an item whose IntendedUse is "Rent March" even
				// if no other field matches.
				foreach (var item in AllAccountMovementItems)
				{
					if (item.DateDisplayString != null &&
							item.DateDisplayString.IndexOf(FilterString, StringComparison.OrdinalIgnoreCase) >= 0
					)
					{
						filteredList.Add(item);
					}
					else if (item.IntendedUse != null &&
							item.IntendedUse.IndexOf(FilterString, StringComparison.OrdinalIgnoreCase) >= 0
					)
					{
						filteredList.Add(item);
					}
					else if (item.AmountDisplayString != null &&
							item.AmountDisplayString.IndexOf(FilterString, StringComparison.OrdinalIgnoreCase) >= 0
					)
					{
						filteredList.Add(item);
					}
					else if (item.AmountSearchString != null &&
							item.AmountSearchString.IndexOf(FilterString, StringComparison.OrdinalIgnoreCase) >= 0
					)
					{
						filteredList.Add(item);
					}
					else if (item.RemitterName != null &&
							item.RemitterName.IndexOf(FilterString, StringComparison.OrdinalIgnoreCase) >= 0
					)
					{
						filteredList.Add(item);
					}
				}

				// A new list instance, so the source list is never changed by filtering.
				AccountMovementItems = filteredList;
			}
			else
			{
				// With no filter, the visible list is the same instance as the full list, or null
				// when that is null.
				AccountMovementItems = AllAccountMovementItems;
			}
		}

		/// <summary>
		/// Changes the shared Account object in place and then saves it as a one-element batch;
		/// failures are reported as alerts.
		/// </summary>
		private async Task MarkAccountAsRead()
		{
			try
			{
				Account.IsUnread = false;
				await accountDataService.UpdateAccounts(new List<Account> { Account });
			}
			catch (UnexpectedDatabaseException exception)
			{
				exceptionReportingService.ReportUnexpectedDatabaseException(
					exception,
					showAsAlert: true
				);
			}
			catch (Exception exception)
			{
				exceptionReportingService.ReportException(
					exception,
					showAsAlert: true
				);
			}
		}

		/// <summary>
		/// Expects AllAccountMovementItems to be non-null. Only movements that are still unread are
		/// changed and saved; when none are unread, an empty list is passed to the update.
		/// </summary>
		private async Task MarkAllAccountMovementsForAccountAsRead()
		{
			List<AccountMovement> accountMovementsToBeUpdated = new List<AccountMovement>();

			foreach (AccountMovementListItem listItem in AllAccountMovementItems.Where(item => item.IsUnread))
			{
				listItem.AccountMovement.IsUnread = false;
				accountMovementsToBeUpdated.Add(listItem.AccountMovement);
			}

			await accountMovementDataService.UpdateAccountMovements(accountMovementsToBeUpdated);
		}

		/// <summary>
		/// Resolves the bank contact, gets its credentials, synchronizes balance and statements,
		/// then reloads the list so new movements appear.
		/// </summary>
		private async Task SynchronizeAccount()
		{
			try
			{
				IsSynchronizing = true;

				BankContact bankContact = await bankContactDataService.GetBankContact(Account.BankContactId);

				Credentials credentials = await credentialsService.GetCredentialsForBankContact(bankContact, false);

				// No credentials means nothing is synchronized; finally still resets
				// IsSynchronizing.
				if (credentials == null)
				{
					return;
				}

				await synchronizationProcessService.SynchronizeAccountBalanceAndStatementsForAccount(
					Account,
					credentials,
					TanChallengeCallback
				);

				// The reload uses the id of the account that was just synchronized, and re-reads
				// the account, so the new saldo and sync date are shown.
				await UpdateAccountMovementItems(Account.Id.Value);
			}
			catch (Exception exception)
			{
				exceptionReportingService.ReportException(
					exception,
					showAsAlert: true
				);
			}
			finally
			{
				// Resets the busy flag on every path: success, early return or reported exception.
				IsSynchronizing = false;
			}
		}

		/// <summary>
		/// Message handler from the weak subscription; it reloads only when an account with an id
		/// is already loaded.
		/// </summary>
		private async void AccountMovementsUpdated(UpdateMovementsMessage message)
		{
			if (Account == null || !Account.Id.HasValue)
			{
				return;
			}

			await UpdateAccountMovementItems(Account.Id.Value);
		}

		/// <summary>
		/// Same reload as AccountMovementsUpdated, run on account-change messages, so balance and
		/// name changes appear as well.
		/// </summary>
		private async void AccountUpdated(UpdateAccountMessage message)
		{
			if (Account == null || !Account.Id.HasValue)
			{
				return;
			}

			await UpdateAccountMovementItems(Account.Id.Value);
		}

		#endregion
	}
}
