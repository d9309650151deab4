/*
 * Drives the security check for a banking order. It takes a flat Input describing the order and
 * turns it into an OrderInformation. It sends that through the order process service with the
 * caller's credentials and TAN challenge callback. It then synchronizes local data and navigates
 * according to order type, order action and platform. InitImpl must run first, because it fills
 * _orderInformation and _account, which every later override reads. SaveChallenge and
 * RestoreChallenge write and reload that same state, plus the base class's _challenge and
 * _bankContact, through a JSON snapshot in DataAndTanChallenge.
 */
using System;
using System.Threading.Tasks;
using DDBAC.Net;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;
using QuasaDex.Security.Core.Fingerprint;

namespace NormeTo.Core
{
    /// <summary>
    /// Security check view model for orders.
    /// </summary>
    public class OrderSecurityCheckViewModel : SecurityCheckViewModel<OrderSecurityCheckViewModel.Input>
    {
        /// <summary>
        /// Input parameters.
        /// </summary>
        public class Input
        {
            /// <summary>
            /// Order type.
            /// </summary>
            public OrderType OrderType
            {
                // Selects which OrderInformation factory RetrieveOrderInformationForInput uses,
                // and later which synchronization and navigation branch runs after sending.
                get;
                set;
            }

            /// <summary>
            /// Order action.
            /// </summary>
            public OrderAction OrderAction
            {
                // Only Modify and Cancel make GetBackendIdOrderInformation look up a backend id.
                // Cancel alone enables UpdateForSuccessWithDelayedExecution, and Submit picks the
                // reset-and-dismiss path for date and standing orders.
                get;
                set;
            }

            /// <summary>
            /// Source model object id.
            /// </summary>
            public int SourceModelObjectId
            {
                // Its meaning depends on OrderType: a template id for Template, and a pending
                // order id for DateOrder and StandingOrder. It is read only when the action is
                // Modify or Cancel.
                get;
                set;
            }

            /// <summary>
            /// Reset new remittance view model data container key.
            /// </summary>
            public string ResetNewRemittanceViewModelDataContainerKey
            {
                // Key under which ResetNewRemittanceViewModelData stores true after success. It is
                // also carried through the saved challenge snapshot, so it survives a restore.
                get;
                set;
            }

            /// <summary>
            /// Remitter account id.
            /// </summary>
            public int RemitterAccountId
            {
                // Resolved in InitImpl to the sending account, whose BankContactId yields the bank
                // contact that InitImpl returns to the base class.
                get;
                set;
            }

            /// <summary>
            /// Remittee name.
            /// </summary>
            public string RemitteeName
            {
                get;
                set;
            }

            /// <summary>
            /// Remittee iban.
            /// </summary>
            public string RemitteeIban
            {
                get;
                set;
            }

            /// <summary>
            /// Amount.
            /// </summary>
            public string AmountString
            {
                // Holds the amount as text. The constructor writes it with string.Format and the
                // Amount getter parses it back. IsInputEmpty treats a null or empty value as no
                // input at all.
                get;
                set;
            }

            /// <summary>
            /// Amount.
            /// </summary>
            public decimal Amount
            {
                get
                {
                    // TryParse leaves result at 0 when the text is null or not a number, so a
                    // malformed amount becomes 0 instead of throwing. For example "12.50" yields
                    // 12.50 and "abc" yields 0. Formatting and parsing both use the current
                    // culture, so the round trip holds while the culture stays the same between
                    // them.
                    decimal result;
                    decimal.TryParse(AmountString, out result);

                    return result;
                }
            }

            /// <summary>
            /// Currency code.
            /// </summary>
            public string CurrencyCode
            {
                get;
                set;
            }

            /// <summary>
            /// Intended use.
            /// </summary>
            public string IntendedUse
            {
                get;
                set;
            }

            /// <summary>
            /// Execution date in iso-8601 format.
            /// </summary>
            public string ExecutionDateIso8601String
            {
                get;
                set;
            }

