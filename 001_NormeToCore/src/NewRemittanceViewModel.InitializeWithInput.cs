/*
 * Sets up and refreshes the state of a new-remittance screen. On first set-up,
 * InitializeWithInputAsync picks the input source, configures the form, sets the screen to edit
 * mode, checks the instant-payment recipient and then enables or disables Continue. Each time the
 * view is about to appear, OnViewModelWillAppear reloads accounts and remittees. It also consumes
 * any pending navigation results: a scanned QR payload, a chosen remitter account or a reset
 * request. The two reload helpers are fire-and-forget, so callers cannot await them.
 */
namespace NormeTo.Core
{
    using DDBAC.Net.Services;
    using QuasaDex.Core.Core;
    using QuasaDex.Resources.Core;
    using QuasaDex.Security.Core;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Threading.Tasks;

    public partial class NewRemittanceViewModel : NMViewModel, INMCloseableViewModel
    {
        public partial class ExternalInput
        {
            public decimal Amount
            {
                get { return d; }
                set { d = value; }
            }

            public bool IsEldarelExtraction
            {
                get { return e; }
                set { e = value; }
            }
        }

        #region Methods

        /// <summary>
        /// Input sources in priority order: a non-null, non-empty input passed by the caller;
        /// otherwise saved data from the store, which is cleared as it is read so it is used only
        /// once; otherwise a blank new remittance.
        /// </summary>
        private async Task InitializeWithInputAsync(Input input)
        {
            if (input != null && !input.IsEmpty)
            {
                ApplyInput(input);
            }
            else if (_remittanceInputDataStore.HasNewRemittanceInputData)
            {
                input = _remittanceInputDataStore.GetAndClearSavedRemittanceInputData();
                ApplyInput(input);
            }
            else
            {
                _inputMode = NewRemittanceInputMode.NewRemittance;
            }
            // In the blank branch, input is still the original null or empty value, so
            // ConfigureForInput must accept that.
            ConfigureForInput(input);
            UpdateDerivedState();
            ViewModelState = NewRemittanceViewModelState.Edit;
            FilterItems = GetFilterItems();
            Filter = RemitteeDataServiceFilter.All;
            FilteredRemittees = new List<RemitteeSearchResultItem>();
            BeganEditing = GetBeganEditing();
            // Continue is evaluated only after this await returns, so CanContinue runs with the
            // updated instant-payment flag.
            _isValidInstantPaymentRecipient = await _instantPaymentService.IsValidInstantPaymentRecipient(_instantPaymentRecipient.Iban);
            _continueCommand.Enabled = CanContinue();
        }

        /// <summary>
        /// Async void, so CanMakeRemittance is recomputed only after the accounts have finished
        /// loading, not when this method returns to its caller.
        /// </summary>
        private async void ReloadRemitterAccounts()
        {
            PrepareReload();
            await LoadRemitterAccountsAsync();
            CanMakeRemittance = EvaluateCanMakeRemittance();
        }

        /// <summary>
        /// Account loading is awaited before the pending navigation results are applied, so a
        /// chosen remitter account is assigned after the reload.
        /// </summary>
        public override async void OnViewModelWillAppear()
        {
            RefreshViewState();
            RefreshRemitteeState();
            await LoadRemitterAccountsAsync();
            if (_qrCodePayloadKey != null)
            {
                string payload;
                if (_navigationDataStore.TryGetData<string>(_qrCodePayloadKey, true, out payload))
                {
                    // The remittee style is switched before parsing, so it stays NameAndIban even
                    // if the payload turns out to be invalid.
                    _remitteeStyle = NewRemittanceRemitteeStyle.NameAndIban;
                    try
                    {
                        QrCodeRemittance qrCodeRemittance = _qrCodeParser.ParseQrCodePayload(payload);
                        _iban.Value = qrCodeRemittance.IBan;
                        _recipientName.Value = qrCodeRemittance.Recipient;
                        _intendedUse.Value = qrCodeRemittance.IntendedUse;
                        _amount.Value = new decimal?(qrCodeRemittance.Amount);
                        // A default DateTime means the QR code carries no date, and the current
                        // execution date is kept.
                        if (qrCodeRemittance.ExecutionDate != default(DateTime))
                        {
                            _executionDate.Value = qrCodeRemittance.ExecutionDate;
                        }
                        // The standing order is applied only if the QR cycle is one of the cycles
                        // offered. Otherwise the remittance stays a single transfer, and the QR's
                        // first and last execution dates are ignored.
                        if (qrCodeRemittance.StandingOrderCycle != null && _standingOrderCycle.AvailableCycles.Contains(qrCodeRemittance.StandingOrderCycle))
                        {
                            _isStandingOrder.Value = true;
                            _standingOrderCycle.Cycle = qrCodeRemittance.StandingOrderCycle;
                            if (qrCodeRemittance.StandingOrderFirstExecutionDate != default(DateTime))
                            {
                                // For a standing order, the first execution date replaces any
                                // execution date set above.
                                _executionDate.Value = qrCodeRemittance.StandingOrderFirstExecutionDate;
                            }
                            if (qrCodeRemittance.StandingOrderLastExecutionDate != default(DateTime))
                            {
                                _standingOrderLastExecutionDate.Value = qrCodeRemittance.StandingOrderLastExecutionDate;
                            }
                        }
                        UpdateDerivedState();
                        if (!string.IsNullOrEmpty(qrCodeRemittance.UserHelpText))
                        {
                            _alertService.ShowInfoAlert(NMResources.GetString("scan_qr_code_view_alert_title"), qrCodeRemittance.UserHelpText, "OK", null, null);
                        }
                    }
                    catch (InvalidQrCodeException exception)
                    {
                        _exceptionReporter.ReportInvalidQrCodeException(exception, true);
                    }
                }
                // The key is cleared whether or not data was found, so each pending result is
                // looked at only once.
                _qrCodePayloadKey = null;
            }
            if (_remitterAccountContactKey != null)
            {
                ChooseRemitterAccountContactViewItem contactItem;
                if (_navigationDataStore.TryGetData<ChooseRemitterAccountContactViewItem>(_remitterAccountContactKey, true, out contactItem) && contactItem != null)
                {
                    RemitterAccount = contactItem.Account;
                }
                _remitterAccountContactKey = null;
            }
            // This runs after the QR and contact handling, so a reset requested in the same
            // appearance is applied last.
            if (_resetRequestKey != null)
            {
                bool resetRequested;
                if (_navigationDataStore.TryGetData<bool>(_resetRequestKey, true, out resetRequested) && resetRequested)
                {
                    ResetInput();
                }
                _resetRequestKey = null;
            }
            await LoadRemitteesAsync();
            _isValidInstantPaymentRecipient = await _instantPaymentService.IsValidInstantPaymentRecipient(_instantPaymentRecipient.Iban);
            _continueCommand.Enabled = CanContinue();
            _navigationService.FinishToSWorkflow();
        }

        /// <summary>
        /// Async void wrapper, so LoadRemitteesAsync can be started from places that cannot await
        /// it.
        /// </summary>
        private async void ReloadRemittees()
        {
            await LoadRemitteesAsync();
        }
        #endregion
    }
}
