using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Network.Core.DataTransferMonitor;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
    /// <summary>
    /// Defines the view model of the finances view
    /// </summary>
    public partial class FinancesViewModel : BaseTanChallengeViewModel
    {
        private IList<BankContactItem> bankContactItems;
        private FinancesViewModelState viewModelState;
        private IList<string> totalSumsGroupedByCurrency;
        private IList<AccountBalanceItem> accountBalanceItems;
        private FinancesViewBankContactUpdateState hasBankContacts;
        private bool isSynchronizing;
        private EmptyDataViewItem emptyDataItem;
        private float previousPercentage;
        /// <summary>
        /// volatile so a read on another thread sees the latest write without locking.
        /// </summary>
        private volatile bool isSynchronizeBusy;
        private float synchronizationProgress;

        private const string currentlySelectedBankContactItemIndexSavedStateKey = "CurrentlySelectedBankContactItemIndexSavedStateKey";
        private const string currentlySelectedAccountItemIndexSavedStateKey = "CurrentlySelectedAccountItemIndexSavedStateKey";

        private readonly IBankContactDataService bankContactDataService;
        private readonly IBankContactViewConfigDataService bankContactViewConfigDataService;
        private readonly IAccountDataService accountDataService;
        private readonly IAccountViewConfigDataService accountViewConfigDataService;
        private readonly IAccountProcessService accountProcessService;
        private readonly ISynchronizationProcessService synchronizationProcessService;
        private readonly INMDataTransferMonitorService dataTransferMonitorService;
        private readonly IExceptionReportingService exceptionReportingService;
        private readonly INMDeviceInfoService deviceInfoService;
        private readonly IAutomatedTasksService automatedTasksService;
        private readonly IUserPreferencesService userPreferencesService;

        private readonly WeightComparer weightComparer = new WeightComparer();
        private readonly AccountItemComparer accountItemComparer = new AccountItemComparer();

        /// <summary>
        /// isFirstAppearance is true only from the first OnViewModelWillAppear until the next
        /// disappearance.
        /// </summary>
        private bool isFirstAppearance;
        private bool firstAppearanceFinished;
        private bool autoSynchronized;
        private Credentials editingCredentials;

        // caches the index of the selected bank contact item during state transition, to make sure the detail
        // accounts belong to the correct bank contact model
        private int currentlySelectedBankContactItemIndex;
        /// <summary>
        /// Position inside the AccountItems of
        /// BankContactItems[currentlySelectedBankContactItemIndex]. -1 means none.
        /// </summary>
        private int currentlySelectedAccountItemIndex;

        private MvxSubscriptionToken updateFinancesMessageSubscriptionToken;
        private MvxSubscriptionToken updateBankContactWithCredentialsMessageSubscriptionToken;
        private MvxSubscriptionToken synchronizationProgressMessageSubscriptionToken;

        public const int PullToRefreshVisibilityInMillis = 250;

        /// <summary>
        /// Initializes a new instance of the <see cref="FinancesViewModel"/> class.
        /// </summary>
        /// <param name="bankContactDataService">The application's bank contact data service</param>
        /// <param name="bankContactViewConfigDataService">The application's bank contact view configuration
        /// data service</param>
        /// <param name="accountDataService">The application's account data service</param>
        /// <param name="accountViewConfigDataService">The application's account view configuration data service</param>
        /// <param name="accountProcessService">The application's account process service</param>
        /// <param name="synchronizationProcessService">The application's synchronization process service</param>
        /// <param name="dataTransferMonitorService">The application's data transfer monitor service</param>
        /// <param name="exceptionReportingService">The application's exception reporting service</param>
        /// <param name="deviceInfoService">The application's device information service</param>
        /// <param name="messageService">The application's message service</param>
        /// <param name="challengeProcessService">The application's service that provides chllenge/response
        /// processes</param>
        /// <param name="automatedTasksService">The application's service that provides automated tasks like initial
        /// synchronizations</param>
        /// <param name="userPreferencesService">The application's service for retrieving and persisting application
        /// wide user preferences</param>
        public FinancesViewModel(IBankContactDataService bankContactDataService,
            IBankContactViewConfigDataService bankContactViewConfigDataService,
            IAccountDataService accountDataService,
            IAccountViewConfigDataService accountViewConfigDataService,
            IAccountProcessService accountProcessService,
            ISynchronizationProcessService synchronizationProcessService,
            INMDataTransferMonitorService dataTransferMonitorService,
            IExceptionReportingService exceptionReportingService,
            INMDeviceInfoService deviceInfoService,
            IMvxMessenger messageService,
            IChallengeProcessService challengeProcessService,
            IAutomatedTasksService automatedTasksService,
            IUserPreferencesService userPreferencesService) : base(challengeProcessService)
        {
            this.bankContactDataService = bankContactDataService;
            this.bankContactViewConfigDataService = bankContactViewConfigDataService;
            this.accountDataService = accountDataService;
            this.accountViewConfigDataService = accountViewConfigDataService;
            this.accountProcessService = accountProcessService;
            this.synchronizationProcessService = synchronizationProcessService;
            this.dataTransferMonitorService = dataTransferMonitorService;
            this.exceptionReportingService = exceptionReportingService;
            this.deviceInfoService = deviceInfoService;
            this.automatedTasksService = automatedTasksService;
            this.userPreferencesService = userPreferencesService;

            // Starts with an empty list so Count, foreach and the totals never meet null. The
            // setter also fills TotalSumsGroupedByCurrency, which OverlaySumValueLabel iterates.
            BankContactItems = new List<BankContactItem>();

            EmptyDataItem = new EmptyDataViewItem()
            {
                TitleText = NMResources.GetString("finances_view_no_account_hint_title"),
                DescriptionText = NMResources.GetString("finances_view_no_account_hint_message")
            };

            // The tokens are kept in fields because an MvvmCross messenger subscription lasts only
            // while its token is referenced.
            updateFinancesMessageSubscriptionToken = messageService.Subscribe<UpdateFinancesMessage>(UpdateFinancesMessageHandler);
            updateBankContactWithCredentialsMessageSubscriptionToken = messageService.Subscribe<UpdateBankContactWithCredentialsMessage>(UpdateBankContactWithCredentialsMessageHandler);
            synchronizationProgressMessageSubscriptionToken = messageService.Subscribe<SynchronizationProgressMessage>(SynchronizationProgressMessageHandler);
        }

        /// <summary>
        /// Is called in the ViewModel's lifecycle before this ViewModel becomes the current active View. Should be used
        /// to perform initializing tasks, fetch data etc.
        /// </summary>
        public async void Init()
        {
            // isFirstAppearance is set only in OnViewModelWillAppear. This sync therefore does
            // anything only if the first appearance has already begun and the view has not
            // disappeared since.
            await LoadDataAsync(true);
            await SyncAsync();
        }

        /// <summary>
        /// Saves the state of the FinancesViewModel.
        /// </summary>
        /// <param name="bundle">the bundle to store the state of the ViewModel</param>
        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);

            // Both indices are saved together so they can be restored as a pair.
            bundle.SaveData(currentlySelectedBankContactItemIndexSavedStateKey, currentlySelectedBankContactItemIndex);
            bundle.SaveData(currentlySelectedAccountItemIndexSavedStateKey, currentlySelectedAccountItemIndex);
        }

        /// <summary>
        /// Loads the state of the FinancesViewModel.
        /// </summary>
        /// <param name="state">the bundle that contains the <see cref="FinancesViewModel"/> state</param>
        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);

            // The account index is read only when the contact key exists. A missing value falls
            // back to -1.
            if (state.Data.ContainsKey(currentlySelectedBankContactItemIndexSavedStateKey))
            {
                currentlySelectedBankContactItemIndex = state.GetIntData(currentlySelectedBankContactItemIndexSavedStateKey, -1);
                currentlySelectedAccountItemIndex = state.GetIntData(currentlySelectedAccountItemIndexSavedStateKey, -1);
            }
        }

        #region --Observable properties--

        /// <summary>
        /// gets or sets the bank contact items
        /// </summary>
        public IList<BankContactItem> BankContactItems
        {
            get
            {
                return bankContactItems;
            }
            set
            {
                // Totals are recomputed before the notifications so OverlaySumValueLabel reads the
                // new sums. HasBankContacts is not updated here; only UpdateBankContactItems
                // refreshes it.
                bankContactItems = value;
                OnBankContactItemsChanged();
                RaisePropertyChanged(() => BankContactItems);
                RaisePropertyChanged(() => IsViewEditable);
                RaisePropertyChanged(() => OverlaySumValueLabel);
            }
        }

        /// <summary>
        /// gets or sets the state of the view model
        /// </summary>
        public FinancesViewModelState ViewModelState
        {
            get
            {
                return viewModelState;
            }
            set
            {
                // Every assignment, even of the same value, starts an unawaited reload. No
                // PropertyChanged is raised here; UpdateBankContactItems raises it once the reload
                // ends.
                viewModelState = value;

                TriggerAccountRefresh(true);

                if (viewModelState == FinancesViewModelState.View)
                {
                    // Runs against the list as it is now, before the reload started above has
                    // finished.
                    CheckIfSelectedAccountItemsExpired();
                }
            }
        }

        /// <summary>
        /// gets or sets the total amount of the activated accounts's balance for the selected bank contact,
        /// grouped by currency
        /// </summary>
        public IList<string> TotalSumsGroupedByCurrency
        {
            get
            {
                return totalSumsGroupedByCurrency;
            }
            private set
            {
                totalSumsGroupedByCurrency = value;
                RaisePropertyChanged(() => TotalSumsGroupedByCurrency);
            }
        }

        /// <summary>
        /// gets or sets the account balance items
        /// </summary>
        public IList<AccountBalanceItem> AccountBalanceItems
        {
            get
            {
                return accountBalanceItems;
            }
            set
            {
                accountBalanceItems = value;
                RaisePropertyChanged(() => AccountBalanceItems);
            }
        }

        /// <summary>
        /// gets or sets the bank contact update transition of the view model
        /// </summary>
        public FinancesViewBankContactUpdateState HasBankContacts
        {
            get
            {
                return hasBankContacts;
            }
            set
            {
                hasBankContacts = value;
                RaisePropertyChanged(() => HasBankContacts);
            }
        }

        /// <summary>
        /// gets or sets whether a synchronization is taking place.
        /// </summary>
        public bool IsSynchronizing
        {
            get
            {
                return isSynchronizing;
            }
            private set
            {
                // The monitor is started or stopped only on a real change, so repeating the same
                // value issues no extra calls. PropertyChanged is raised either way.
                if (isSynchronizing != value)
                {
                    if (value)
                    {
                        dataTransferMonitorService.StartDataTransfer();
                    }
                    else
                    {
                        dataTransferMonitorService.StopDataTransfer();
                    }
                }

                isSynchronizing = value;
                RaisePropertyChanged(() => IsSynchronizing);
            }
        }

        /// <summary>
        /// gets a value indicating whether the view model is in an editable state or not
        /// </summary>
        public bool IsViewEditable
        {
            get
            {
                // A null list yields false, since a lifted comparison with null is false.
                return BankContactItems?.Count > 0;
            }
        }

        #region --Static UI properties--

        /// <summary>
        /// gets the title of the Sum section, to display e.g. current account balances
        /// </summary>
        public string OverlaySumTitleLabel
        {
            get
            {
                return NMResources.GetString("finances_bankcontact_balance_sum");
            }
        }

        /// <summary>
        /// gets the sum of the activated accounts's balance for the selected bank contact, grouped by currency
        /// </summary>
        public string OverlaySumValueLabel
        {
            get
            {
                var result = "";

                // Entries are joined with line breaks, e.g. "10 EUR" and "5 USD" give "10 EUR\n5
                // USD". An empty first entry adds no separator, so "" and "5 USD" give "5 USD".
                foreach (string currencyGroupedSum in TotalSumsGroupedByCurrency)
                {
                    if (!String.IsNullOrEmpty(result))
                    {
                        result = result + "\n" + currencyGroupedSum;
                    }
                    else
                    {
                        result += currencyGroupedSum;
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// gets or sets the data item that is being show if the bank contact list is empty
        /// </summary>
        public EmptyDataViewItem EmptyDataItem
        {
            get
            {
                return emptyDataItem;
            }
            set
            {
                emptyDataItem = value;
                RaisePropertyChanged(() => EmptyDataItem);
            }
        }

        /// <summary>
        /// gets or sets the previous percentage amount, to be able to determine the amount of the bank contact
        /// list scroll
        /// </summary>
        public float PreviousPercentage
        {
            get
            {
                return previousPercentage;
            } 
            set
            {
                previousPercentage = value;
                RaisePropertyChanged(() => PreviousPercentage);
            }
        }

        #endregion

        #region --Serice/Synchronization process properties--
        /// <summary>
        /// gets or sets whether the synchronization is busy or not
        /// </summary>
        public bool IsSynchronizeBusy
        {
            get
            {
                return isSynchronizeBusy;
            }
            // Does not raise PropertyChanged. SynchronizeBankContactCommand raises it itself.
            set
            {
                isSynchronizeBusy = value;
            }
        }

        /// <summary>
        /// gets or sets the current amount of the synchronization progress so the UI could adjust itself to it
        /// </summary>
        public float SynchronizationProgress
        {
            get
            {
                return synchronizationProgress;
            }
            set
            {
                synchronizationProgress = value;
                RaisePropertyChanged(() => SynchronizationProgress);
            }
        }
        #endregion

        #endregion

        #region --Commands--

        /// <summary>
        /// gets a comand that triggers the synchronization process that saves changes on the
        /// server and makes async calls to the bank to get an update on the banlance of the accounts
        /// </summary>
        public IMvxCommand SynchronizeAllBankContactsCommand
        {
            get
            {
                // Each access builds a new command without a CanExecute predicate, so CanExecute
                // is always true.
                return new MvxCommand(() =>
                {
                    SynchronizeAllBankContacts();
                });
            }
        }

        /// <summary>
        /// gets a command that triggers the synchronization of a bank contact
        /// </summary>
        public IMvxCommand SynchronizeBankContactCommand
        {
            get
            {
                return new MvxCommand<BankContactItem>(async (parameter) =>
                {
                    RaisePropertyChanged(() => IsSynchronizeBusy);

                    await SynchronizeBankContactAsync(parameter, false);
                });
            }
        }

        /// <summary>
        /// gets a command that triggers the selection of a BankContactItem
        /// </summary>
        public IMvxCommand SelectBankContactCommand
        {
            get
            {
                return new MvxCommand<BankContactItem>((parameter) =>
                {
                    OnBankContactClick(parameter);
                });
            }
        }

        /// <summary>
        /// gets a command that triggers the selection of a AccountItem
        /// </summary>
        public IMvxCommand SelectAccountCommand
        {
            get
            {
                return new MvxCommand<AccountItem>((parameter) =>
                {
                    OnAccountClick(parameter);
                });
            }
        }

        /// <summary>
        /// gets a command that triggers the edit state of the bank contact listview
        /// </summary>
        public IMvxCommand EditCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    OnEditBankContacts();
                });
            }
        }

        /// <summary>
        /// gets a command that triggers the finish editing command of the bank contact
        /// </summary>
        public IMvxCommand FinishEditingCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    OnFinishEditingBankContacts();
                });
            }
        }

        /// <summary>
        /// gets a command that switches to the next remittance viewmodel screen view
        /// </summary>
        public IMvxCommand ShowNewRemittanceViewModelCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    OnCreateNewBankTransfer();
                });
            }
        }

        /// <summary>
        /// gets a command that toggles the view model state
        /// </summary>
        public IMvxCommand ToggleViewModelStateCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    ToggleState();
                });
            }
        }

        /// <summary>
        /// gets a command that triggers the it's needed to save the new bank contact indexes.
        /// </summary>
        public IMvxCommand BankContactMovedToIndexCommand
        {
            get
            {
                return new MvxCommand<ItemMovedToIndexArgs<BankContactItem>>((param) =>
                {
                    BankContactItemMovedToIndex(param);
                });
            }
        }

        /// <summary>
        /// gets a command that triggers the it's needed to save the new account indexes.
        /// </summary>
        public IMvxCommand AccountMovedToIndexCommand
        {
            get
            {
                return new MvxCommand<AccountItemMovedToIndexArgs>((param) =>
                {
                    AccountItemMoveToIndex(param);
                });
            }
        }

        /// <summary>
        /// gets a command that triggers the the visibility state change of a given account.
        /// </summary>
        public IMvxCommand ToggleAccountVisibilityCommand
        {
            get
            {
                return new MvxCommand<AccountItem>((param) =>
                {
                    AccountItemToggleVisibility(param);
                });
            }
        }

        /// <summary>
        /// gets a command that triggers the the presentation of the add bank contact viewmodel
        /// </summary>
        public IMvxCommand ShowAddBankContactRootViewModelCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    ShowAddBankContactViewModel();
                });
            }
        }
        #endregion

        /// <summary>
        /// gets a command that shows the details of a bank contact that is not approved or blocked
        /// </summary>
        public IMvxCommand ShowInfoDetailCommand
        {
            get
            {
                return new MvxCommand<BankContactItem>((parameter) =>
                {
                    // parameter must not be null and its contact Id must be set. Blocked contacts
                    // open the blocked detail; all others open the activation screen.
                    if (parameter.IsBlocked)
                    {
                        ShowViewModel<BlockedBankContactDetailViewModel>(new { bankContactId = parameter.BankContact.Id.Value });
                    }
                    else
                    {
                        ShowViewModel<ActivateBankContactViewModel>(new { bankContactId = parameter.BankContact.Id.Value });
                    }
                });
            }
        }

        #region --Data handling--

        /// <summary>
        /// Guards UpdateBankContactItems against overlapping reloads. It is a plain field, checked
        /// and set on whichever thread runs the call.
        /// </summary>
        private bool isUpdatingBankContactItems;

        private async System.Threading.Tasks.Task LoadDataAsync(bool raisePropertyChanged = false)
        {
            await UpdateBankContactItems(raisePropertyChanged);
        }

        /// <summary>
        /// Accounts are sorted by weight inside each contact, then contacts by weight. Missing view
        /// configs are created on the way, and each account costs one awaited view-config lookup.
        /// </summary>
        private async System.Threading.Tasks.Task<IList<BankContactItem>> GenerateBankContactItems()
        {
            var items = new List<BankContactItem>();

            foreach (BankContact bankContact in await bankContactDataService.GetBankContacts(true))
            {
                var accountItems = new List<AccountItem>();

                foreach (Account account in await accountDataService.GetAccountsByBankContactId(bankContact.Id.Value))
                {
                    accountItems.Add(new AccountItem(bankContact, account, await accountViewConfigDataService.GetOrCreateAccountViewConfig(account)));
                }

                accountItems.Sort(weightComparer);
                // New items take their editing flag from the state at load time.
                items.Add(new BankContactItem(bankContact, await bankContactViewConfigDataService.GetOrCreateBankContactViewConfig(bankContact), accountItems, ViewModelState == FinancesViewModelState.Edit));
            }

            items.Sort(weightComparer);

            return items;
        }

        private IList<BankContactViewConfig> ExtractViewConfigs(IList<BankContactItem> items)
        {
            return items.Select(item => item.BankContactViewConfig).ToList();
        }

        private IList<AccountViewConfig> ExtractViewConfigs(IList<AccountItem> items)
        {
            return items.Select(item => item.AccountViewConfig).ToList();
        }

        private void UpdateHasBankContacts()
        {
            // Reads BankContactItems, so it must run after the list has been replaced.
            HasBankContacts = BankContactItems.Count > 0 ? FinancesViewBankContactUpdateState.HasBankContact : FinancesViewBankContactUpdateState.HasNoBankContact;
        }

        private void UpdateViewElements()
        {
            foreach (BankContactItem bankContactItem in BankContactItems)
            {
                bankContactItem.IsEditing = ViewModelState == FinancesViewModelState.Edit;
            }

        }

        private void OnBankContactItemsChanged()
        {
            TotalSumsGroupedByCurrency = BalanceCalculator.ListOfBalanceStringsGroupedByCurrency(BankContactItems);
        }

        /// <summary>
        /// async void, so callers cannot await it and the reload finishes after they return. Load
        /// errors are reported inside UpdateBankContactItems.
        /// </summary>
        private async void TriggerAccountRefresh(bool raisePropertyChanged)
        {
            await UpdateBankContactItems(raisePropertyChanged);
        }

        private bool NeedsToRefreshBankContacts()
        {
            // The first appearance always reloads. Later ones reload only in View mode, so an Edit
            // session keeps the list being rearranged.
            return isFirstAppearance || ViewModelState == FinancesViewModelState.View;
        }

        private void CheckIfSelectedAccountItemsExpired()
        {
            // Short-circuit evaluation keeps the account check from indexing an invalid contact
            // position. -1 fails the check and clears the selection.
            if (!BankContactItems.IsValidIndex(currentlySelectedBankContactItemIndex)
                || !BankContactItems[currentlySelectedBankContactItemIndex].AccountItems.IsValidIndex(currentlySelectedAccountItemIndex))
            {
                ClearSelectedAccountItems();
            }
        }

        private void ClearSelectedAccountItems()
        {
            foreach (BankContactItem bankContactItem in BankContactItems)
            {
                foreach (AccountItem accountItem in bankContactItem.AccountItems)
                {
                    accountItem.IsSelected = false;
                }
            }

            // -1 marks no selection, matching the default used when restoring state.
            currentlySelectedBankContactItemIndex = -1;
            currentlySelectedAccountItemIndex = -1;
        }

        private void SelectAccountItem(AccountItem item)
        {
            // There is no break, so the last contact holding item wins. An item found nowhere
            // leaves the indices unchanged.
            for (int bankContactIndex = 0; bankContactIndex < BankContactItems.Count; bankContactIndex++)
            {
                int accountIndex = BankContactItems[bankContactIndex].AccountItems.IndexOf(item);

                if (accountIndex >= 0)
                {
                    currentlySelectedBankContactItemIndex = bankContactIndex;
                    currentlySelectedAccountItemIndex = accountIndex;
                }
            }
        }

        #endregion

        #region --Synchronization--

        private async System.Threading.Tasks.Task SyncAsync()
        {
            // Proceeds only once, and only while the first appearance is current.
            if (autoSynchronized || !isFirstAppearance)
            {
                return;
            }

            autoSynchronized = true;
            await UpdateBankContactsOfAccountsRecentlySetVisible(false);
        }

        private async System.Threading.Tasks.Task SynchronizeBankContactAsync(BankContactItem bankContactItem, bool forceReload)
        {
            // Returns without action when the item, its contact or the contact's Id is missing.
            if (bankContactItem?.BankContact?.Id == null)
            {
                return;
            }

            IsSynchronizeBusy = true;
            await Synchronize(new List<int> { bankContactItem.BankContact.Id.Value }, forceReload, false);
        }

        private void UpdateFinancesMessageHandler(UpdateFinancesMessage message)
        {
            TriggerAccountRefresh(true);
        }

        private void UpdateBankContactWithCredentialsMessageHandler(UpdateBankContactWithCredentialsMessage message)
        {
            HandleBankConnectionCompleted(message.Sender, message);
        }

        private void SynchronizationProgressMessageHandler(SynchronizationProgressMessage message)
        {
            // With no running synchronizations the progress counts as complete. Otherwise it is
            // the plain average, e.g. 0.2 and 0.6 give 0.4.
            float progress = synchronizationProcessService.CurrentSynchronizationProgresses.Count == 0 ? 1f
                : synchronizationProcessService.CurrentSynchronizationProgresses.Average(p => p.Progress);

            SynchronizationProgress = progress;
            HandleSynchronizingProgressEvent(message.Sender, progress);
        }

        #endregion

        #region --User actions--

        private void OnBankContactClick(BankContactItem item)
        {
            SelectBankContact(item);
        }

        private void OnAccountClick(AccountItem item)
        {
            SelectAccount(item);
        }

        private void OnEditBankContacts()
        {
            ViewModelState = FinancesViewModelState.Edit;
        }

        private void OnFinishEditingBankContacts()
        {
            ViewModelState = FinancesViewModelState.View;
        }

        private void ToggleState()
        {
            // Any state other than View switches to View.
            ViewModelState = ViewModelState == FinancesViewModelState.View ? FinancesViewModelState.Edit : FinancesViewModelState.View;
        }

        private void OnCreateNewBankTransfer()
        {
            // Android opens the root remittance view model. Unlike ShowNewRemittance, there is no
            // iOS tablet branch here.
            if (deviceInfoService.Platform == QuasaDex.Misc.Core.NMPlatform.Android)
            {
                ShowViewModel<NewRemittanceRootViewModel>();
                return;
            }

            ShowViewModel<NewRemittanceViewModel>();
        }

        private void ShowAddBankContactViewModel()
        {
            if (deviceInfoService.Platform == QuasaDex.Misc.Core.NMPlatform.Android)
            {
                ShowViewModel<AddBankContactRootViewModel>();
                return;
            }

            ShowViewModel<AddBankContactOnBoardingViewModel>();
        }

        private void BankContactItemMovedToIndex(ItemMovedToIndexArgs<BankContactItem> args)
        {
            MoveBankContact(BankContactItems.IndexOf(args.Item), args.DestinationIndex);
        }

        private void AccountItemMoveToIndex(AccountItemMovedToIndexArgs args)
        {
            MoveAccount(BankContactItems.IndexOf(args.BankContactItem), args.BankContactItem.AccountItems.IndexOf(args.Item), args.DestinationIndex);
        }

        private async void AccountItemToggleVisibility(AccountItem item)
        {
            await ToggleAccountItemVisibility(item);
        }

        #endregion

        #region --Lifecycle--
        /// <summary>
        /// Performs initializing tasks just before the view has faded in. This call shoud be invoked just before
        /// a view is presented on the screen and every time the viewapperas method is called.
        /// </summary>
        public override async void OnViewModelWillAppear()
        {
            // isFirstAppearance is true only on the first call. firstAppearanceFinished stays true
            // for the rest of the view model's lifetime.
            isFirstAppearance = !firstAppearanceFinished;
            firstAppearanceFinished = true;

            if (NeedsToRefreshBankContacts())
            {
                await LoadDataAsync();
                // This second reload is not awaited. It raises ViewModelState and IsViewEditable
                // once it ends.
                TriggerAccountRefresh(true);
            }

            await SyncAsync();

            // the background tasks the unlock asked for (web service resources, points of interest)
            try
            {
                // Only AutomatedTaskException is caught, and its inner exception is what gets
                // reported. Other exception types are not caught here.
                await automatedTasksService.ExecuteApplicableTasks(null, false);
            }
            catch (AutomatedTaskException e)
            {
                exceptionReportingService.ReportException(e.InnerException);
            }
        }

        /// <summary>
        /// Performs clean up task just before the view is dismissed from the view hierarchy
        /// </summary>
        public override void OnViewModelWillDisappear()
        {
            // autoSynchronized is reset here, but SyncAsync also needs isFirstAppearance, which
            // OnViewModelWillAppear sets only on the first appearance. So the automatic sync runs
            // at most once per view model.
            autoSynchronized = false;
            base.OnViewModelWillDisappear();
            isFirstAppearance = false;
        }
        #endregion
    }
}
