/*
 * Drives a screen that takes an email address and sends one bank contact's INI letter to it. Init
 * loads the contact by the id in SendIniLetterAgainInput, and the command relies on that contact.
 * The command validates the address, fetches credentials for the contact, asks the process service
 * to deliver the letter and closes the view on success. IsProcessing is set while a request runs
 * and gates the command's CanExecute. Failures appear either as info alerts or as reports to the
 * exception reporting service.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
    public class SendIniLetterAgainViewModel : NMViewModel
    {
// MARK: - Private Properties

        private readonly IBankContactProcessService _bankContactProcessService;
        private readonly ICredentialsService _credentialsService;
        private readonly IBankContactDataService _bankContactDataService;
        private readonly IEMailAddressValidationService _eMailAddressValidationService;
        private readonly IExceptionReportingService _exceptionReportingService;
        private readonly INMAlertService _alertService;
        /// <summary>
        /// Set by Init and passed to the credentials service, so the command expects Init to have
        /// finished loading it.
        /// </summary>
        private BankContact _bankContact;
        private string _eMailAddress;
        private bool _isProcessing;
        private IMvxCommand _provideIniLetterCommand;
        
// MARK: - Constructors

        public SendIniLetterAgainViewModel(IBankContactDataService bankContactDataService, 
                                           ICredentialsService credentialsService, 
                                           IBankContactProcessService bankContactProcessService, 
                                           IEMailAddressValidationService eMailAddressValidationService, 
                                           IExceptionReportingService exceptionReportingService, 
                                           INMAlertService alertService)
        {
            _bankContactProcessService = bankContactProcessService;
            _credentialsService = credentialsService;
            _bankContactDataService = bankContactDataService;
            
            _eMailAddressValidationService = eMailAddressValidationService;
            _exceptionReportingService = exceptionReportingService;
            _alertService = alertService;
        }

// MARK: - Public Methods

        public async void Init(SendIniLetterAgainInput input)
        {
            _bankContact = await _bankContactDataService.GetBankContact(input.BankContactId);
        }

// MARK: - Public Properties

        public string EMailAddress
        {
            get { return _eMailAddress; }
            set
            {
                _eMailAddress = value;
                RaisePropertyChanged(() => EMailAddress);
            }
        }

        public string HintText
        {
            get { return NMResources.GetString("send_ini_letter_again_view_email_hint"); }
        }

        public bool IsProcessing
        {
            get { return _isProcessing; }
            set
            {
                _isProcessing = value;
                RaisePropertyChanged(() => IsProcessing);
                // Re-evaluates CanExecute so a bound control reflects that a request is running
                // and becomes usable again when it ends.
                ProvideIniLetterCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Created once and cached, so every read returns the same instance that
        /// RaiseCanExecuteChanged notifies.
        /// </summary>
        public IMvxCommand ProvideIniLetterCommand =>
            _provideIniLetterCommand ?? (_provideIniLetterCommand = new MvxCommand(Command_ProvideIniLetter, Command_ProvideIniLetter_CanExecute));
        
// MARK: - Private Methods

        private async Task ProvideIniLetter()
        {
            // Only a formally correct address starts a request; otherwise the invalid-address
            // alert is shown and IsProcessing is never touched.
            if (_eMailAddressValidationService.IsFormallyCorrect(EMailAddress))
            {
                // The outer finally resets IsProcessing on every exit from the inner block: the
                // early return for missing credentials, success, and each caught exception.
                try
                {
                    try
                    {
                        IsProcessing = true;

                        var credentials = await _credentialsService.GetCredentialsForBankContact(_bankContact);
                        // A null result means no credentials are available for the contact, so the
                        // password-required alert is shown and the view stays open.
                        if (credentials == null)
                        {
                            _alertService.ShowInfoAlert(NMResources.GetString("send_ini_letter_again_view_alert_password_required_title"),
                                            NMResources.GetString("send_ini_letter_again_view_alert_password_required_message"),
                                            "OK");
                            
                            return;
                        }

                        await _bankContactProcessService.ProvideIniLetterForBankContactViaEmail(credentials, EMailAddress);
                        
                        // Reached only when the letter request completed without throwing.
                        Close(this);
                    }
                    catch (InternetConnectionNotAvailableException exception)
                    {
                        // Each catch reports and swallows its exception, so the view stays open
                        // and the command can run again once IsProcessing is reset; the specific
                        // types are listed before Exception so they are matched first.
                        _exceptionReportingService.ReportInternetConnectionNotAvailableException(exception);
                    }
                    catch (CannotGenerateIniLetterException exception)
                    {
                        _exceptionReportingService.ReportException(exception);
                    }
                    catch (Exception exception)
                    {
                        _exceptionReportingService.ReportException(exception);
                    }
                }
                finally
                {
                    IsProcessing = false;
                }
            }
            else
            {
                _alertService.ShowInfoAlert(NMResources.GetString("send_ini_letter_again_view_email_invalid_title"),
                                NMResources.GetString("send_ini_letter_again_view_email_invalid_message"),
                                "OK");
            }
        }

        /// <summary>
        /// Adapts the Task-returning method to the parameterless action that MvxCommand is built
        /// with.
        /// </summary>
        private async void Command_ProvideIniLetter()
        {
            await ProvideIniLetter();
        }

        private bool Command_ProvideIniLetter_CanExecute()
        {
            // The command can run whenever no request is in progress.
            return !IsProcessing;
        }
    }
}
