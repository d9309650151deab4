/*
 * Drives the app's root navigation shell. On start it refreshes stale bank codes, then picks which
 * child view models to show based on the platform and on state saved in user preferences, such as
 * an interrupted TAN challenge or pending remittance input. While visible it listens for messenger
 * messages that switch tabs, open the map or cash screens, lock the app and refresh menu flags,
 * and it drops most of those subscriptions when it disappears. Bindable flags are filled from
 * services, and commands turn menu taps into navigation calls. MvvmCross calls Init before Start,
 * so the children hint Start reads is already set.
 */
using System;
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.IoC;
using QuasaDex.Misc.Core.Device;
using MvvmCross.Plugins.Messenger;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    /// <summary>
    /// Root of the navigation tree. Android requests every tab's view model at start, while iOS
    /// shows one chosen screen. Child screens and the menu bind to its flags and commands.
    /// </summary>
    public class RootViewModel : BaseViewModel
    {
        private readonly INMDeviceInfoService deviceInfoService;
        private readonly IUserPreferencesService userPreferencesService;
        private readonly IMvxMessenger messenger;
        private readonly IAppLockService appLockService;
        private readonly ICashProcessingService cashProcessingService;
        private readonly IDataContainerService dataContainerService;
        private readonly IExternalProgramService externalProgramService;
        private readonly IBankContactProcessService bankContactProcessService;
        private readonly IMobileMenuChangeService mobileMenuChangeService;
        private readonly ITelephoneBankingProcessService telephoneBankingProcessService;
        private readonly ICardManagementProcessService cardManagementProcessService;
        /// <summary>
        /// Set in Init and read only by Start's iOS branch. There it picks pending remittances,
        /// templates, post or the default finances screen when no saved TAN challenge or remittance
        /// state takes priority.
        /// </summary>
        private RootChildrenPresentationHint childrenPresentationHint;
        /// <summary>
        /// Messenger subscription tokens. Keeping them in fields keeps the weak subscriptions alive
        /// and lets OnViewModelWillDisappear remove them.
        /// </summary>
        private MvxSubscriptionToken unreadPostDocumentCountChangedToken;
        private MvxSubscriptionToken cashAccountPermissionsChangedToken;
        private MvxSubscriptionToken showPointOfInterestViewModelToken;
        private MvxSubscriptionToken showCashViewModelToken;
        private MvxSubscriptionToken newRemittanceExternalInputDataToken;
        /// <summary>
        /// Subscribed once and never removed in OnViewModelWillDisappear, so lock messages still
        /// open the unlock screen while the root is hidden.
        /// </summary>
        private MvxSubscriptionToken lockAppToken;
        private MvxSubscriptionToken menuItemChangeToken;
        /// <summary>
        /// Backing fields for the bindable flags below. Each is changed only through its property
        /// setter, so bindings are notified.
        /// </summary>
        private bool hasUnreadPostDocuments;
        private bool hasCashAccount;
        private bool isTelephoneBankingAvailable;
        private bool isTelephoneBankingHighlight;
        private bool isCardManagementHighlight;
        private bool isCardManagementEnabled;
        private bool isNewMenuItemAvailable;
        /// <summary>
        /// Callback set by the view. It is invoked with the requested map filter before any map
        /// navigation happens.
        /// </summary>
        private Action<MapFilterType> onShowMapNavigationMessage;



        /// <summary>
        /// Initializes a new instance of the <see cref="NormeTo.Core.RootViewModel"/> class.
        /// </summary>
        public RootViewModel(INMDeviceInfoService deviceInfoService, IUserPreferencesService userPreferencesService, IMvxMessenger messenger, IAppLockService appLockService, ICashProcessingService cashProcessingService, IDataContainerService dataContainerService, IExternalProgramService externalProgramService, IBankContactProcessService bankContactProcessService, IMobileMenuChangeService mobileMenuChangeService, ITelephoneBankingProcessService telephoneBankingProcessService, ICardManagementProcessService cardManagementProcessService)
        {
            // The constructor only stores the injected services. No navigation or service call
            // happens until Init and Start run.
            this.deviceInfoService = deviceInfoService;
            this.userPreferencesService = userPreferencesService;
            this.messenger = messenger;
            this.appLockService = appLockService;
            this.cashProcessingService = cashProcessingService;
            this.dataContainerService = dataContainerService;
            this.externalProgramService = externalProgramService;
            this.bankContactProcessService = bankContactProcessService;
            this.mobileMenuChangeService = mobileMenuChangeService;
            this.telephoneBankingProcessService = telephoneBankingProcessService;
            this.cardManagementProcessService = cardManagementProcessService;
        }

        public void Init(RootViewModel.Input input = null)
        {
            // A null input, as when the root is opened without parameters, behaves the same as an
            // Input built with its parameterless constructor: the hint becomes Default.
            if (input != null)
            {
                childrenPresentationHint = input.ChildrenPresentationHint;
            }
            else
            {
                childrenPresentationHint = RootChildrenPresentationHint.Default;
            }
        }

        public override async void Start()
        {
            // base.Start runs first, before any navigation requests are made.
            base.Start();

            // A failed bank-code update is only logged under the APP_START tag. Startup navigation
            // below still runs, so a bad update can't leave the app without screens.
            try
            {
                await bankContactProcessService.UpdateObsoleteDravavanBankCodes();
            }
            catch (Exception ex)
            {
                MvvmCross.Platform.Mvx.TaggedError("APP_START", "Exception while updating obsolete bank codes: {0}.", ex);
            }

            // On Android every tab's view model is requested in a fixed order: finances, new
            // remittance, map, post, more. The remittance request also decides whether a saved TAN
            // challenge is resumed.
            if (deviceInfoService.Platform == QuasaDex.Misc.Core.NMPlatform.Android)
            {
                ShowViewModel<FinancesViewModel>();

                // With pending remittance data, the remittance view model is shown with a tab
                // switch to index 1 and a null input. The saved TAN challenge check is skipped
                // entirely for this start.
                if (ShouldShowNewRemittanceViewModel)
                {
                    NewRemittanceViewModel.Input newRemittanceInput = null;

                    ShowViewModel<NewRemittanceViewModel>(newRemittanceInput, PresentationParameters.SwitchTabPresentationParams(1));
                }
                else
                {
                    // Without pending remittance data, the remittance view model is shown without
                    // a tab switch, and a saved TAN challenge may then be resumed on top.
                    ShowViewModel<NewRemittanceViewModel>();

                    if (ShouldShowTanChallengeViewModel)
                    {
                        // An expired challenge is discarded by clearing its saved data, and no
                        // security-check screen is opened.
                        if (IsTanChallengeExpired)
                        {
                            userPreferencesService.GetAndClearSavedTanChallengeData();
                        }
                        else
                        {
                            // Each known challenge type reopens its own security-check screen.
                            switch (TypeOfOpenTanChallenge)
                            {
                                case TypeOfTanChallenge.Order:
                                    ShowViewModel<OrderSecurityCheckViewModel>();
                                    break;
                                case TypeOfTanChallenge.ChangeAddress:
                                    ShowViewModel<AddressSecurityCheckViewModel>();
                                    break;
                                case TypeOfTanChallenge.RejectDebit:
                                    ShowViewModel<DebitSecurityCheckViewModel>();
                                    break;
                                case TypeOfTanChallenge.Cash:
                                    ShowViewModel<CashSecurityCheckViewModel>();
                                    break;
                                case TypeOfTanChallenge.Synchronize:
                                    ShowViewModel<BankContactPinTanMethodDetailViewModel>();
                                    break;
                                default:
                                    // An unrecognised challenge type is cleared like an expired
                                    // one, so it won't be retried on the next start.
                                    userPreferencesService.GetAndClearSavedTanChallengeData();
                                    break;
                            }
                        }
                    }
                }

                ShowViewModel<PointOfInterestMapViewModel>();
                ShowViewModel<PostRootViewModel>();
                ShowViewModel<MoreViewModel>();
            }
            else if (deviceInfoService.Platform == QuasaDex.Misc.Core.NMPlatform.iOS)
            {
                // On iOS exactly one branch runs, in priority order: saved TAN challenge, pending
                // remittance, then the Init hint, else finances. For example, hint PostViewModel
                // plus a live saved challenge opens finances and the security check, and
                // PostRootViewModel is not shown.
                if (ShouldShowTanChallengeViewModel)
                {
                    // Finances is shown first so the security-check screen opens on top of it. The
                    // expired and default cases leave only finances.
                    ShowViewModel<FinancesViewModel>();

                    if (IsTanChallengeExpired)
                    {
                        userPreferencesService.GetAndClearSavedTanChallengeData();
                    }
                    else
                    {
                        switch (TypeOfOpenTanChallenge)
                        {
                            case TypeOfTanChallenge.Order:
                                ShowViewModel<OrderSecurityCheckViewModel>();
                                break;
                            case TypeOfTanChallenge.ChangeAddress:
                                ShowViewModel<AddressSecurityCheckViewModel>();
                                break;
                            case TypeOfTanChallenge.RejectDebit:
                                ShowViewModel<DebitSecurityCheckViewModel>();
                                break;
                            case TypeOfTanChallenge.Cash:
                                ShowViewModel<CashSecurityCheckViewModel>();
                                break;
                            case TypeOfTanChallenge.Synchronize:
                                ShowViewModel<BankContactPinTanMethodDetailViewModel>();
                                break;
                            default:
                                userPreferencesService.GetAndClearSavedTanChallengeData();
                                break;
                        }
                    }
                }
                else if (ShouldShowNewRemittanceViewModel)
                {
                    ShowViewModel<FinancesViewModel>();
                    // iOS uses NewRemittanceRootViewModel where Android uses
                    // NewRemittanceViewModel, matching ShowNewRemittance.
                    ShowViewModel<NewRemittanceRootViewModel>();
                }
                else if (childrenPresentationHint == RootChildrenPresentationHint.PendingRemittancesViewModel)
                {
                    ShowViewModel<PendingRemittancesViewModel>();
                }
                else if (childrenPresentationHint == RootChildrenPresentationHint.TemplatesListViewModel)
                {
                    ShowViewModel<TemplatesListViewModel>();
                }
                else if (childrenPresentationHint == RootChildrenPresentationHint.PostViewModel)
                {
                    ShowViewModel<PostRootViewModel>();
                }
                else
                {
                    ShowViewModel<FinancesViewModel>();
                }
            }

            // Runs only after all navigation requests have been made. UpdateHasCashAccount turns
            // any failure into false, so this await does not throw past here.
            await UpdateHasCashAccount();

            // The menu service is told to refresh after the cash flag is known.
            mobileMenuChangeService.MobileMenuStateUpdated();
        }

        /// <summary>
        /// Subscriptions are recreated on every appearance because OnViewModelWillDisappear removes
        /// them. The lock subscription is the exception and is made only once.
        /// </summary>
        public override void OnViewModelWillAppear()
        {
            base.OnViewModelWillAppear();

            unreadPostDocumentCountChangedToken = messenger.Subscribe<UnreadPostDocumentCountChangedMessage>(OnUnreadPostDocumentCountChanged, MvxReference.Weak);
            cashAccountPermissionsChangedToken = messenger.Subscribe<CashAccountPermissionsChangedMessage>(OnCashAccountPermissionsChanged, MvxReference.Weak);
            showPointOfInterestViewModelToken = messenger.Subscribe<ShowPointOfInterestViewModelMessage>(OnShowPointOfInterestViewModel, MvxReference.Weak);
            showCashViewModelToken = messenger.Subscribe<ShowCashViewModelMessage>(OnShowCashViewModel, MvxReference.Weak);
            newRemittanceExternalInputDataToken = messenger.Subscribe<NewRemittanceExternalInputDataMessage>(OnNewRemittanceExternalInputData, MvxReference.Weak);
            menuItemChangeToken = messenger.Subscribe<MenuItemChangeMessage>(OnMenuItemChange, MvxReference.Weak);

            if (lockAppToken == null)
            {
                lockAppToken = messenger.Subscribe<LockAppMessage>(OnLockApp, MvxReference.Weak);
            }

            // This handles external remittance input on Android while the app is unlocked. The
            // handler subscribed just above receives the message and switches to the remittance
            // tab, so this publish has to come after that Subscribe call.
            if (deviceInfoService.Platform == QuasaDex.Misc.Core.NMPlatform.Android && !appLockService.IsLocked && ShouldShowNewRemittanceViewModel)
            {
                messenger.Publish(new NewRemittanceExternalInputDataMessage(this));
            }

            // Every appearance restarts the inactivity timer.
            appLockService.ResetInactivityTimer(false);
        }

        public override void OnViewModelWillDisappear()
        {
            base.OnViewModelWillDisappear();

            // The null checks cover a disappearance without a prior appearance, when no token was
            // ever created.
            if (unreadPostDocumentCountChangedToken != null)
            {
                messenger.Unsubscribe<UnreadPostDocumentCountChangedMessage>(unreadPostDocumentCountChangedToken);
            }

            if (cashAccountPermissionsChangedToken != null)
            {
                messenger.Unsubscribe<CashAccountPermissionsChangedMessage>(cashAccountPermissionsChangedToken);
            }

            if (showPointOfInterestViewModelToken != null)
            {
                messenger.Unsubscribe<ShowPointOfInterestViewModelMessage>(showPointOfInterestViewModelToken);
            }

            if (showCashViewModelToken != null)
            {
                messenger.Unsubscribe<ShowCashViewModelMessage>(showCashViewModelToken);
            }

            if (newRemittanceExternalInputDataToken != null)
            {
                messenger.Unsubscribe<NewRemittanceExternalInputDataMessage>(newRemittanceExternalInputDataToken);
            }

            if (menuItemChangeToken != null)
            {
                messenger.Unsubscribe<MenuItemChangeMessage>(menuItemChangeToken);
            }
        }

        /// <summary>
        /// The two awaits run in order. Availability is set and announced before the highlight is
        /// requested.
        /// </summary>
        private async Task UpdateTelephoneBankingState()
        {
            this.IsTelephoneBankingAvailable = await this.telephoneBankingProcessService.IsTelephoneBankingEnabled();
            this.IsTelephoneBankingHighlight = await this.telephoneBankingProcessService.IsTelephoneBankingHighlight();
        }

        /// <summary>
        /// Same sequence as the telephone banking update: enabled first, then highlight, each
        /// raising its own change notification.
        /// </summary>
        private async Task UpdateCardManagementState()
        {
            this.IsCardManagementEnabled = await this.cardManagementProcessService.IsCardManagementEnabled();
            this.IsCardManagementHighlight = await this.cardManagementProcessService.IsCardManagementHighlight();
        }

        /// <summary>
        /// Like the other flag properties, the setter raises PropertyChanged on every assignment,
        /// even when the value is unchanged.
        /// </summary>
        public bool HasUnreadPostDocuments
        {
            get
            {
                return this.hasUnreadPostDocuments;
            }
            set
            {
                this.hasUnreadPostDocuments = value;
                this.RaisePropertyChanged("HasUnreadPostDocuments");
            }
        }

        /// <summary>
        /// Also read by CanShowCash, so it decides whether ShowCashViewModelCommand may execute.
        /// </summary>
        public bool HasCashAccount
        {
            get
            {
                return this.hasCashAccount;
            }
            set
            {
                this.hasCashAccount = value;
                this.RaisePropertyChanged("HasCashAccount");
            }
        }

        public bool IsTelephoneBankingAvailable
        {
            get
            {
                return this.isTelephoneBankingAvailable;
            }
            set
            {
                this.isTelephoneBankingAvailable = value;
                this.RaisePropertyChanged("IsTelephoneBankingAvailable");
            }
        }

        public bool IsTelephoneBankingHighlight
        {
            get
            {
                return this.isTelephoneBankingHighlight;
            }
            set
            {
                this.isTelephoneBankingHighlight = value;
                this.RaisePropertyChanged("IsTelephoneBankingHighlight");
            }
        }

        public bool IsCardManagementHighlight
        {
            get
            {
                return this.isCardManagementHighlight;
            }
            set
            {
                this.isCardManagementHighlight = value;
                this.RaisePropertyChanged("IsCardManagementHighlight");
            }
        }

        public bool IsCardManagementEnabled
        {
            get
            {
                return this.isCardManagementEnabled;
            }
            set
            {
                this.isCardManagementEnabled = value;
                this.RaisePropertyChanged("IsCardManagementEnabled");
            }
        }

        /// <summary>
        /// Set by OnMenuItemChange to true only when the menu badge count is above zero.
        /// </summary>
        public bool IsNewMenuItemAvailable
        {
            get
            {
                return this.isNewMenuItemAvailable;
            }
            set
            {
                this.isNewMenuItemAvailable = value;
                this.RaisePropertyChanged("IsNewMenuItemAvailable");
            }
        }

        /// <summary>
        /// A plain callback slot with no change notification. The view assigns it, and
        /// OnShowPointOfInterestViewModel invokes it.
        /// </summary>
        public Action<MapFilterType> OnShowMapNavigationMessage
        {
            get
            {
                return this.onShowMapNavigationMessage;
            }
            set
            {
                this.onShowMapNavigationMessage = value;
            }
        }

        /// <summary>
        /// Each command getter builds a new MvxCommand on every read, so the command instance does
        /// not persist between reads.
        /// </summary>
        public IMvxCommand ShowFinancesViewModelCommand
        {
            get
            {
                return new MvxCommand(ShowFinances);
            }
        }

        public IMvxCommand ShowPointOfInterestMapViewModelCommand
        {
            get
            {
                return new MvxCommand(ShowPointOfInterestMap);
            }
        }

        public IMvxCommand ShowPostViewModelCommand
        {
            get
            {
                return new MvxCommand(ShowPost);
            }
        }

        public IMvxCommand ShowNewRemittanceViewModelCommand
        {
            get
            {
                return new MvxCommand(ShowNewRemittance);
            }
        }

        public IMvxCommand ShowSupportViewModelCommand
        {
            get
            {
                return new MvxCommand(ShowSupport);
            }
        }

        public IMvxCommand ShowSecurityViewModelCommand
        {
            get
            {
                return new MvxCommand(ShowSecurity);
            }
        }

        public IMvxCommand ShowTemplatesListViewModelCommand
        {
            get
            {
                return new MvxCommand(ShowTemplatesList);
            }
        }

        public IMvxCommand ShowLegalViewModelCommand
        {
            get
            {
                return new MvxCommand(ShowLegal);
            }
        }

        public IMvxCommand ShowAddressChangeViewModelCommand
        {
            get
            {
                return new MvxCommand(ShowAddressChange);
            }
        }

        public IMvxCommand ShowRejectDebitViewModelCommand
        {
            get
            {
                return new MvxCommand(ShowRejectDebit);
            }
        }

        public IMvxCommand ShowCashViewModelCommand
        {
            get
            {
                // The can-execute check reads HasCashAccount whenever it is evaluated.
                return new MvxCommand(ShowCash, CanShowCash);
            }
        }

        public IMvxCommand ShowFAQCommand
        {
            get
            {
                return new MvxCommand(ShowFAQ);
            }
        }

        public IMvxCommand ShowTelephoneBankingViewCommand
        {
            get
            {
                return new MvxCommand(ShowTelephoneBankingView);
            }
        }

        public IMvxCommand ShowCardManagementViewModelCommand
        {
            get
            {
                return new MvxCommand(ShowCardManagementView);
            }
        }

        /// <summary>
        /// True when saved input exists and the user left the app on the remittance view, or when
        /// data came from an external source. For example, saved input with the left-on-view flag
        /// false and no external data gives false.
        /// </summary>
        private bool ShouldShowNewRemittanceViewModel
        {
            get
            {
                if (userPreferencesService.HasNewRemittanceInputData && userPreferencesService.HasLeftApplicationOnNewRemittanceView)
                {
                    return true;
                }

                return userPreferencesService.HasRemittanceDataFromExternalSource;
            }
        }

        /// <summary>
        /// Both conditions are required. A saved challenge that the user did not leave the app on
        /// is not resumed.
        /// </summary>
        private bool ShouldShowTanChallengeViewModel
        {
            get
            {
                if (!userPreferencesService.HasTanChallenge)
                {
                    return false;
                }

                return userPreferencesService.HasLeftApplicationOnTanChallenge;
            }
        }

        /// <summary>
        /// Read fresh from preferences on each access. Start checks it only after
        /// ShouldShowTanChallengeViewModel is true.
        /// </summary>
        private bool IsTanChallengeExpired
        {
            get
            {
                return userPreferencesService.IsOpenTanChallengeExpired;
            }
        }

        private TypeOfTanChallenge TypeOfOpenTanChallenge
        {
            get
            {
                return userPreferencesService.TypeOfOpenTanChallenge;
            }
        }

        private void OnUnreadPostDocumentCountChanged(UnreadPostDocumentCountChangedMessage message)
        {
            HasUnreadPostDocuments = message.HasUnreadPostDocuments;
        }

        /// <summary>
        /// Any service failure is caught inside UpdateHasCashAccount, which leaves the flag false.
        /// </summary>
        private async void OnCashAccountPermissionsChanged(CashAccountPermissionsChangedMessage message)
        {
            await UpdateHasCashAccount();
        }

        private async void OnShowPointOfInterestViewModel(ShowPointOfInterestViewModelMessage message)
        {
            // Copied to a local so a concurrent reassignment to null can't happen between the
            // check and the call.
            var showMapNavigation = OnShowMapNavigationMessage;

            if (showMapNavigation != null)
            {
                showMapNavigation(message.PointOfInterestFilterOption);
            }

            // Outside iOS, this switches to tab index 2 with the map view model. After a 100 ms
            // pause it publishes the filter change carrying the requested option. On iOS only the
            // command runs, and the filter reaches the view through the callback above.
            if (deviceInfoService.Platform != QuasaDex.Misc.Core.NMPlatform.iOS)
            {
                ShowViewModel<PointOfInterestMapViewModel>(null, PresentationParameters.SwitchTabPresentationParams(2));

                await Task.Delay(100);

                messenger.Publish(new PointOfInterestFilterSearchOptionChangeMessage(this, message.PointOfInterestFilterOption));
            }
            else
            {
                ShowPointOfInterestMapViewModelCommand.Execute();
            }
        }

        private void OnShowCashViewModel(ShowCashViewModelMessage message)
        {
            // Only Android reacts. The navigation argument is stored under a fixed data-container
            // key, then tab index 4 with MoreViewModel is shown. On other platforms the message is
            // ignored.
            if (deviceInfoService.Platform == QuasaDex.Misc.Core.NMPlatform.Android)
            {
                dataContainerService.SaveData("CashNavigationDataContainerKey", message.NavigationArgument);

                ShowViewModel<MoreViewModel>(null, PresentationParameters.SwitchTabPresentationParams(4));
            }
        }

        /// <summary>
        /// The message contents are not used. Any such message just switches to tab index 1 with
        /// the remittance view model.
        /// </summary>
        private void OnNewRemittanceExternalInputData(NewRemittanceExternalInputDataMessage message)
        {
            ShowViewModel<NewRemittanceViewModel>(null, PresentationParameters.SwitchTabPresentationParams(1));
        }

        private void OnLockApp(LockAppMessage message)
        {
            ShowViewModel<AppUnlockViewModel>();
        }

        /// <summary>
        /// Telephone banking, card management and badge value are fetched one after another. For
        /// example, a badge of 3 sets IsNewMenuItemAvailable to true, and 0 sets it to false.
        /// </summary>
        private async void OnMenuItemChange(MenuItemChangeMessage message)
        {
            await UpdateTelephoneBankingState();

            await UpdateCardManagementState();

            var badgeCount = await mobileMenuChangeService.GetMoreBadgeValue();

            IsNewMenuItemAvailable = badgeCount > 0;
        }

        /// <summary>
        /// On failure a warning is logged and the flag is forced false, which also disables
        /// ShowCashViewModelCommand through CanShowCash.
        /// </summary>
        private async Task UpdateHasCashAccount()
        {
            try
            {
                HasCashAccount = await cashProcessingService.HasCashAccount();
            }
            catch (Exception ex)
            {
                MvvmCross.Platform.Mvx.TaggedWarning("RootView", "Failed to check cash account permissions.", ex);

                HasCashAccount = false;
            }
        }

        private void ShowFinances()
        {
            ShowViewModel<FinancesViewModel>();
        }

        private void ShowPointOfInterestMap()
        {
            ShowViewModel<PointOfInterestMapViewModel>();
        }

        private void ShowPost()
        {
            ShowViewModel<PostRootViewModel>();
        }

        /// <summary>
        /// Platform split matching Start: Android shows NewRemittanceViewModel, and every other
        /// platform shows NewRemittanceRootViewModel.
        /// </summary>
        private void ShowNewRemittance()
        {
            if (deviceInfoService.Platform == QuasaDex.Misc.Core.NMPlatform.Android)
            {
                ShowViewModel<NewRemittanceViewModel>();

                return;
            }

            ShowViewModel<NewRemittanceRootViewModel>();
        }

        private void ShowSupport()
        {
            ShowViewModel<SupportViewModel>();
        }

        private void ShowSecurity()
        {
            ShowViewModel<SecurityViewModel>();
        }

        private void ShowTemplatesList()
        {
            ShowViewModel<TemplatesListViewModel>();
        }

        private void ShowLegal()
        {
            ShowViewModel<LegalViewModel>();
        }

        private void ShowAddressChange()
        {
            ShowViewModel<AddressListViewModel>();
        }

        private void ShowRejectDebit()
        {
            ShowViewModel<DebitListViewModel>();
        }

        private void ShowCash()
        {
            ShowViewModel<CashOverviewViewModel>();
        }

        private bool CanShowCash()
        {
            return HasCashAccount;
        }

        private void ShowFAQ()
        {
            // The browser opens whatever localized resource string is stored under this key.
            externalProgramService.OpenBrowser(QuasaDex.Resources.Core.NMResources.GetString("link_app_faq"));
        }

        private async void ShowTelephoneBankingView()
        {
            // Active opens the main screen. Pending_Initialization or the enum's default value
            // goes to setup after a reachability check. Any other status opens the blocked screen.
            var telephoneBankingSetupStatus = await telephoneBankingProcessService.GetCurrentTelephoneBankingSetupStatus();

            if (telephoneBankingSetupStatus == TelephoneBankingSetupStatus.Active)
            {
                ShowViewModel<TelephoneBankingViewModel>();
            }
            else if (telephoneBankingSetupStatus == TelephoneBankingSetupStatus.Pending_Initialization || telephoneBankingSetupStatus == default(TelephoneBankingSetupStatus))
            {
                // If EnsureReachability throws InternetConnectionNotAvailableException, the main
                // telephone banking screen is shown instead of the initialisation screen.
                try
                {
                    await EnsureReachability();

                    ShowViewModel<TelephoneBankingInitialisationViewModel>();
                }
                catch (InternetConnectionNotAvailableException)
                {
                    ShowViewModel<TelephoneBankingViewModel>();
                }
            }
            else
            {
                ShowViewModel<TelephoneBankingBlockedViewModel>();
            }
        }

        private async void ShowCardManagementView()
        {
            IList<Card> cards = await this.cardManagementProcessService.GetCards();

            // An empty list is resolved by asking the service. If the user has no cards, the
            // management screen opens, otherwise initialisation. For example, zero cards and a
            // false answer open CardManagementInitialisationViewModel. Any non-empty list opens
            // management directly.
            if (cards.Count == 0)
            {
                var userHasNoCards = await this.cardManagementProcessService.IsUserHasNoCards();

                if (userHasNoCards == true)
                {
                    ShowViewModel<CardManagementViewModel>();
                }
                else
                {
                    ShowViewModel<CardManagementInitialisationViewModel>();
                }
            }
            else
            {
                ShowViewModel<CardManagementViewModel>();
            }
        }

        /// <summary>
        /// Navigation parameter read by Init. The private setter fixes the hint once constructed,
        /// and the parameterless constructor yields Default.
        /// </summary>
        public class Input
        {
            private RootChildrenPresentationHint childrenPresentationHint;

            public Input()
            {
                this.ChildrenPresentationHint = RootChildrenPresentationHint.Default;
            }

            public Input(RootChildrenPresentationHint childrenPresentationHint)
            {
                ChildrenPresentationHint = childrenPresentationHint;
            }

            public RootChildrenPresentationHint ChildrenPresentationHint
            {
                get
                {
                    return this.childrenPresentationHint;
                }
                private set
                {
                    this.childrenPresentationHint = value;
                }
            }
        }
    }
}
