/*
 * Collects the data for a new remittance, a template or an edit of a dated or standing order,
 * keeping one long-lived item object per form field and turning them into the shown list through
 * BuildItems. Init copies the navigation input into those items and resolves the remitter account,
 * falling back to a suggested one. Start subscribes to messenger messages when an account exists,
 * switches to edit state, builds the items and merges any waiting external input. QR codes, search
 * selections and external input all write into the same remittee, amount and intended-use items
 * and then rebuild. Sending passes a snapshot and a fresh data-container key to the overview
 * screen, and OnViewModelWillAppear later reads that key to decide whether to reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DDBAC.Net;
using DDBAC.Net.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Core.Core;
using QuasaDex.Resources.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;

namespace NormeTo.Core
{
    public partial class NewRemittanceViewModel : NMViewModel, INMCloseableViewModel
    {
        #region Constants

        /// <summary>
        /// Event name raised from Start, with the current view-model state as payload, when
        /// ResumeFinances is set.
        /// </summary>
        private const string ViewModelReset = "FinancesViewModelReset";
        private const string RestoreQrCode = "RestoreQrCode";
        private const string RestoreRemitterAccount = "RestoreRemitterAccount";
        /// <summary>
        /// Each key string is identical to the name of its own constant, one per form field.
        /// </summary>
        private const string RestoreViewModelStateKey = "RestoreViewModelStateKey";
        private const string AmountViewModelStateKey = "AmountViewModelStateKey";
        private const string RemitterAccountIdViewModelStateKey = "RemitterAccountIdViewModelStateKey";
        private const string RemitteeDisplayNameViewModelStateKey = "RemitteeDisplayNameViewModelStateKey";
        private const string RemitteeNameViewModelStateKey = "RemitteeNameViewModelStateKey";
        private const string RemitteeIbanViewModelStateKey = "RemitteeIbanViewModelStateKey";
        private const string IntendedUseViewModelStateKey = "IntendedUseViewModelStateKey";
        private const string DateOfOrderViewModelStateKey = "DateOfOrderViewModelStateKey";
        private const string InstantPaymentViewModelStateKey = "InstantPaymentViewModelStateKey";
        private const string StandingOrderViewModelStateKey = "StandingOrderViewModelStateKey";
        private const string StandingOrderCycleTimeUnitViewModelStateKey = "StandingOrderCycleTimeUnitViewModelStateKey";
        private const string StandingOrderCycleLengthViewModelStateKey = "StandingOrderCycleLengthViewModelStateKey";
        private const string StandingOrderLastExecutionViewModelStateKey = "StandingOrderLastExecutionViewModelStateKey";
        private const string TemplateNameViewModelStateKey = "TemplateNameViewModelStateKey";
        private const string NewRemittanceRemitteeStyleViewModelStateKey = "NewRemittanceRemitteeStyleViewModelStateKey";

        private const decimal FourDigitLimit = 100000m;

        #endregion

        #region Injected Dependendencies

        /// <summary>
        /// Each service is assigned once in the constructor and never replaced, so every method
        /// shares the same instances.
        /// </summary>
        private readonly IRemitteeDataService RemitteeDataService;
        private readonly IAccountDataService AccountDataService;
        private readonly IAccountProcessService AccountProcessService;
        private readonly IDataContainerService DataContainerService;
        private readonly INMAlertService AlertService;
        private readonly IAsyncAlertService AsyncAlertService;
        private readonly IExceptionReportingService ExceptionReportingService;
        private readonly IQrCodeParseService QrCodeParseService;
        private readonly ISepaCharacterCheckService SepaCharacterCheckService;
        private readonly IRemittanceTemplatesDataService RemittanceTemplatesDataService;
        private readonly IToastService ToastService;
        private readonly ICameraPermissionsService CameraPermissionsService;
        private readonly INMDeviceInfoService DeviceInfoService;
        private readonly IMvxMessenger Messenger;
        private readonly IUserPreferencesService UserPreferencesService;
        private readonly IBankInfoBackendService BankInfoBackendService;
        private readonly IAutomatedTasksService AutomatedTasksService;
        private readonly IEldarelToSService EldarelToSService;

        #endregion

        #region Private Properties

        /// <summary>
        /// MvvmCross messenger subscriptions are held weakly by default and are dropped once their
        /// token is garbage collected, so each token has to stay referenced in a field for as long
        /// as its callback should keep firing.
        /// </summary>
        private MvxSubscriptionToken AmountValueChangedToken;
        private MvxSubscriptionToken StandingOrderValueChangedToken;
        private MvxSubscriptionToken InstantPaymentValueChangedToken;
        private MvxSubscriptionToken QrCodeParseSubscriptionToken;
        private MvxSubscriptionToken QrCodeRestoreSubscriptionToken;
        private MvxSubscriptionToken RemitterAccountRestoreSubscriptionToken;

        /// <summary>
        /// Set by OnExternalInputData and read once by FillFromProvidedExternalInput, which sets it
        /// back to null after copying it into the form.
        /// </summary>
        private ExternalInput ProvidedExternalInput;

        private NewRemittanceViewModelState _ViewModelState;
        private bool _BeganEditing;
        private bool _CanMakeRemittance;
        private IList<INewRemittanceSectionItem> _Items;
        private TransferAmountItem _Amount;
        /// <summary>
        /// -1 stays until the input supplies an id; any id of zero or less makes
        /// GetSelectedRemitterAccountItem return null without asking the data service.
        /// </summary>
        private int _RemitterAccountId = -1; // Don't trigger updates since RemitterAccount.+Items will be updated on Account-change
        private Account _RemitterAccount;
        private NewRemittanceInputMode _InputMode;
        private int _SourceModelObjectId;
        /// <summary>
        /// The item objects below are created once in the constructor and only change their values,
        /// so the handlers wired there stay attached for the whole life of the view model.
        /// </summary>
        private readonly RemitteeItem RemitteeItem;
        private readonly RemitteeNameItem RemitteeNameItem;
        private readonly RemitteeIbanItem RemitteeIbanItem;
        private readonly IntendedUseItem IntendedUseItem;
        private readonly DateOfOrderItem DateOfOrderItem;
        private readonly InstantPaymentItem InstantPaymentItem;
        private readonly InstantPaymentHintItem InstantPaymentHintItem;
        private readonly StandingOrderItem StandingOrderItem;
        private readonly StandingOrderCycleItem StandingOrderCycleItem;
        private readonly StandingOrderLastExecutionItem StandingOrderLastExecutionItem;
        private readonly TemplateNameItem TemplateNameItem;
        /// <summary>
        /// Row offered in search results for entering a new remittee; it starts with an empty
        /// display name, and SelectNewRemitteeInSearchCommand copies the search text into it.
        /// </summary>
        private readonly RemitteeSearchResultItem RemitteeSearchResultItem;
        /// <summary>
        /// Set when a search result is picked and cleared by ClearRemitteeForm; at send time only a
        /// remittee of type Transfer sets the last flag of the overview input.
        /// </summary>
        private Remittee SelectedRemittee;
        /// <summary>
        /// Read only in Start: when true, Start raises the ViewModelReset event after the items are
        /// built.
        /// </summary>
        private bool ResumeFinances;
        private IList<RemitteeSearchFilterOptionItem> _FilterItems;
        private RemitteeDataServiceFilter _Filter;
        private IList<RemitteeSearchResultItem> _FilteredRemittees;
        private string _SearchText;
        private EmptyDataViewItem _EmptyDataViewItem;

        /// <summary>
        /// NameAndIban after a QR code or a photo extraction, Combined after a search selection,
        /// otherwise whatever the input and InitRemitteeStyle decide.
        /// </summary>
        private NewRemittanceRemitteeStyle _RemitteeStyle;
        private string _RemitteeDisplayName;
        private string _RemitteeName;
        private string _RemitteeIban;
        /// <summary>
        /// True only when Init ran without navigation input.
        /// </summary>
        private bool _IsEntryViewModel;

        #endregion

        #region Processes

        /// <summary>
        /// Delegate fields that stay null unless assigned from outside; the second takes three
        /// strings and a decimal.
        /// </summary>
        public System.Action StartPlatformSpecificEldarelWorkflow;
        public System.Action<string, string, decimal, string> SendPlatformSpecificEldarelFeedback;

        #endregion

        #region Init

        /// <summary>
        /// The order of handler subscriptions matters: for the instant-payment and standing-order
        /// items the restriction handler is added before the general one, so ValueSelected runs
        /// before ValueChanged on each toggle.
        /// </summary>
        public NewRemittanceViewModel(IRemittanceTemplatesDataService remittanceTemplatesDataService, IQrCodeParseService qrCodeSplitService, ISepaCharacterCheckService sepaCharacterCheckService, IRemitteeDataService remitteeDataService, IAccountDataService accountDataService,
        IAccountProcessService accountProcessService, IDataContainerService dataContainerService, INMAlertService alertService, IAsyncAlertService asyncAlertService, IExceptionReportingService exceptionReportingService, IToastService toastService, ICameraPermissionsService cameraPermissionsService, INMDeviceInfoService deviceInfoService, IMvxMessenger messenger, IUserPreferencesService userPreferencesService, IBankInfoBackendService bankInfoBackendService, IAutomatedTasksService automatedTasksService, IEldarelToSService eldarelToSService)
        {
            RemitteeDataService = remitteeDataService;
            AccountDataService = accountDataService;
            AccountProcessService = accountProcessService;
            DataContainerService = dataContainerService;
            AlertService = alertService;
            AsyncAlertService = asyncAlertService;
            ExceptionReportingService = exceptionReportingService;
            QrCodeParseService = qrCodeSplitService;
            SepaCharacterCheckService = sepaCharacterCheckService;
            RemittanceTemplatesDataService = remittanceTemplatesDataService;
            ToastService = toastService;
            CameraPermissionsService = cameraPermissionsService;
            DeviceInfoService = deviceInfoService;
            Messenger = messenger;
            UserPreferencesService = userPreferencesService;
            BankInfoBackendService = bankInfoBackendService;
            AutomatedTasksService = automatedTasksService;
            EldarelToSService = eldarelToSService;

            // Starts at 0 rather than null, so the first read of Amount.Value.Value in
            // OnSendRemittanceInteraction has a value to unwrap.
            _Amount = new TransferAmountItem()
            {
                Value = default(decimal)
            };
            // Both handlers fire on every amount change, in this order: first ValueChanged, then
            // VoidIfAmountSelectedChanged.
            _Amount.ValueChanged += OnAmountValueChanged;
            _Amount.ValueChanged += OnAmountValueChangedEvent;

            RemitteeItem = new RemitteeItem();
            RemitteeItem.ValueChanged += OnAmountValueChanged;

            RemitteeNameItem = new RemitteeNameItem();
            RemitteeNameItem.ValueChanged += OnAmountValueChanged;

            RemitteeIbanItem = new RemitteeIbanItem();
            // The IBAN item gets its own handler, which besides ValueChanged also rechecks whether
            // the IBAN can receive instant payments and enables or disables the instant-payment
            // toggle.
            RemitteeIbanItem.ValueChanged += OnAmountValueChangedOnRemitteeIban;

            IntendedUseItem = new IntendedUseItem();
            IntendedUseItem.ValueChanged += OnAmountValueChanged;

            DateOfOrderItem = new DateOfOrderItem();
            DateOfOrderItem.ValueChanged += OnAmountValueChanged;

            InstantPaymentItem = new InstantPaymentItem();
            InstantPaymentItem.ValueChanged += OnRestrictionItemValueChanged;
            InstantPaymentItem.ValueChanged += OnAmountValueChanged;

            // The hint item gets no ValueChanged handler, nor does the search-result row below it.
            InstantPaymentHintItem = new InstantPaymentHintItem();

            StandingOrderItem = new StandingOrderItem();
            StandingOrderItem.ValueChanged += OnRestrictionItemValueChanged;
            StandingOrderItem.ValueChanged += OnAmountValueChanged;

            StandingOrderCycleItem = new StandingOrderCycleItem();
            StandingOrderCycleItem.ValueChanged += OnAmountValueChanged;

            StandingOrderLastExecutionItem = new StandingOrderLastExecutionItem();
            StandingOrderLastExecutionItem.ValueChanged += OnAmountValueChanged;

            TemplateNameItem = new TemplateNameItem();
            TemplateNameItem.ValueChanged += OnAmountValueChanged;

            RemitteeSearchResultItem = new RemitteeSearchResultItem(new Remittee() { DisplayName = "" });
            RemitteeSearchResultItem.HintText = NMResources.GetString("new_remittance_createnewremittee");

            // An empty list rather than null, so bindings can read Items before BuildItems first
            // runs in Start.
            _Items = new List<INewRemittanceSectionItem>();
            SelectedRemittee = null;

            EmptyDataItem = new EmptyDataViewItem()
            {
                TitleText = NMResources.GetString("new_remittance_no_account_info_title"),
                DescriptionText = NMResources.GetString("new_remittance_no_account_info_description"),
            };

            // These subscriptions are made in the constructor for every instance, unlike those in
            // Start, which only exist when a remitter account is available.
            SetupActions();
        }

        /// <summary>
        /// Resolves the remitter account before Start needs it. Trace without input: the suggested
        /// account, say with Id 7, is loaded by id; if no account is suggested the id becomes -1
        /// and RemitterAccount stays null. With input that names an account, that one is loaded
        /// first and the suggestion is used only if the lookup returns null.
        /// </summary>
        public async Task Init(Input input = null)
        {
            _IsEntryViewModel = input == null;
            if (input != null)
            {
                // ApplyInput copies the input's style, and InitRemitteeStyle runs after it, so
                // whatever style InitRemitteeStyle settles on replaces that plain copy.
                ApplyInput(input);
                InitRemitteeStyle(input);

                if (input.HasRemitterAccountId)
                {
                    // The parameterless overload reads _RemitterAccountId, which ApplyInput has
                    // just set, so ApplyInput must run first.
                    RemitterAccount = await GetSelectedRemitterAccountItem();
                }
            }
            // RemitterAccount is a prerequisite for everything else, since it determines all other items
            if (RemitterAccount == null) // if RemitterAccount is already there, no need to fetch it again
            {
                // Both the suggested account and its Id may be null; either case yields -1, which
                // GetSelectedRemitterAccountItem turns into null.
                int defaultAccountId = (await AccountProcessService.GetSuggestedAccountForNewRemittance())?.Id ?? -1;
                RemitterAccount = await GetSelectedRemitterAccountItem(defaultAccountId);
            }
        }

        /// <summary>
        /// Copies the navigation input into the form items; the remitter id and the date of order
        /// are taken only when the input flags them as present, so otherwise the existing values
        /// stay.
        /// </summary>
        private void ApplyInput(Input input)
        {
            _InputMode = input.InputMode;
            _SourceModelObjectId = input.SourceModelObjectId;

            if (input.HasRemitterAccountId)
            {
                _RemitterAccountId = input.RemitterAccountId;
            }

            Amount.Value = input.Amount;

            _RemitteeStyle = input.RemitteeStyle;
            // The combined remittee item and the separate name and IBAN items are all filled, so
            // the form has data whichever remittee style BuildItems shows.
            RemitteeItem.DisplayName = input.RemitteeDisplayName;
            RemitteeItem.Name = input.RemitteeName;
            RemitteeItem.Iban = input.RemitteeIban;
            RemitteeNameItem.Value = input.RemitteeName;
            RemitteeIbanItem.Value = !string.IsNullOrEmpty(input.RemitteeIban) ? input.RemitteeIban : RemitteeIbanItem.Value; // Potentially there is a value already set by RemitterAccount event handler

            IntendedUseItem.Value = input.IntendedUse;

            if (input.HasDateOfOrder)
            {
                DateOfOrderItem.Value = input.DateOfOrder;
            }

            InstantPaymentItem.Value = input.IsInstantPaymentOptionEnabled;
            StandingOrderItem.Value = input.AreStandingOrderOptionsEnabled;
            StandingOrderCycleItem.Cycle = input.StandingOrderCycle;
            StandingOrderLastExecutionItem.Value = input.LastExecutionDate;
            TemplateNameItem.Value = input.TemplateName;
        }

        /// <summary>
        /// An async void override: the caller cannot await it, and everything after the first await
        /// runs only once the account suggestion has arrived.
        /// </summary>
        public override async void Start()
        {
            // The same suggestion call as in Init decides whether the user has any account usable
            // as remitter.
            AccountsAvailable = (await AccountProcessService.GetSuggestedAccountForNewRemittance()) != null;
            if (AccountsAvailable)
            {
                // Both bool subscriptions listen to the same message type and route to the same
                // handler.
                AmountValueChangedToken = Messenger.Subscribe<NMValueChangedMessage<decimal?>>(OnAmountValueChanged);
                StandingOrderValueChangedToken = Messenger.Subscribe<NMValueChangedMessage<bool>>(OnRestrictionItemValueChanged);
                InstantPaymentValueChangedToken = Messenger.Subscribe<NMValueChangedMessage<bool>>(OnRestrictionItemValueChanged);
                QrCodeParseSubscriptionToken = Messenger.Subscribe<RemittanceQrCodeParseMessage>(QrCodeParseSubscriptionCallback);
                QrCodeRestoreSubscriptionToken = Messenger.Subscribe<RestoreQrCodeMessage>(RestoreQrCodeSubscriptionCallback);
                RemitterAccountRestoreSubscriptionToken = Messenger.Subscribe<RestoreRemitterAccountMessage>(RestoreRemitterAccountSubscriptionCallback);
            }
            else
            {
                // Nothing to do here - user has no accounts that could serve as a remitter account.
            }

            // The state setter rebuilds only for Search, so entering Edit here does not build the
            // items; the explicit BuildItems call below does.
            ViewModelState = NewRemittanceViewModelState.Edit;
            IsAccountsRefreshing = false;

            BuildItems();

            // Runs after the first build so that external input overwrites the freshly built form
            // and then rebuilds it once more.
            FillFromProvidedExternalInput();

            // FilterItems has to be set before SelectedFilterItem is read, because that getter
            // walks this list and indexes its first element.
            FilterItems = RemitteeSearchFilterOptionItems();

            BackButtonIsVisible = true;
            ShowDoneButton = _InputMode.IsEditMode();
            if (ResumeFinances)
            {
                NMViewModelEvent<NMViewModel> closeEvent = new NMViewModelEvent<NMViewModel>(this, ViewModelReset, CurrentViewModelState());
                TriggerActionEvent(closeEvent);
            }
        }

        // the input of another app or of a photo (OnExternalInputData), also when it comes after the start and the screen
        // shows again: a photo's extraction brings the remittee's name and IBAN, as a QR code does
        private void FillFromProvidedExternalInput()
        {
            // Setting the field to null after use makes each external input apply only once, even
            // though both Start and OnViewModelWillAppear call this method.
            if (ProvidedExternalInput != null)
            {
                if (ProvidedExternalInput.IsEldarelExtraction)
                {
                    // A photo extraction switches the form to separate name and IBAN fields,
                    // matching the fields it fills below.
                    _RemitteeStyle = NewRemittanceRemitteeStyle.NameAndIban;
                }
                Amount.Value = ProvidedExternalInput.Amount;
                RemitteeItem.Iban = ProvidedExternalInput.RemitteeIban;
                RemitteeItem.Name = ProvidedExternalInput.RemitteeName;
                RemitteeNameItem.Value = ProvidedExternalInput.RemitteeName;
                RemitteeIbanItem.Value = ProvidedExternalInput.RemitteeIban;
                IntendedUseItem.Value = ProvidedExternalInput.IntendUse;
                ProvidedExternalInput = null;
                // Rebuilt so the list reflects the possibly changed remittee style and the new
                // values.
                BuildItems();
            }
        }

        /// <summary>
        /// Modes are checked in order; NewRemittance and any mode not listed fall through to the
        /// plain title.
        /// </summary>
        public string Title
        {
            get
            {
                if (_InputMode == NewRemittanceInputMode.NewTemplate)
                    return NMResources.GetString("new_remittance_mode_newtemplate_title");

                if (_InputMode == NewRemittanceInputMode.EditTemplate)
                    return NMResources.GetString("new_remittance_mode_edittemplate_title");

                if (_InputMode == NewRemittanceInputMode.EditDateOrder)
                    return NMResources.GetString("new_remittance_mode_editdateorder_title");

                if (_InputMode == NewRemittanceInputMode.EditStandingOrder)
                    return NMResources.GetString("new_remittance_mode_editstandingorder_title");

                return NMResources.GetString("new_remittance_title");
            }
        }

        public string SendRemittanceCommandTitle
        {
            get
            {
                // Any edit mode gets the done text, every other mode the continue text.
                if (_InputMode.IsEditMode())
                {
                    return NMResources.GetString("new_remittance_done");
                }

                return NMResources.GetString("new_remittance_continue");
            }
        }

        /// <summary>
        /// NewTemplate gets the abort text whether or not IsEditMode covers it; only the remaining
        /// modes get the delete text.
        /// </summary>
        public string ResetCommandTitle
        {
            get
            {
                if (_InputMode == NewRemittanceInputMode.NewTemplate)
                    return NMResources.GetString("new_remittance_abort");

                if (_InputMode.IsEditMode())
                    return NMResources.GetString("new_remittance_abort");

                return NMResources.GetString("new_remittance_delete");
            }
        }

        public NewRemittanceViewModelState ViewModelState
        {
            get
            {
                return _ViewModelState;
            }
            // Only entering Search rebuilds (which loads the remittee list); other states leave
            // the rebuild to the caller, as Start does.
            set
            {
                _ViewModelState = value;
                RaisePropertyChanged("ViewModelState");

                if (_ViewModelState == NewRemittanceViewModelState.Search)
                {
                    BuildItems();
                }
            }
        }

        public bool BeganEditing
        {
            get
            {
                return _BeganEditing;
            }
            set
            {
                _BeganEditing = value;
                RaisePropertyChanged("BeganEditing");
            }
        }

        public bool CanMakeRemittance
        {
            get
            {
                return _CanMakeRemittance;
            }
            set
            {
                _CanMakeRemittance = value;
                RaisePropertyChanged("CanMakeRemittance");
            }
        }

        public IList<INewRemittanceSectionItem> Items
        {
            get
            {
                return _Items;
            }
            set
            {
                _Items = value;
                RaisePropertyChanged("Items");
            }
        }

        public TransferAmountItem Amount
        {
            get
            {
                return _Amount;
            }
            set
            {
                _Amount = value;
                RaisePropertyChanged("Amount");
            }
        }

        public Account RemitterAccount
        {
            get
            {
                return _RemitterAccount;
            }
            // No equality check, so assigning the same account still raises all notifications and
            // calls OnRemitterAccountChanged again.
            set
            {
                _RemitterAccount = value;

                RaisePropertyChanged("RemitterAccount");
                RaisePropertyChanged(() => AccountDisplayName);
                RaisePropertyChanged(() => AccountIban);
                RaisePropertyChanged(() => HasRemitterAccount);

                UpdateBackendServices(); // _RemitterAccount must be set before we can update backend services
            }
        }

        /// <summary>
        /// Prefers the account's display name, falls back to its name, and gives an empty string
        /// when no account is set.
        /// </summary>
        public string AccountDisplayName
        {
            get
            {
                if (RemitterAccount != null)
                {
                    if (!string.IsNullOrEmpty(RemitterAccount.DisplayName))
                    {
                        return RemitterAccount.DisplayName;
                    }

                    return RemitterAccount.Name;
                }

                return "";
            }
        }

        public string AccountIban
        {
            get
            {
                if (this.RemitterAccount == null)
                {
                    return string.Empty;
                }

                return this.RemitterAccount.Iban.ToReadableIban();
            }
        }

        public IList<RemitteeSearchFilterOptionItem> FilterItems
        {
            get
            {
                return _FilterItems;
            }
            set
            {
                _FilterItems = value;
                RaisePropertyChanged("FilterItems");
            }
        }

        /// <summary>
        /// Linear search for the option whose Filter equals the current Filter; with no match the
        /// first option is returned. A null FilterItems list throws in the loop, and an empty one
        /// throws at the index.
        /// </summary>
        public RemitteeSearchFilterOptionItem SelectedFilterItem
        {
            get
            {
                RemitteeSearchFilterOptionItem selected = null;
                foreach (RemitteeSearchFilterOptionItem item in FilterItems)
                {
                    if (item.Filter == Filter)
                    {
                        selected = item;
                        break;
                    }
                }

                return selected ?? FilterItems[0];
            }
        }

        public RemitteeDataServiceFilter Filter
        {
            get
            {
                return _Filter;
            }
            // Like FilterString, a change rebuilds only while searching; in edit state the new
            // filter waits until Search is entered.
            set
            {
                _Filter = value;
                RaisePropertyChanged("Filter");

                if (ViewModelState == NewRemittanceViewModelState.Search)
                {
                    BuildItems();
                }
            }
        }

        public IList<RemitteeSearchResultItem> FilteredRemittees
        {
            get
            {
                return _FilteredRemittees;
            }
            set
            {
                _FilteredRemittees = value;
                RaisePropertyChanged("FilteredRemittees");
            }
        }
        #endregion

        #region Members the pieces call

        /// <summary>
        /// The reset key is a new GUID per send; the QR code and remitter account keys are compared
        /// against restore messages, and messages carrying any other key are ignored.
        /// </summary>
        private string _ResetDataContainerKey;
        private string _QrCodeDataContainerKey;
        private string _RemitterAccountDataContainerKey;
        /// <summary>
        /// Written by the IBAN change handler after the backend check; stays false for an empty
        /// IBAN.
        /// </summary>
        private bool _IsValidInstantPaymentRecipient;
        private bool _AccountsAvailable;
        private bool _IsAccountsRefreshing;
        private bool _BackButtonIsVisible;
        private bool _ShowDoneButton;
        private bool _ShowNoBankContactFallback;

        /// <summary>
        /// Tokens for the subscriptions made through SetupActions.
        /// </summary>
        private MvxSubscriptionToken RemitterAccountSelectedToken;
        private MvxSubscriptionToken AppDidEnterBackgroundToken;
        private MvxSubscriptionToken AppLockedToken;
        private MvxSubscriptionToken ExternalInputDataToken;
        private MvxSubscriptionToken ClearOrderViewDataToken;
        private MvxSubscriptionToken PermissionsForEldarelGrantedToken;

        public bool AccountsAvailable
        {
            get { return _AccountsAvailable; }
            set { _AccountsAvailable = value; RaisePropertyChanged("AccountsAvailable"); }
        }

        public bool IsAccountsRefreshing
        {
            get { return _IsAccountsRefreshing; }
            set { _IsAccountsRefreshing = value; RaisePropertyChanged("IsAccountsRefreshing"); }
        }

        public bool BackButtonIsVisible
        {
            get { return _BackButtonIsVisible; }
            set { _BackButtonIsVisible = value; RaisePropertyChanged("BackButtonIsVisible"); }
        }

        public bool ShowDoneButton
        {
            get { return _ShowDoneButton; }
            set { _ShowDoneButton = value; RaisePropertyChanged("ShowDoneButton"); }
        }

        public bool ShowNoBankContactFallback
        {
            get { return _ShowNoBankContactFallback; }
            set { _ShowNoBankContactFallback = value; RaisePropertyChanged("ShowNoBankContactFallback"); }
        }

        public bool HasRemitterAccount
        {
            get { return RemitterAccount != null; }
        }

        public EmptyDataViewItem EmptyDataItem
        {
            get { return _EmptyDataViewItem; }
            set { _EmptyDataViewItem = value; RaisePropertyChanged("EmptyDataItem"); }
        }

        /// <summary>
        /// Each change of the search text reloads the remittees while in Search state.
        /// </summary>
        public string FilterString
        {
            get { return _SearchText; }
            set
            {
                _SearchText = value;
                RaisePropertyChanged("FilterString");

                if (ViewModelState == NewRemittanceViewModelState.Search)
                {
                    BuildItems();
                }
            }
        }

        public IMvxCommand CloseCommand
        {
            // A new command object is created on every read; the same holds for the
            // expression-bodied commands further down.
            get { return new MvxCommand(OnCloseInteraction); }
        }

        /// <summary>
        /// Returns the state enum boxed as object, the payload type the view-model event takes.
        /// </summary>
        private object CurrentViewModelState()
        {
            return ViewModelState;
        }

        private void SetupActions()
        {
            SubscribeToMessages();
        }

        /// <summary>
        /// In Search state the remittee load is started without awaiting it and the form items are
        /// left untouched; in any other state the form items are created and the new-remittee row
        /// is configured.
        /// </summary>
        private void BuildItems()
        {
            if (ViewModelState == NewRemittanceViewModelState.Search)
            {
                LoadRemitteesAsync();
                return;
            }

            CreateRemittanceItems();
            ConfigureNewRemitteeItem();
        }

        private void UpdateExecutionCycle()
        {
            BuildItems();
        }

        private void UpdateBackendServices()
        {
            OnRemitterAccountChanged();
        }

        /// <summary>
        /// Clearing SelectedRemittee as well means a later send no longer reports the former
        /// remittee's type.
        /// </summary>
        private void ClearRemitteeForm()
        {
            RemitteeItem.Reset();
            RemitteeNameItem.Reset();
            RemitteeIbanItem.Reset();
            SelectedRemittee = null;
        }

        private async Task<Account> GetSelectedRemitterAccountItem()
        {
            return await GetSelectedRemitterAccountItem(_RemitterAccountId);
        }

        /// <summary>
        /// Ids of zero or less, including the default -1, return null without calling the data
        /// service.
        /// </summary>
        private async Task<Account> GetSelectedRemitterAccountItem(int accountId)
        {
            if (accountId <= 0)
            {
                return null;
            }

            return await AccountDataService.GetAccountById(accountId);
        }

        /// <summary>
        /// The event-based and messenger-based overloads both end in ValueChanged; messages pass
        /// their sender and EventArgs.Empty.
        /// </summary>
        private void OnAmountValueChanged(object sender, EventArgs e)
        {
            ValueChanged(sender, e);
        }

        private void OnAmountValueChanged(NMValueChangedMessage<decimal?> message)
        {
            ValueChanged(message.Sender, EventArgs.Empty);
        }

        private void OnAmountValueChangedEvent(object sender, EventArgs e)
        {
            VoidIfAmountSelectedChanged(sender, e);
        }

        private void OnRestrictionItemValueChanged(object sender, EventArgs e)
        {
            ValueSelected(sender, e);
        }

        private void OnRestrictionItemValueChanged(NMValueChangedMessage<bool> message)
        {
            ValueSelected(message.Sender, EventArgs.Empty);
        }

        /// <summary>
        /// async void handler: ValueChanged runs at once, while the instant-payment check awaits
        /// the backend. An empty or null IBAN skips the backend call and counts as not eligible;
        /// the toggle's Enabled state is recomputed only after the check returns.
        /// </summary>
        private async void OnAmountValueChangedOnRemitteeIban(object sender, EventArgs e)
        {
            ValueChanged(sender, e);

            string iban = GetRemitteeIban();
            _IsValidInstantPaymentRecipient = !string.IsNullOrEmpty(iban) && await BankInfoBackendService.IsValidInstantPaymentRecipient(iban);
            InstantPaymentItem.Enabled = CheckIfCanToggleInstantPayment();
        }

        /// <summary>
        /// Switches to separate name and IBAN fields and fills name, IBAN, intended use and amount
        /// from the parsed payload; the combined remittee item is not touched, and the rebuild
        /// shows the new style.
        /// </summary>
        private void QrCodeParseSubscriptionCallback(RemittanceQrCodeParseMessage message)
        {
            QrCodeRemittance remittance = QrCodeParseService.ParseQrCodePayload(message.QrCodePayload);

            _RemitteeStyle = NewRemittanceRemitteeStyle.NameAndIban;
            RemitteeNameItem.Value = remittance.Recipient;
            RemitteeIbanItem.Value = remittance.IBan;
            IntendedUseItem.Value = remittance.IntendedUse;
            Amount.Value = remittance.Amount;
            BuildItems();
        }

        /// <summary>
        /// Only a restore message carrying this instance's QR key is replayed, re-wrapped as a
        /// parse message with this view model as sender.
        /// </summary>
        private void RestoreQrCodeSubscriptionCallback(RestoreQrCodeMessage message)
        {
            if (message.DataContainerKey == _QrCodeDataContainerKey)
            {
                QrCodeParseSubscriptionCallback(new RemittanceQrCodeParseMessage(this, message.QrCodePayload));
            }
        }

        /// <summary>
        /// Assigning through the property also raises its notifications and calls
        /// OnRemitterAccountChanged.
        /// </summary>
        private void RestoreRemitterAccountSubscriptionCallback(RestoreRemitterAccountMessage message)
        {
            if (message.DataContainerKey == _RemitterAccountDataContainerKey)
            {
                RemitterAccount = message.RemitterAccount;
            }
        }

        /// <summary>
        /// Records that unsent input exists only once editing has begun.
        /// </summary>
        private void OnAppDidEnterBackground(NMAppDidEnterBackgroundMessage message)
        {
            if (BeganEditing)
            {
                UserPreferencesService.HasNewRemittanceInputData = true;
            }
        }

        /// <summary>
        /// Locking the app drops the message subscriptions through UnsubscribeFromMessages.
        /// </summary>
        private void OnAppLocked(AppLockedMessage message)
        {
            UnsubscribeFromMessages();
        }

        /// <summary>
        /// Only stores the input; it is applied by FillFromProvidedExternalInput from Start or
        /// OnViewModelWillAppear.
        /// </summary>
        private void OnExternalInputData(NewRemittanceExternalInputDataMessage message)
        {
            ProvidedExternalInput = UserPreferencesService.GetAndClearSavedRemittanceExternalInputData();
        }

        /// <summary>
        /// Reset alone does not refresh the list, so the items are rebuilt right after.
        /// </summary>
        private void OnClearOrderViewData(ClearOrderViewDataMessage message)
        {
            Reset();
            BuildItems();
        }

        private void OnPermissionsForEldarelGranted(PermissionsForEldarelGrantedMessage message)
        {
            StartEldarelSegue();
        }

        #endregion

        #region Commands (bound by the views to the interactions above)

        public IMvxCommand OpenSearchCommand => new MvxCommand(PrepareForSearchMode);
        public IMvxCommand AbortRemitteeSearchCommand => new MvxCommand(PrepareForEditMode);
        public IMvxCommand SelectFilterCommand => new MvxCommand<RemitteeSearchFilterOptionItem>(OnFilterChangeInteraction);
        /// <summary>
        /// The typed search text becomes the new remittee's display name before the form returns to
        /// edit mode.
        /// </summary>
        public IMvxCommand SelectNewRemitteeInSearchCommand => new MvxCommand(() => { RemitteeSearchResultItem.DisplayName = FilterString; PrepareForEditMode(); OnModifyTemplateInteraction(); });
        public IMvxCommand SelectRemitteeInSearchCommand => new MvxCommand<RemitteeSearchResultItem>(OnSelectRemitteeInteraction);
        public IMvxCommand ShowChooseRemitterAccountViewModelCommand => new MvxCommand(OnShowKnowCustomerViewModelInteraction);
        public IMvxCommand ShowQrCodeScannerViewModelCommand => new MvxCommand(OnShowQrCodeScannerInteraction);
        public IMvxCommand ShowIBanCalculatorViewModelCommand => new MvxCommand(OnShowInstantPaymentHintInteraction);
        public IMvxCommand ShowPendingRemittancesViewModelCommand => new MvxCommand(OnShowPendingRemittancesViewModelInteraction);
        public IMvxCommand ShowTemplateDetailViewModelCommand => new MvxCommand<RemitteeSearchResultItem>(OnShowTemplateDetailViewModelInteraction);
        public IMvxCommand FormatIbanCommand => new MvxCommand(UpdateRemitteeIbanFormattingInput);
        public IMvxCommand AmountFocusLostCommand => new MvxCommand(UpdateAmountFormattingInput);
        public IMvxCommand ResetUserInputCommand => new MvxCommand(OnCloseInteraction);
        public IMvxCommand SendRemittanceCommand => new MvxCommand(OnSendRemittanceInteraction, () => CanMakeRemittance);
        public IMvxCommand StartEldarelWorkflowCommand => new MvxCommand(StartEldarelSegue);

        /// <summary>
        /// async void: the form switches to edit mode and rebuilds with the selected remittee at
        /// once; for a template, amount and intended use are set only after the template lookup
        /// returns.
        /// </summary>
        private async void OnSelectRemitteeInteraction(RemitteeSearchResultItem item)
        {
            SelectedRemittee = item.Remittee;
            _RemitteeStyle = NewRemittanceRemitteeStyle.Combined;
            RemitteeItem.DisplayName = item.Remittee.DisplayName;
            RemitteeItem.Name = item.Remittee.Name;
            RemitteeItem.Iban = item.Remittee.Iban;
            PrepareForEditMode();
            BuildItems();
            if (item.Remittee.RemitteeType == RemitteeType.Template)
            {
                // a template fills the whole remittance
                var template = await RemittanceTemplatesDataService.GetTemplateById(item.Remittee.SourceModelObjectId);
                Amount.Value = template.Amount;
                IntendedUseItem.Value = template.IntendedUse;
            }
        }

        /// <summary>
        /// Preconditions: RemitterAccount, its Id and Amount.Value must be non-null, otherwise
        /// building the input throws. For a new standing order the date may move first: if the
        /// chosen date is the 2nd and the calculator returns the 3rd, DateOfOrderItem becomes the
        /// 3rd and an info alert is shown.
        /// </summary>
        private void OnSendRemittanceInteraction()
        {
            if (_InputMode == NewRemittanceInputMode.NewRemittance && StandingOrderItem.Value && StandingOrderCycleItem.Cycle != null)
            {
                // the first execution must be a day the bank allows for the cycle
                var nextValidDate = new StandingOrderCalculator(RemitterAccount.Characteristics.StandingOrderOptions).GetNextValidDateForDate(DateOfOrderItem.Value.Date, DateTime.UtcNow.Date, StandingOrderCycleItem.Cycle.TimeUnit);
                // DateTime.MinValue means the calculator found no valid date, so the chosen date
                // is kept.
                if (nextValidDate != DateTime.MinValue && nextValidDate.Date != DateOfOrderItem.Value.Date)
                {
                    DateOfOrderItem.Value = nextValidDate;
                    // The alert call does not wait for the user, so navigation to the overview
                    // follows straight away.
                    AlertService.ShowInfoAlert(NMResources.GetString("alert_title_executiondate_adjusted"), NMResources.GetString("alert_message_executiondate_cycle_adjusted"), "OK", null, null);
                }
            }
            // A fresh key per send lets OnViewModelWillAppear read exactly the reset flag that the
            // overview leaves for this order.
            _ResetDataContainerKey = Guid.NewGuid().ToString();
            // The cycle is passed when the standing-order toggle is on or when editing a standing
            // order; otherwise null.
            var input = new NewRemittanceOverViewViewModel.Input(_InputMode, _ResetDataContainerKey, _SourceModelObjectId, RemitterAccount.Id.Value, Amount.Value.Value, RemitterAccount.Currency.DisplayString, RemitterAccount.Currency.Abbreviation,
                RemitterAccount.OwnerName, RemitterAccount.Iban, GetUnpurifiedRemitteeName(), GetRemitteeIban(), IntendedUseItem.Value, DateOfOrderItem.Value, InstantPaymentItem.Value,
                StandingOrderItem.Value || _InputMode == NewRemittanceInputMode.EditStandingOrder ? StandingOrderCycleItem.Cycle : null, StandingOrderLastExecutionItem.Value, TemplateNameItem.Value, SelectedRemittee?.RemitteeType == RemitteeType.Transfer);
            ShowViewModel<NewRemittanceOverViewViewModel>(input);
        }

        // what the screens shown from here left in the data container: the chosen remitter account, a reset after a sent order
        public override void OnViewModelWillAppear()
        {
            base.OnViewModelWillAppear();
            ChooseRemitterAccountContactViewItem accountItem;
            // Reads the account chosen on the remitter account screen, if one was stored under
            // this view model's key.
            if (_RemitterAccountDataContainerKey != null && DataContainerService.TryGetData(_RemitterAccountDataContainerKey, true, out accountItem))
            {
                RemitterAccount = accountItem.Account;
            }
            bool reset;
            // OnCloseInteraction runs only when a flag was stored under the current reset key and
            // that flag is true.
            if (_ResetDataContainerKey != null && DataContainerService.TryGetData(_ResetDataContainerKey, true, out reset) && reset)
            {
                OnCloseInteraction();
            }
            // Runs after the reset, so external input that arrived meanwhile is filled into the
            // cleared form rather than being wiped by it.
            FillFromProvidedExternalInput();
        }

        #endregion
    }
}