            /// <summary>
            /// Execution date.
            /// </summary>
            public DateTime ExecutionDate
            {
                get
                {
                    // Rebuilt on every read through the ToIso8601StringInUtc and
                    // ToDateTimeFromIso8601String pair. Order types without a date still store the
                    // string made from default(DateTime).
                    return ExecutionDateIso8601String.ToDateTimeFromIso8601String();
                }
            }

            /// <summary>
            /// Standing order time unit.
            /// </summary>
            public StandingOrderTimeUnit StandingOrderTimeUnit
            {
                get;
                set;
            }

            /// <summary>
            /// Standing order cycle length.
            /// </summary>
            public int StandingOrderCycleLength
            {
                get;
                set;
            }

            /// <summary>
            /// Standing order cycle.
            /// </summary>
            public StandingOrderCycle StandingOrderCycle
            {
                get
                {
                    // The constructor writes -1 when no cycle was given, so a length of zero or
                    // less means no cycle and the getter returns null. For example, a stored
                    // length of 3 yields a new cycle with the stored time unit and length 3, while
                    // -1 yields null.
                    if (StandingOrderCycleLength <= 0)
                        return null;

                    return new StandingOrderCycle(this.StandingOrderTimeUnit, StandingOrderCycleLength);
                }
            }

            /// <summary>
            /// Last execution date in iso-8601 format.
            /// </summary>
            public string LastExecutionIso8601String
            {
                get;
                set;
            }

            /// <summary>
            /// Last execution date.
            /// </summary>
            public DateTime LastExecutionDate
            {
                get
                {
                    // Same string round trip as ExecutionDate. Only CreateStandingOrderInput
                    // passes a real last execution date; the other factories leave it at
                    // default(DateTime).
                    return LastExecutionIso8601String.ToDateTimeFromIso8601String();
                }
            }

            /// <summary>
            /// Should be saved as template.
            /// </summary>
            public bool ShouldBeSavedAsTemplate
            {
                get;
                set;
            }

            /// <summary>
            /// Template name.
            /// </summary>
            public string TemplateName
            {
                get;
                set;
            }

            /// <summary>
            /// Create standard order input.
            /// </summary>
            public static Input CreateStandardOrderInput(string resetNewRemittanceViewModelDataContainerKey,
                                                         int sourceModelObjectId,
                                                         int remitterAccountId,
                                                         string remitteeName,
                                                         string remitteeIban,
                                                         decimal amount,
                                                         string currencyCode,
                                                         string intendedUse,
                                                         bool shouldBeSavedAsTemplate = false,
                                                         string templateName = null)
            {
                // Standard orders are always Submit, and the date, cycle and last execution date
                // stay at their defaults. Here templateName defaults to null and is passed
                // explicitly, so it replaces the constructor's empty-string default.
                return new Input(OrderType.Order, OrderAction.Submit, resetNewRemittanceViewModelDataContainerKey, sourceModelObjectId, remitterAccountId, remitteeName, remitteeIban, amount, currencyCode, intendedUse, shouldBeSavedAsTemplate: shouldBeSavedAsTemplate, templateName: templateName);
            }

            /// <summary>
            /// Create template order input.
            /// </summary>
            public static Input CreateTemplateOrderInput(OrderAction orderAction,
                                                         string resetNewRemittanceViewModelDataContainerKey,
                                                         int sourceModelObjectId,
                                                         int remitterAccountId,
                                                         string remitteeName,
                                                         string remitteeIban,
                                                         decimal amount,
                                                         string currencyCode,
                                                         string intendedUse,
                                                         string templateName)
            {
                // ShouldBeSavedAsTemplate is not passed, so it stays false. The action comes from
                // the caller, so this factory can carry Submit, Modify or Cancel for a template.
                return new Input(OrderType.Template, orderAction, resetNewRemittanceViewModelDataContainerKey, sourceModelObjectId, remitterAccountId, remitteeName, remitteeIban, amount, currencyCode, intendedUse, templateName: templateName);
            }

