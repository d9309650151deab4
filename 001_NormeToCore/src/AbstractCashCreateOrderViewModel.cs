/*
 * A base view model for a cash order screen where the user picks one of six preset amounts or
 * types a custom amount, chooses a payout account and submits. Both amount inputs go through
 * UpdateAmount, which keeps either the preset index or the custom text set (never both),
 * recomputes _amount and calls UpdateInputValid; that method enables SubmitOrderCommand and fires
 * OnInputValidChanged. Init loads a default account. OnViewModelWillAppear checks a navigation
 * hint, picks a default amount, subscribes to account-selection messages and reads back an account
 * left in the data container by the chooser. OnViewModelWillDisappear unsubscribes, and derived
 * classes supply the labels, limits and SubmitOrder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Core.ViewModels;
using System.Globalization;
using QuasaDex.Misc.Core.Device;
using System.Linq.Expressions;

namespace NormeTo.Core
{
    public abstract class AbstractCashCreateOrderViewModel : BaseTanChallengeViewModel, INMCloseableViewModel
    {
        //============================================================================
        // Constants
        //============================================================================
        #region Constants

        protected const int InitiallySelectedAmountIndex = 0;

        #endregion //Constants

        //============================================================================
        // Protected read only attributes
        //============================================================================
        #region Protected read only attributes

        protected readonly IAccountDataService _accountDataService;
        protected readonly IExceptionReportingService _exceptionReportingService;
        protected readonly INMDeviceInfoService _deviceInfoService;
        protected readonly IMvxMessenger _messenger;
        protected readonly IDataContainerService _dataContainerService;

        /// <summary>
        /// SelectedPresetAmount holds an index into this array, so index 2 means an amount of 150.
        /// The smallest preset equals the lower limit of 50 in UpdateInputValid, so a preset can
        /// only fail validation if it exceeds MaxOrderAmount.
        /// </summary>
        protected readonly decimal[] _presetAmounts = { 50, 100, 150, 200, 250, 300 };

        #endregion //Protected read only attributes

        //============================================================================
        // Protected attributes
        //============================================================================
        #region Protected attributes

        protected string _accountContainerKey;
        /// <summary>
        /// Non-null exactly while a subscription is active: set on appear, cleared on disappear, so
        /// appearing twice does not subscribe twice.
        /// </summary>
        protected MvxSubscriptionToken _accountSelectedMessageToken;
        /// <summary>
        /// Holds 0 when the custom text cannot be parsed or has more than two decimals, which then
        /// fails the minimum check in UpdateInputValid.
        /// </summary>
        protected decimal _amount;
        /// <summary>
        /// Null while a custom amount is in use; UpdateAmount clears it whenever the custom text is
        /// set.
        /// </summary>
        protected int? _selectedPresetAmount;
        /// <summary>
        /// Null while a preset is selected; UpdateAmount clears it whenever a preset is chosen.
        /// </summary>
        protected string _customAmountString;
        protected Currency _currency;
        protected Account _account;
        private Action<bool> _onInputValidChanged;
        private bool _isProcessing;
        /// <summary>
        /// Read by the can-execute delegate of SubmitOrderCommand and written only by
        /// UpdateInputValid.
        /// </summary>
        protected bool _inputValid;

        #endregion //Protected attributes

        //============================================================================
        // Constructors
        //============================================================================
        #region Constructors

        public AbstractCashCreateOrderViewModel(IAccountDataService accountDataService,
                                                IExceptionReportingService exceptionReportingService,
                                                INMDeviceInfoService deviceInfoService,
                                                IMvxMessenger messenger,
                                                IDataContainerService dataContainerService,
                                                IChallengeProcessService challengeProcessService) : base(challengeProcessService)
        {
            _accountDataService = accountDataService;
            _exceptionReportingService = exceptionReportingService;
            _deviceInfoService = deviceInfoService;
            _messenger = messenger;
            _dataContainerService = dataContainerService;

            // Used for preset amount strings and the custom field symbol; the account balance is
            // formatted with the account's own currency instead.
            _currency = new Currency("EUR");
        }

        #endregion //Constructors

		//============================================================================
        // Public abstract properties
        //============================================================================
        #region Public abstract properties

        public abstract string Title { get; }

        public abstract string AmountLabel { get; }

        public abstract string AccountLabel { get; }

        public abstract string Hint { get; }

        /// <summary>
        /// Compared against the value stored under "CashNavigationDataContainerKey" to decide
        /// whether this screen should stay open.
        /// </summary>
        protected abstract string NavigationHint { get; }

        /// <summary>
        /// Upper bound, inclusive, for a valid order amount in UpdateInputValid.
        /// </summary>
        public abstract decimal MaxOrderAmount { get; }

		#endregion //Public abstract properties

		//============================================================================
        // Initialization and Cleanup
        //============================================================================
        #region Initialization and Cleanup

        public async Task Init()
        {
            // Exceptions from loading accounts are reported inside InitializeAccount and not
            // rethrown, so Init completes even if no account is loaded.
            await InitializeAccount();
        }

        //----------------------------------------------------------------------------
        public async override void OnViewModelWillAppear()
        {
            base.OnViewModelWillAppear();

            // Passing false reads the value without removing it, so a non-matching hint leaves the
            // value in the container when this screen closes.
            if (_dataContainerService.TryGetData("CashNavigationDataContainerKey", false, out string navigationType))
            {
                if (!NavigationHint.Equals(navigationType))
                {
                    // The await makes this async void method yield before Close is called.
                    await Task.Delay(10);
                    Close(this);
                    return;
                }

                // Only a matching hint is consumed here; the returned value is discarded because
                // the comparison above already used it.
                _dataContainerService.TryGetData("CashNavigationDataContainerKey", removeData: true, out string cashNavigationType);
            }

            // The first preset is chosen only when neither input has a value, so coming back to
            // the screen keeps the user's earlier choice.
            if (SelectedPresetAmount == null && string.IsNullOrEmpty(_customAmountString))
            {
                SelectedPresetAmount = InitiallySelectedAmountIndex;
            }

            if (_accountSelectedMessageToken == null)
            {
                _accountSelectedMessageToken = _messenger.Subscribe<RemitterAccountSelectedMessage>(OnAccountSelectedMessage);
            }

            // The key is set by ShowChooseAccountViewModelCommand when the chooser opens. The item
            // is removed as it is read, and the key is cleared so later appearances do not look
            // again. If nothing was stored, Account stays unchanged.
            if (_accountContainerKey != null)
            {
                _dataContainerService.TryGetData(_accountContainerKey, removeData: true, out ChooseRemitterAccountContactViewItem selectedAccount);
                if (selectedAccount != null)
                {
                    Account = selectedAccount.Account;
                }

                _accountContainerKey = null;
            }
        }

        //----------------------------------------------------------------------------
        public override void OnViewModelWillDisappear()
        {
            base.OnViewModelWillDisappear();
            
            // Unsubscribing here means account-selection messages are handled only while the
            // screen is visible.
            if (_accountSelectedMessageToken != null)
            {
                _messenger.Unsubscribe<RemitterAccountSelectedMessage>(_accountSelectedMessageToken);
                _accountSelectedMessageToken = null;
            }
        }

        #endregion //Initialization and Cleanup

        //============================================================================
        // Properties and fields
        //============================================================================
        #region Properties and fields

        public int? SelectedPresetAmount
        {
            get
            {
                return _selectedPresetAmount;
            }
            set
            {
                // Any value goes through UpdateAmount, so null or an out-of-range index selects
                // index 0 instead of clearing the selection.
                UpdateAmount(true, null, value);
            }
        }

        //----------------------------------------------------------------------------
        public string CustomAmountString
        {
            get
            {
                return _customAmountString;
            }
            set
            {
                // Setting custom text always clears the preset selection, even if the text does
                // not parse.
                UpdateAmount(false, value, null);
            }
        }

        //----------------------------------------------------------------------------
        public string CustomAmountSuggestion
        {
            get
            {
                return string.Empty;
            }
        }

        //----------------------------------------------------------------------------
        public List<string> PresetAmountDisplayString
        {
            get
            {
                // The list is rebuilt on every read from the fixed preset array.
                return _presetAmounts.Select(amount => FormatToAmountDisplayString(amount)).ToList();
            }
        }

        //----------------------------------------------------------------------------
        public bool HideCustomAmountCurrencySymbol
        {
            get
            {
                // The currency symbol next to the custom field is shown only once text has been
                // entered.
                return string.IsNullOrEmpty(_customAmountString);
            }
        }

        //----------------------------------------------------------------------------
        public string CustomAmountCurrency
        {
            get
            {
                return _currency.DisplayString;
            }
        }

        //----------------------------------------------------------------------------
        protected Account Account
        {
            get
            {
                return _account;
            }
            // Bindings read the four derived account properties, so each must be re-raised
            // whenever the account changes.
            set
            {
                _account = value;
                RaisePropertyChanged(() => AccountDisplayName);
                RaisePropertyChanged(() => AccountIban);
                RaisePropertyChanged(() => AccountBalanceDisplayString);
                RaisePropertyChanged(() => IsAccountBalancePositive);
            }
        }

        //----------------------------------------------------------------------------
        public string AccountDisplayName
        {
            get
            {
                if (Account != null)
                {
                    // An empty DisplayName falls back to Name.
                    return string.IsNullOrEmpty(Account.DisplayName) ? Account.Name : Account.DisplayName;
                }
                return "";
            }
        }

        //----------------------------------------------------------------------------
        public string AccountIban
        {
            get
            {
                if (Account != null)
                {
                    return Account.Iban.ToReadableIban();
                }
                return "";
            }
        }

        //----------------------------------------------------------------------------
        public string AccountBalanceDisplayString
        {
            get
            {
                if (Account != null)
                {
                    // The balance uses the account's currency, while the order amounts use
                    // _currency.
                    return Account.Saldo.ToAmountStringWithCurrencySymbol(Account.Currency.DisplayString);
                }
                return "";
            }
        }

        //----------------------------------------------------------------------------
        public bool IsAccountBalancePositive
        {
            get
            {
                if (Account != null)
                {
                    // A balance of exactly zero counts as not positive.
                    return Account.Saldo > 0;
                }
                return false;
            }
        }

        //----------------------------------------------------------------------------
        public Action<bool> OnInputValidChanged
        {
            get
            {
                return _onInputValidChanged;
            }
            set
            {
                _onInputValidChanged = value;
            }
        }

        //----------------------------------------------------------------------------
        public bool IsProcessing
        {
            get
            {
                return _isProcessing;
            }
            set
            {
                _isProcessing = value;
                RaisePropertyChanged("IsProcessing");
            }
        }

        #endregion //Properties and fields

        //============================================================================
        // Commands
        //============================================================================
        #region Commands

        public IMvxCommand CloseCommand
        {
            get
            {
                // A new command instance is created on each read.
                return new MvxCommand(() =>
                {
                    Close(this);
                });
            }
        }

        //----------------------------------------------------------------------------
        public IMvxCommand SetAmountCommand
        {
            get
            {
                // The command parameter is the preset index and goes through the
                // SelectedPresetAmount setter and its clamping.
                return new MvxCommand<int>((index) =>
                {
                    SelectedPresetAmount = index;
                });
            }
        }

        // ---------------------------------------------------------------------------
        public IMvxCommand ShowChooseAccountViewModelCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // With no account loaded, the command does nothing.
                    if (Account != null)
                    {
                        // A fresh key is created for each chooser launch and passed in
                        // DataContainerKey. OnViewModelWillAppear later reads and removes the item
                        // stored under this key.
                        _accountContainerKey = Guid.NewGuid().ToString();
                        var input = new ChooseRemitterAccountViewModel.Input()
                        {
                            Title = AccountLabel,
                            AccountId = this.Account.Id.Value,
                            AccountFilterType = 1,
                            DataContainerKey = _accountContainerKey
                        };

                        // iOS opens the root chooser view model, Android the plain one, and any
                        // other platform opens nothing.
                        if (_deviceInfoService.Platform == QuasaDex.Misc.Core.NMPlatform.iOS)
                        {
                            ShowViewModel<ChooseRemitterAccountRootViewModel>(input);
                        }
                        else if (_deviceInfoService.Platform == QuasaDex.Misc.Core.NMPlatform.Android)
                        {
                            ShowViewModel<ChooseRemitterAccountViewModel>(input);
                        }
                    }
                });
            }
        }
        
        //----------------------------------------------------------------------------
        public IMvxCommand SubmitOrderCommand
        {
            get
            {
                // The can-execute delegate reads _inputValid. UpdateInputValid raises a change for
                // this property, so the binding gets a new command and re-evaluates it.
                return new MvxCommand(async () =>
                {
                    await SubmitOrder();
                }, () => _inputValid);
            }
        }

		#endregion //Commands

		//============================================================================
        // Private and protected methods
        //============================================================================
        #region Private and protected methods

        protected abstract Task SubmitOrder();

        //----------------------------------------------------------------------------
        protected void UpdateInputValid()
        {
            // For example, with MaxOrderAmount 500, an amount of 120.5 is valid, 49.99 is too
            // small and 100.123 has three decimals. A failed parse leaves 0, which is also
            // invalid.
            bool inputValid = _amount >= 50 && _amount <= MaxOrderAmount && _amount.GetNumberOfDecimalPlaces() <= 2;
            _inputValid = inputValid;
            // The callback receives the same value as _inputValid, on every update even if the
            // value did not change.
            _onInputValidChanged?.Invoke(inputValid);
            
            RaisePropertyChanged(() => SubmitOrderCommand);
        }

        //----------------------------------------------------------------------------
        protected void UpdateAmount(bool preset, string amountDisplayString, int? presetAmount)
        {
            if (preset)
            {
                // For example, -1 or 6 becomes 0, which selects 50.
                if (presetAmount == null || presetAmount.Value < 0 || presetAmount.Value >= _presetAmounts.Length)
                {
                    presetAmount = 0;
                }
                _amount = _presetAmounts[presetAmount.Value];
                _selectedPresetAmount = presetAmount;
                _customAmountString = null;
            }
            else
            {
                _selectedPresetAmount = null;
                _customAmountString = amountDisplayString;

                // Parsing uses the current culture and allows surrounding spaces, a decimal point
                // and group separators but no sign. In en-US, "1,000.5" gives 1000.5, and "-20"
                // fails and gives 0.
                if (!decimal.TryParse(amountDisplayString,
                                      NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands,
                                      CultureInfo.CurrentCulture, out decimal amount)
                    || amount.GetNumberOfDecimalPlaces() > 2)
                {
                    // The typed text is kept as entered while the amount drops to 0, so the field
                    // shows the input but submitting is disabled.
                    _amount = 0;
                }
                else
                {
                    _amount = amount;
                }
            }

            // All three notifications are raised on every update, because either input path
            // changes both input properties and the symbol visibility.
            RaisePropertyChanged(() => SelectedPresetAmount);
            RaisePropertyChanged(() => CustomAmountString);
            RaisePropertyChanged(() => HideCustomAmountCurrencySymbol);

            // Validation runs after each amount change, keeping _inputValid and the command state
            // in step with _amount.
            UpdateInputValid();
        }

        //----------------------------------------------------------------------------
        protected async Task InitializeAccount()
        {
            try
            {
                var accounts = await _accountDataService.GetAllAccounts();
                // The first account that can be used for cash payout is taken. If there is none,
                // Account is null, the account properties show empty text and the chooser command
                // does nothing.
                Account = accounts.Where(account => account.Characteristics.CanBeUsedForCashPayout).FirstOrDefault();
            }
            catch (Exception e)
            {
                // A failed load is reported and Account keeps its previous value.
                _exceptionReportingService.ReportException(e);
            }
        }

        //----------------------------------------------------------------------------
        protected void OnAccountSelectedMessage(RemitterAccountSelectedMessage message)
        {
            // Called by the messenger subscription made in OnViewModelWillAppear; the setter
            // updates all account display properties.
            Account = message.RemitterAccount;
        }
        
        //----------------------------------------------------------------------------
        private string FormatToAmountDisplayString(decimal amount)
        {
            // Preset strings always use _currency rather than the currency of the selected
            // account.
            return amount.ToAmountStringWithCurrencySymbol(_currency.DisplayString);
        }

		#endregion //Private and protected methods
    }
}
