/*
 * A view model for a screen that locks a bank contact once the user confirms. Init loads the
 * contact by id and keeps it in a field for later use. The lock command shows a localized
 * confirmation alert, and only on confirmation fetches credentials and passes them to the process
 * service. On success it shows an info alert and closes the screen. IsProcessing is true for the
 * whole attempt and reset afterwards, whether it succeeded or not.
 */
using QuasaDex.Core.Core;
using System;
using System.Text;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
    public class PinTanServiceViewModel : NMViewModel, INMCloseableViewModel
    {
        private readonly IBankContactDataService _bankContactDataService;
        private readonly IBankContactProcessService _bankContactProcessService;
        private readonly ICredentialsService _credentialsService;
        private readonly IExceptionReportingService _exceptionReportingService;
        private readonly IAsyncAlertService _asyncAlertService;
        /// <summary>
        /// Set by Init and read by LockBankContact when requesting credentials.
        /// </summary>
        private BankContact _bankContact;
        private bool _isProcessing;

        public PinTanServiceViewModel(IBankContactDataService bankContactDataService, IBankContactProcessService bankContactProcessService, ICredentialsService credentialsService, IExceptionReportingService exceptionReportingService, IAsyncAlertService asyncAlertService)
        {
            _bankContactDataService = bankContactDataService;
            _credentialsService = credentialsService;
            _bankContactProcessService = bankContactProcessService;
            _exceptionReportingService = exceptionReportingService;
            _asyncAlertService = asyncAlertService;
        }

        /// <summary>
        /// Carries the id of the bank contact that Init loads.
        /// </summary>
        public class Input
        {
            public Input()
            {
            }

            public Input(int bankContactId)
            {
                BankContactId = bankContactId;
            }

            public int BankContactId { get; private set; }
        }

        /// <summary>
        /// Callers cannot await this async void method, so _bankContact is assigned only after the
        /// lookup completes.
        /// </summary>
        public async void Init(Input input)
        {
            _bankContact = await _bankContactDataService.GetBankContact(input.BankContactId);
        }

        public bool IsProcessing
        {
            get { return _isProcessing; }
            // Raising the change lets bound views follow the lock attempt, which sets this true at
            // the start and false in its finally block.
            set { _isProcessing = value;RaisePropertyChanged(() => IsProcessing); }
        }

        #region Commands

        public MvvmCross.Core.ViewModels.IMvxCommand LockBankContactCommand
        {
            // Each read builds a new command that wraps the confirmation handler.
            get { return new MvvmCross.Core.ViewModels.MvxCommand(LockBankContactCommandMethodAsync); }
        }

        public MvvmCross.Core.ViewModels.IMvxCommand CloseCommand
        {
            get { return new MvvmCross.Core.ViewModels.MvxCommand(CloseCommandMethod); }
        }

        #endregion

        #region Command Methods

        async System.Threading.Tasks.Task LockBankContact()
        {
            try
            {
                IsProcessing = true;
                var credentials = await _credentialsService.GetCredentialsForBankContact(_bankContact, false);

                // Null credentials skip the lock, so no alert is shown and the screen stays open;
                // the finally block still clears IsProcessing.
                if (credentials != null)
                {
                    //lock bank contact
                    await _bankContactProcessService.LockBankContact(credentials);
                    await ShowBankContactLockedSuccessfullyAlert();
                    // Closing happens only after the success alert task finishes, and is skipped
                    // if any earlier step throws.
                    Close(this);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the credentials, lock or alert calls are reported here instead
                // of being rethrown.
                _exceptionReportingService.ReportException(ex, true);
            }
            finally
            {
                IsProcessing = false;
            }
        }

        void CloseCommandMethod()
        {
            Close(this);
        }

        #endregion

        /// <summary>
        /// This async void command handler runs the lock only after the confirmation alert returns.
        /// </summary>
        private async void LockBankContactCommandMethodAsync()
        {
            string confirmationAlertTitle = NMResources.GetString("common_caution");
            string confirmationAlertMessage = NMResources.GetString("pin_tan_service_view_pin_lock_alert_message");
            string confirmationAlertOkButtonTitle = NMResources.GetString("pin_tan_service_view_pin_lock_alert_confirmation");
            string confirmationAlertCancelButtonTitle = NMResources.GetString("cancel");

            var alertResult = await _asyncAlertService.ShowConfirmationAlert(confirmationAlertTitle, confirmationAlertMessage, confirmationAlertOkButtonTitle, confirmationAlertCancelButtonTitle);

            // Any other alert result leaves the screen unchanged.
            if (alertResult == ConfirmationAlertResult.Confirmed)
            {
                await LockBankContact();
            }
        }

        private async System.Threading.Tasks.Task ShowBankContactLockedSuccessfullyAlert()
        {
            string alertTitle = NMResources.GetString("pin_tan_service_view_locking_successful_alert_title");
            string alertMessage = NMResources.GetString("pin_tan_service_view_locking_successful_alert_message");

            // The button title is a literal here, while the other alert texts come from resources.
            await _asyncAlertService.ShowInfoAlert(alertTitle, alertMessage, "OK");
        }
    }
}