            /// <summary>
            /// Create date order input.
            /// </summary>
            public static Input CreateDateOrderInput(OrderAction orderAction,
                                                     string resetNewRemittanceViewModelDataContainerKey,
                                                     int sourceModelObjectId,
                                                     int remitterAccountId,
                                                     string remitteeName,
                                                     string remitteeIban,
                                                     decimal amount,
                                                     string currencyCode,
                                                     string intendedUse,
                                                     DateTime executionDate,
                                                     bool shouldBeSavedAsTemplate = false,
                                                     string templateName = null)
            {
                // Adds only the execution date. The cycle stays null, which the constructor stores
                // as length -1, so StandingOrderCycle reads back as null.
                return new Input(OrderType.DateOrder, orderAction, resetNewRemittanceViewModelDataContainerKey, sourceModelObjectId, remitterAccountId, remitteeName, remitteeIban, amount, currencyCode, intendedUse, executionDate: executionDate, shouldBeSavedAsTemplate: shouldBeSavedAsTemplate, templateName: templateName);
            }

            /// <summary>
            /// Create standing order input.
            /// </summary>
            public static Input CreateStandingOrderInput(OrderAction orderAction,
                                                         string resetNewRemittanceViewModelDataContainerKey,
                                                         int sourceModelObjectId,
                                                         int remitterAccountId,
                                                         string remitteeName,
                                                         string remitteeIban,
                                                         decimal amount,
                                                         string currencyCode,
                                                         string intendedUse,
                                                         DateTime executionDate,
                                                         StandingOrderCycle cycle,
                                                         DateTime lastExecutionDate,
                                                         bool shouldBeSavedAsTemplate = false,
                                                         string templateName = null)
            {
                // The only factory that passes a cycle and a last execution date. The constructor
                // splits the cycle into StandingOrderTimeUnit and StandingOrderCycleLength.
                return new Input(OrderType.StandingOrder, orderAction, resetNewRemittanceViewModelDataContainerKey, sourceModelObjectId, remitterAccountId, remitteeName, remitteeIban, amount, currencyCode, intendedUse, executionDate: executionDate, standingOrderCycle: cycle, lastExecutionDate: lastExecutionDate, shouldBeSavedAsTemplate: shouldBeSavedAsTemplate, templateName: templateName);
            }

            /// <summary>
            /// Empty initializer.
            /// </summary>
            public Input()
            {
            }

            /// <summary>
            /// Default inizializer.
            /// </summary>
            public Input(OrderType orderType,
                         OrderAction orderAction,
                         string resetNewRemittanceViewModelDataContainerKey,
                         int sourceModelObjectId,
                         int remitterAccountId,
                         string remitteeName,
                         string remitteeIban,
                         decimal amount,
                         string currencyCode,
                         string intendedUse,
                         DateTime executionDate = default(DateTime),
                         StandingOrderCycle standingOrderCycle = null,
                         DateTime lastExecutionDate = default(DateTime),
                         bool shouldBeSavedAsTemplate = false,
                         string templateName = "")
            {
                // Plain values are copied as given. The amount, dates and cycle below are
                // converted into their stored string or primitive forms, which the typed getters
                // later turn back into values.
                this.OrderType = orderType;
                this.OrderAction = orderAction;
                this.ResetNewRemittanceViewModelDataContainerKey = resetNewRemittanceViewModelDataContainerKey;
                this.SourceModelObjectId = sourceModelObjectId;
                this.RemitterAccountId = remitterAccountId;
                this.RemitteeName = remitteeName;
                this.RemitteeIban = remitteeIban;
                this.CurrencyCode = currencyCode;
                this.IntendedUse = intendedUse;
                this.ShouldBeSavedAsTemplate = shouldBeSavedAsTemplate;
                this.TemplateName = templateName;

                // Formats with the current culture; the Amount getter parses with the same
                // culture.
                this.AmountString = string.Format("{0}", amount);
                this.ExecutionDateIso8601String = executionDate.ToIso8601StringInUtc();
                this.StandingOrderTimeUnit = standingOrderCycle != null ? standingOrderCycle.TimeUnit : default(StandingOrderTimeUnit);
                // A missing cycle is stored as the default time unit and length -1, which the
                // StandingOrderCycle getter maps back to null. A cycle given with length zero or
                // less would also read back as null.
                this.StandingOrderCycleLength = standingOrderCycle != null ? standingOrderCycle.CycleLength : -1;
                this.LastExecutionIso8601String = lastExecutionDate.ToIso8601StringInUtc();
            }
        };

        /// <summary>
        /// Data container service.
        /// </summary>
        readonly IDataContainerService _dataContainerService;

        /// <summary>
        /// Account data service.
        /// </summary>
        readonly IAccountDataService _accountDataService;

        /// <summary>
        /// Bank contact data service.
        /// </summary>
        readonly IBankContactDataService _bankContactDataService;

        /// <summary>
        /// Pending orders data service.
        /// </summary>
        readonly IPendingOrdersDataService _pendingOrdersDataService;

        /// <summary>
        /// Remittance templates data service.
        /// </summary>
        readonly IRemittanceTemplatesDataService _remittanceTemplatesDataService;

        /// <summary>
        /// Order process service.
        /// </summary>
        readonly IOrderProcessService _orderProcessService;

        /// <summary>
        /// Synchronization process service.
        /// </summary>
        readonly ISynchronizationProcessService _synchronizationProcessService;

        /// <summary>
        /// Json converter.
        /// </summary>
        readonly IMvxJsonConverter _converter;

        /// <summary>
        /// Account.
        /// </summary>
        Account _account;

        /// <summary>
        /// Order data.
        /// </summary>
        OrderInformation _orderInformation;

        /// <summary>
        /// Reset new remittance view model source modal object key.
        /// </summary>
        string _resetNewRemittanceViewModelSourceModelObjectKey;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public OrderSecurityCheckViewModel(IDataContainerService dataContainerService,
                                           IAccountDataService accountDataService,
                                           IBankContactDataService bankContactDataService,
                                           IDDBACContactProcessService ddbacContactProcessService,
                                           IPendingOrdersDataService pendingOrdersDataService,
                                           IRemittanceTemplatesDataService remittanceTemplatesDataService,
                                           ICredentialsService credentialsService,
                                           IOrderProcessService orderProcessService,
                                           IUserPreferencesService userPreferencesService,
                                           INMFingerprintService fingerprintService,
                                           IMasterKeyService masterKeyService,
                                           INMDeviceInfoService deviceInfoService,
                                           ISynchronizationProcessService synchronizationProcessService,
                                           IAsyncAlertService asyncAlertService,
                                           IMvxMessenger messenger,
                                           IMvxJsonConverter converter,
                                           IChallengeProcessService challengeProcessService,
                                           IAutomatedTasksService automatedTasksService)
            : base(ddbacContactProcessService, credentialsService, userPreferencesService, fingerprintService, masterKeyService, asyncAlertService, deviceInfoService, messenger, challengeProcessService, automatedTasksService)
        {
            // Only the services this class uses itself are kept; the remaining injected services
            // go straight to the base constructor.
            _dataContainerService = dataContainerService;
            _accountDataService = accountDataService;
            _bankContactDataService = bankContactDataService;
            _pendingOrdersDataService = pendingOrdersDataService;
            _remittanceTemplatesDataService = remittanceTemplatesDataService;
            _orderProcessService = orderProcessService;
            _synchronizationProcessService = synchronizationProcessService;
            _converter = converter;
            // Sets the base class's fingerprint prompt text for orders from a resource string.
            _descriptionFingerPrint = NMResources.GetString("order_security_check_view_input_hint_fingerprint");
        }

        /// <summary>
        /// Initializing function.
        /// </summary>
        protected async override Task<BankContact> InitImpl(Input input)
        {
            // Order matters here. The key and the OrderInformation come from the input first, then
            // the account is loaded by id. The account's BankContactId is then needed to load the
            // bank contact returned to the base class. RetrieveOrderInformationForInput may query
            // template or pending-order storage when the action is Modify or Cancel.
            _resetNewRemittanceViewModelSourceModelObjectKey = input.ResetNewRemittanceViewModelDataContainerKey;
            _orderInformation = await RetrieveOrderInformationForInput(input);
            _account = await _accountDataService.GetAccountById(input.RemitterAccountId);

            var fromBankContact = await _bankContactDataService.GetBankContact(_account.BankContactId);

            return fromBankContact;
        }

        /// <summary>
        /// Sending the order.
        /// </summary>
        protected async override Task<TanChallenge> SendOrderImpl(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
        {
            // Sends using the account and OrderInformation set by InitImpl or RestoreChallenge.
            // The challenge callback is passed through unchanged, and the returned TAN challenge
            // goes back to the caller.
            var tanChallenge = await _orderProcessService.SendOrder(credentials, _account.Id.Value, _orderInformation, challengeResponseCallback, true);

            return tanChallenge;
        }

        /// <summary>
        /// Sync after sending order.
        /// </summary>
        protected async override Task SynchronizeAfterSendingOrder()
        {
            try
            {
                // Credentials can be absent here, for example after RestoreChallenge, which sets
                // _bankContact but never _credentials. In that case they are fetched for the bank
                // contact before any sync.
                if (_credentials == null && _bankContact != null)
                    _credentials = await _credentialsService.GetCredentialsForBankContact(_bankContact, false);

                // Each order type refreshes only the data it affects. Immediate payments refresh
                // balances and statements, date and standing orders refresh the account's orders,
                // transfers refresh both accounts, and templates refresh the template list. Order
                // types not listed sync nothing.
                switch (_orderInformation.OrderType)
                {
                    case OrderType.Order:
                    case OrderType.InstantPayment:
                        await _synchronizationProcessService.SynchronizeAccountBalanceAndStatementsForAccount(_account, _credentials, TanChallengeCallback);
                        break;

                    case OrderType.DateOrder:
                    case OrderType.StandingOrder:
                        await _synchronizationProcessService.SynchronizeOrdersForAccount(_account, _credentials, TanChallengeCallback);
                        break;

                    case OrderType.Transfer:
                        // A transfer syncs a second local account only when the remittee IBAN
                        // matches one. When the lookup yields null, no sync runs for the transfer.
                        var remitteeAccount = await _accountDataService.GetAccountByIban(_orderInformation.RemitteeIban);
                        if (remitteeAccount != null)
                            await _synchronizationProcessService.SynchronizeAccountBalancesAndStatementsForTransfer(_account, remitteeAccount, _credentials, TanChallengeCallback);
                        break;

                    case OrderType.Template:
                        await _synchronizationProcessService.SynchronizeTemplates(_credentials, TanChallengeCallback);
                        break;
                }
            }
            catch(Exception ex)
            {
                // Any failure during the follow-up sync is logged as a warning and swallowed, so
                // it never turns into an exception from this method.
                Mvx.TaggedWarning("VIEWMODEL", "An error occured while trying to execute a BatchJob after sending an order and has been suppressed: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Update View after the order has successfully sent.
        /// </summary>
        protected async override Task UpdateForSuccessImpl()
        {
            // Immediate payments and transfers always reset the new-remittance data and dismiss.
            // Date and standing orders do the same only for Submit; other actions update the
            // source object and return to pending remittances. Templates go to the template list
            // or the root, and any other type just closes this view model.
            switch (_orderInformation.OrderType)
            {
                case OrderType.Order:
                case OrderType.Transfer:
                case OrderType.InstantPayment:
                    ResetNewRemittanceViewModelData();
                    DismissToRootViewModel();
                    break;

                case OrderType.DateOrder:
                case OrderType.StandingOrder:
                    if (_orderInformation.OrderAction == OrderAction.Submit)
                    {
                        ResetNewRemittanceViewModelData();
                        DismissToRootViewModel();
                    }
                    else
                    {
                        // Awaited before navigating, so any updated object is already in the data
                        // container when the next screen is shown.
                        await UpdateSourceModelObjectForOrderInformation();
                        DismissToPendingRemittencesViewModel();
                    }
                    break;

                case OrderType.Template:
                    DismissToTemplatesOrRoot();
                    break;

                default:
                    Close(this);
                    break;
            }
        }

        /// <summary>
        /// Navigates after a cancelled order once the delayed execution is due.
        /// </summary>
        protected override void UpdateForSuccessWithDelayedExecution()
        {
            // Only cancellations navigate here; for any other action the method returns without
            // doing anything.
            if (_orderInformation.OrderAction != OrderAction.Cancel)
                return;

            if (_orderInformation.OrderType == OrderType.Template)
            {
                // On Android a cancelled template leads to the root view model; elsewhere it leads
                // to the template list.
                if (_deviceInfoService.Platform == NMPlatform.Android)
                {
                    ShowViewModel<RootViewModel>();
                }
                else
                {
                    ShowViewModel<TemplatesListViewModel>();
                }
            }
            else if (_orderInformation.OrderType == OrderType.DateOrder || _orderInformation.OrderType == OrderType.StandingOrder)
                ShowViewModel<PendingRemittancesViewModel>();
        }

        //This override continues the submit of the order.
        protected async override Task ContinueOrder(TanChallenge tanChallenge)
        {
            // Resumes the order with the challenge held in the base class's _challenge field,
            // which RestoreChallenge also sets.
            await _orderProcessService.ContinueOrder(_challenge);
        }

        /// <summary>
        /// Is input empty.
        /// </summary>
        protected override bool IsInputEmpty(Input input)
        {
            // Only the amount text is checked, and a null input also counts as empty.
            return input == null || string.IsNullOrEmpty(input.AmountString);
        }

        /// <summary>
        /// Save challenge.
        /// </summary>
        protected override void SaveChallenge(bool sca)
        {
            // The snapshot carries everything RestoreChallenge needs without the original Input:
            // the challenge, reset key, OrderInformation, SCA flag and account id.
            // RemitterAccountId is null when no account was loaded, and RestoreChallenge then
            // skips reloading. State used after sending must be added both here and to
            // DataAndTanChallenge to survive a restore.
            var content = _converter.SerializeObject(new DataAndTanChallenge()
            {
                TanChallenge = _challenge,
                ResetNewRemittanceViewModelDataContainerKey = _resetNewRemittanceViewModelSourceModelObjectKey,
                OrderInformation = _orderInformation,
                ForSCA = sca,
                RemitterAccountId = _account?.Id,
            });

            // Saved through the user preferences service, tagged as an Order challenge.
            _userPreferencesService.SaveTanChallengeData(content, TypeOfTanChallenge.Order);
        }

        /// <summary>
        /// Restore challenge.
        /// </summary>
        protected async override Task<bool> RestoreChallenge(string data)
        {
            // Reverses SaveChallenge. The challenge passes through the base class's
            // PostDeserialize before being stored, and the reset key and OrderInformation are
            // taken as saved.
            var dataAndTanChallenge = _converter.DeserializeObject<DataAndTanChallenge>(data);
            _challenge = PostDeserialize(dataAndTanChallenge.TanChallenge);
            _resetNewRemittanceViewModelSourceModelObjectKey = dataAndTanChallenge.ResetNewRemittanceViewModelDataContainerKey;
            _orderInformation = dataAndTanChallenge.OrderInformation;

            // Account and bank contact are reloaded only when an account id was saved. The bank
            // contact needs the account's BankContactId, so these two awaits must keep this order.
            if (dataAndTanChallenge.RemitterAccountId.HasValue)
            {
                _account = await _accountDataService.GetAccountById(dataAndTanChallenge.RemitterAccountId.Value);
                _bankContact = await _bankContactDataService.GetBankContact(_account.BankContactId);
            }

            // Returns the saved SCA flag to the caller.
            return dataAndTanChallenge.ForSCA;
        }

        /// <summary>
        /// Data and tan Challenge structure for data saving small structure.
        /// </summary>
        public class DataAndTanChallenge
        {
            /// <summary>
            /// Plain public get/set properties, so the JSON converter can write and read every
            /// field of the snapshot.
            /// </summary>
            public TanChallenge TanChallenge
            {
                get;
                set;
            }

            public string ResetNewRemittanceViewModelDataContainerKey
            {
                get;
                set;
            }

            public OrderInformation OrderInformation
            {
                get;
                set;
            }

            public bool ForSCA
            {
                get;
                set;
            }

            /// <summary>
            /// Nullable because SaveChallenge writes _account?.Id, which is null when no account
            /// was loaded.
            /// </summary>
            public int? RemitterAccountId
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Cancels the ShowViewModel because of the order has been pushed, cleans the window controller, and shows pendingRemittences.
        /// </summary>
        void DismissToPendingRemittencesViewModel()
        {
            // Android shows pending remittances with cleared presentation parameters. Other
            // platforms fall through to DismissToRootViewModel.
            if(_deviceInfoService.Platform == NMPlatform.Android)
            {
                ShowViewModel<PendingRemittancesViewModel>(presentationBundle: PresentationParameters.ClearPresentationParams());
                return;
            }
            DismissToRootViewModel();
        }
        
        /// <summary>
        /// Cancels the ShowViewModel because of the order has been pushed, cleans the window controller, and shows the new remittance.
        /// </summary>
        void DismissToRootViewModel()
        {
            // Android replaces the navigation with the new-remittance root using cleared
            // presentation parameters. It returns early, so it skips the close, the hint and the
            // message below.
            if(_deviceInfoService.Platform == NMPlatform.Android)
            {
                ShowViewModel<NewRemittanceRootViewModel>(presentationBundle: PresentationParameters.ClearPresentationParams());
                return;
            }

            // On other platforms the view model closes itself and asks the presenter to dismiss to
            // the root through a presentation hint. It then publishes ClearOrderViewDataMessage to
            // messenger subscribers.
            Close(this);

            ChangePresentation(new DismissToRootViewPresentationHint());
            _messenger.Publish(new ClearOrderViewDataMessage(this));
        }

        /// <summary>
        /// Dismisses the current view model with navigation to Templates or Root.
        /// </summary>
        void DismissToTemplatesOrRoot()
        {
            // Android opens the root view model with the template list as its child presentation
            // hint.
            if(_deviceInfoService.Platform == NMPlatform.Android)
            {
                ShowViewModel<RootViewModel>(new RootViewModel.Input(RootChildrenPresentationHint.TemplatesListViewModel));
                return;
            }

            // Non-Android phones show the template list directly. Other form factors close this
            // view model and dismiss to the root.
            if (_deviceInfoService.FormFactor == NMFormFactor.Phone)
            {
                ShowViewModel<TemplatesListViewModel>();
                return;
            }

            Close(this);
            ChangePresentation(new DismissToRootViewPresentationHint());
        }

        /// <summary>
        /// Marks the new remittance view model data for reset.
        /// </summary>
        void ResetNewRemittanceViewModelData()
        {
            // Stores true under the key that came with the input or the restored snapshot; any
            // reader of that key then finds the flag set.
            _dataContainerService.SaveData(_resetNewRemittanceViewModelSourceModelObjectKey, true);
        }

        /// <summary>
        /// Updates the source model object for the order information.
        /// </summary>
        async Task UpdateSourceModelObjectForOrderInformation()
        {
            // Any exception from the conversion or the lookup is caught and dropped, so navigation
            // after success continues regardless.
            try
            {
                // Only template orders update a source object here; for other types the method
                // saves nothing.
                if (_orderInformation.OrderType == OrderType.Template)
                {
                    var template = _orderInformation.ToRemittanceTemplate();
                    if (template != null)
                    {
                        // The template built from OrderInformation is matched to its stored
                        // database instance. When a match exists, it is saved under a fixed data
                        // container key.
                        var updatedSourceModelObject = await _remittanceTemplatesDataService.GetDatabaseInstanceForTemplate(template);
                        if (updatedSourceModelObject != null)
                            _dataContainerService.SaveData("SecurityCheckViewModel/UpdatedSourceModelObjectKey", updatedSourceModelObject);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Retrieves the OrderInformation for Input.
        /// </summary>
        async Task<OrderInformation> RetrieveOrderInformationForInput(Input input)
        {
            // Order, InstantPayment and Transfer are built directly without a backend id. All
            // other types first resolve the backend id of the object being changed.
            var remitteeName = input.RemitteeName;
            var remitteeIban = input.RemitteeIban;

            switch (input.OrderType)
            {
                case OrderType.Order:
                    return OrderInformation.CreateStandardOrderInformation(remitteeName: remitteeName, remitteeIban: remitteeIban, amount: input.Amount, currency: new Currency(input.CurrencyCode), intendedUse: input.IntendedUse, shouldBeSavedAsTemplate: input.ShouldBeSavedAsTemplate, templateName: input.TemplateName);

                case OrderType.InstantPayment:
                    return OrderInformation.CreateInstantPaymentOrderInformation(remitteeName: remitteeName, remitteeIban: remitteeIban, amount: input.Amount, currency: new Currency(input.CurrencyCode), intendedUse: input.IntendedUse, shouldBeSavedAsTemplate: input.ShouldBeSavedAsTemplate, templateName: input.TemplateName);

                case OrderType.Transfer:
                    return OrderInformation.CreateTransferOrderInformation(remitteeName: remitteeName, remitteeIban: remitteeIban, amount: input.Amount, currency: new Currency(input.CurrencyCode), intendedUse: input.IntendedUse, shouldBeSavedAsTemplate: input.ShouldBeSavedAsTemplate, templateName: input.TemplateName);

                default:
                    // The id is null unless the action is Modify or Cancel, so a newly submitted
                    // date or standing order carries a null backend id.
                    string backendId = await GetBackendIdOrderInformation(input);
                    switch (input.OrderType)
                    {
                        case OrderType.Template:
                            return OrderInformation.CreateTemplateOrderInformation(orderAction: input.OrderAction, remitteeName: remitteeName, remitteeIban: remitteeIban, amount: input.Amount, currency: new Currency(input.CurrencyCode), intendedUse: input.IntendedUse, templateName: input.TemplateName, orderBackendId: backendId);

                        case OrderType.StandingOrder:
                            return OrderInformation.CreateStandingOrderInformation(orderAction: input.OrderAction, remitteeName: remitteeName, remitteeIban: remitteeIban, amount: input.Amount, currency: new Currency(input.CurrencyCode), intendedUse: input.IntendedUse, executionDate: input.ExecutionDate, cycle: input.StandingOrderCycle, lastExecutionDate: input.LastExecutionDate, shouldBeSavedAsTemplate: input.ShouldBeSavedAsTemplate, templateName: input.TemplateName, orderBackendId: backendId);

                        case OrderType.DateOrder:
                            return OrderInformation.CreateDateOrderInformation(orderAction: input.OrderAction, remitteeName: remitteeName, remitteeIban: remitteeIban, amount: input.Amount, currency: new Currency(input.CurrencyCode), intendedUse: input.IntendedUse, executionDate: input.ExecutionDate, shouldBeSavedAsTemplate: input.ShouldBeSavedAsTemplate, templateName: input.TemplateName, orderBackendId: backendId);
                    }
                    break;
            }
            // Reached for types handled by neither switch, so InitImpl then stores a null
            // OrderInformation.
            return null;
        }

        /// <summary>
        /// Retrieves the backendID from order information from input.
        /// </summary>
        async Task<string> GetBackendIdOrderInformation(Input input)
        {
            // Submit and any action other than Modify or Cancel return null without querying
            // storage.
            if (input.OrderAction != OrderAction.Modify && input.OrderAction != OrderAction.Cancel)
                return null;

            // SourceModelObjectId is read as a template id or a pending order id depending on the
            // type; every other type yields null.
            switch (input.OrderType)
            {
                case OrderType.Template:
                    var template = (await _remittanceTemplatesDataService.GetTemplateById(input.SourceModelObjectId));
                    return template.BackendId;

                case OrderType.DateOrder:
                case OrderType.StandingOrder:
                    var pendingOrder = (await _pendingOrdersDataService.GetPendingOrder(input.SourceModelObjectId));
                    return pendingOrder.BackendId;

                default:
                    return null;
            }
        }
    };
}
