/*
 * Backs the security settings screen by keeping the app-lock delay and two fingerprint switches
 * (app login and remittances) in the user preferences service, with no local copies. Each switch
 * change runs through a command with its own guard flag. Enabling fingerprint login prompts for
 * the app password, verifies it against the master key passphrase and saves it in the keychain.
 * Disabling it removes the stored password. Enabling fingerprint for remittances only shows an
 * alert whose confirmation sets the flag, while disabling it first requires fingerprint or app
 * password authentication. User-facing texts are chosen per platform from resources, and leaving
 * the screen cancels a pending keychain save through the shared cancellation token source.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using DDBAC.Net;
using MvvmCross.Core.ViewModels;
using QuasaDex.Security.Core.Fingerprint;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Core.Core;
using QuasaDex.Resources.Core;
using QuasaDex.Security.Core.Keychain;
using System.Threading.Tasks;


namespace NormeTo.Core
{

    /// <summary>
    /// MvvmCross view model whose bound properties read and write the stored preferences directly,
    /// so every getter always returns the currently persisted value.
    /// </summary>
    public class SecurityViewModel : NMViewModel
    {

        #region Private fields

        private readonly IUserPreferencesService _userPreferencesService;
        private readonly ITextInputAlertService _textInputAlertService;
        private readonly INMAlertService _alertService;
        private readonly IMasterKeyService _masterKeyService;
        private readonly ICredentialsService _credentialsService;
        private readonly INMFingerprintService _fingerprintService;
        private readonly IKeychainService _keychainService;
        private readonly IExceptionReportingService _exceptionReportingService;
        private readonly INMDeviceInfoService _deviceInfoService;
        private readonly IAppLockService _appLockService;
        private readonly INoTimeToUpdateQuasaDexNowService _noTimeToUpdateQuasaDexNowService;
        private readonly IBiometricsHelperService _biometricsHelperService;

        /// <summary>
        /// Shared between the enable-login flow, which creates it, and OnViewModelWillDisappear,
        /// which cancels it. It is null whenever no enable-login flow is running.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Re-entrancy guards, one per toggle command. While a command's async flow is running,
        /// further executions of that same command return at once instead of opening a second
        /// prompt.
        /// </summary>
        private bool _isTogglingFingerprintAppLogin;
        private bool _isTogglingFingerprintRemittance;
        /// <summary>
        /// Backing field for Items, which is set once in the constructor.
        /// </summary>
        private IList<AppLockTimeType> _items;

        #endregion


        #region Public methods

        public SecurityViewModel (IUserPreferencesService userPreferencesService,
                                  ITextInputAlertService textInputAlertService,
                                  INMAlertService alertService,
                                  IMasterKeyService masterKeyService,
                                  ICredentialsService credentialsService,
                                  INMFingerprintService fingerprintService,
                                  IKeychainService keychainService,
                                  IExceptionReportingService exceptionReportingService,
                                  INMDeviceInfoService deviceInfoService,
                                  IAppLockService appLockService,
                                  INoTimeToUpdateQuasaDexNowService noTimeToUpdateQuasaDexNowService,
                                  IBiometricsHelperService biometricsHelperService)
        {
            _userPreferencesService = userPreferencesService;
            _textInputAlertService = textInputAlertService;
            _alertService = alertService;
            _masterKeyService = masterKeyService;
            _credentialsService = credentialsService;
            _fingerprintService = fingerprintService;
            _keychainService = keychainService;
            _exceptionReportingService = exceptionReportingService;
            _deviceInfoService = deviceInfoService;
            _appLockService = appLockService;
            _noTimeToUpdateQuasaDexNowService = noTimeToUpdateQuasaDexNowService;
            _biometricsHelperService = biometricsHelperService;

            // These are the three lock delays offered for selection. AppLockTypeTitle and
            // AppLockTypeHintText map any value other than Immediately and AfterOneMinute to the
            // five-minute texts.
            Items = new List<AppLockTimeType> { AppLockTimeType.Immediately, AppLockTimeType.AfterOneMinute, AppLockTimeType.AfterFiveMinutes };
        }


        public override void OnViewModelWillAppear()
        {
            base.OnViewModelWillAppear();

            // Nothing here caches hardware state or preferences, so raising these on every
            // appearance makes the bindings re-read the current values.
            RaisePropertyChanged(() => IsFingerPrintAvailableAndUsable);
            RaisePropertyChanged(() => IsFingerprintAvailableButNotUsable);
            RaisePropertyChanged(() => IsFingerPrintAppLoginEnabled);
            RaisePropertyChanged(() => IsFingerPrintRemittanceEnabled);
        }


        public override void OnViewModelWillDisappear()
        {
            base.OnViewModelWillDisappear();

            // Cancelling aborts a keychain save that is still awaiting. The enable-login flow then
            // catches the OperationCanceledException and its finally block leaves the switch off.
            if (_cancellationTokenSource != null)
            {
                _cancellationTokenSource.Cancel();
                _cancellationTokenSource = null;
            }
        }

        #endregion


        #region Public properties

        public IList<AppLockTimeType> Items
        {
            get
            {
                return _items;
            }
            set
            {
                _items = value;
                RaisePropertyChanged(() => Items);
            }
        }


        /// <summary>
        /// Backed only by the preferences service. The setter writes the new mode and then asks the
        /// app-lock service to unlock and reset its timer. It raises the title and hint as well as
        /// itself, because both of those are computed from this value.
        /// </summary>
        public AppLockTimeType AppLockType
        {
            get
            {
                return _userPreferencesService.AppLockMode;
            }
            set
            {
                _userPreferencesService.AppLockMode = value;
                _appLockService.UnlockAndResetAppLockTimer();
                RaisePropertyChanged(() => AppLockType);
                RaisePropertyChanged(() => AppLockTypeTitle);
                RaisePropertyChanged(() => AppLockTypeHintText);
            }
        }


        public string AppLockTypeTitle
        {
            get
            {
                // For example, AfterFiveMinutes has no case of its own and takes the default
                // branch, so it shows the "five_minutes" text.
                switch (AppLockType)
                {
                    case AppLockTimeType.AfterOneMinute:
                        return NMResources.GetString("one_minute");

                    case AppLockTimeType.Immediately:
                        return NMResources.GetString("direct");

                    default:
                        return NMResources.GetString("five_minutes");
                }
            }
        }


        public string AppLockTypeHintText
        {
            get
            {
                // Uses the same mapping as AppLockTypeTitle, so a value with no case of its own
                // falls back to the five-minute hint.
                switch (AppLockType)
                {
                    case AppLockTimeType.AfterOneMinute:
                        return NMResources.GetString("lock_one_minute_hint");

                    case AppLockTimeType.Immediately:
                        return NMResources.GetString("lock_direct_hint");

                        default:
                        return NMResources.GetString("lock_five_minute_hint");
                }
            }
        }


        /// <summary>
        /// This flag and the next compare the same hardware state against two different values. Any
        /// other state makes both of them false.
        /// </summary>
        public bool IsFingerPrintAvailableAndUsable
        {
            get
            {
                return _fingerprintService.FingerprintHardwareState == NMFingerprintHardwareState.AvailableAndUsable;
            }
        }


        public bool IsFingerprintAvailableButNotUsable
        {
            get
            {
                return _fingerprintService.FingerprintHardwareState == NMFingerprintHardwareState.AvailableButNotUsable;
            }
        }


        /// <summary>
        /// This is a write-through to the stored preference. The toggle command assigns it only
        /// after its work has finished, so the switch ends up showing the outcome rather than the
        /// user's tap.
        /// </summary>
        public bool IsFingerPrintAppLoginEnabled
        {
            get
            {
                return _userPreferencesService.ShouldUseFingerprintForAppStart;
            }
            set
            {
                _userPreferencesService.ShouldUseFingerprintForAppStart = value;
                RaisePropertyChanged(() => IsFingerPrintAppLoginEnabled);
            }
        }


        public bool IsFingerPrintRemittanceEnabled
        {
            get
            {
                return _userPreferencesService.ShouldUseFingerprintForRemittances;
            }
            set
            {
                _userPreferencesService.ShouldUseFingerprintForRemittances = value;
                RaisePropertyChanged(() => IsFingerPrintRemittanceEnabled);
            }
        }


        /// <summary>
        /// Android has a single text. On iOS the text depends on the DeviceIsIphoneX flag. Any
        /// other platform gets an empty string.
        /// </summary>
        public string BiometricSecurityOptionForAppLoginDescription
        {
            get
            {
                switch (_deviceInfoService.Platform)
                {
                    case NMPlatform.Android:
                        return NMResources.GetString("security_view_change_app_password_finger_print_app_login_title_droid");

                    case NMPlatform.iOS:
                        // iphone X detected
                        if (_noTimeToUpdateQuasaDexNowService.DeviceIsIphoneX)
                        {
                            return NMResources.GetString("security_view_change_app_password_finger_print_app_login_title_iphonex");
                        }
                        return NMResources.GetString("security_view_change_app_password_finger_print_app_login_title_ios");
                }
                return string.Empty;
            }
        }


        /// <summary>
        /// Uses the same platform selection as the app-login description, but with the remittance
        /// resource keys.
        /// </summary>
        public string BiometricSecurityOptionForRemittanceDescription
        {
            get
            {
                switch (_deviceInfoService.Platform)
                {
                    case NMPlatform.Android:
                        return NMResources.GetString("security_view_change_app_password_finger_print_remittance_title_droid");

                    case NMPlatform.iOS:
                        // iphone X detected
                        if (_noTimeToUpdateQuasaDexNowService.DeviceIsIphoneX)
                        {
                            return NMResources.GetString("security_view_change_app_password_finger_print_remittance_title_iphonex");
                        }
                        return NMResources.GetString("security_view_change_app_password_finger_print_remittance_title_ios");
                }
                return string.Empty;
            }
        }


        /// <summary>
        /// Each read of this property returns a new command. This holds no state, since the command
        /// only triggers navigation.
        /// </summary>
        public IMvxCommand ShowChangeAppPasswordViewModelCommand
        {
            get
            {
                return new MvxCommand(ShowChangeAppPasswordViewModel);
            }
        }


        /// <summary>
        /// The bool parameter is the new state the switch was set to. True starts the
        /// password-and-keychain enable flow, and false removes the stored password.
        /// </summary>
        public IMvxCommand ToggleFingerprintAppLoginCommand
        {
            get
            {
                return new MvxCommand<bool>(async currentState =>
                {
                    // A second tap while a flow is still awaiting is ignored. The switch is
                    // corrected when the running flow assigns the preference.
                    if (_isTogglingFingerprintAppLogin)
                    {
                        return;
                    }

                    _isTogglingFingerprintAppLogin = true;

                    if (currentState == true)
                    {
                        // Kept in the field rather than a local so that leaving the screen can
                        // cancel the keychain save.
                        _cancellationTokenSource = new CancellationTokenSource();
                        // wasEnabled becomes true only after a verified password has been saved. A
                        // dismissed prompt, a wrong password, a cancellation or an error all leave
                        // it false, and the finally block then turns the switch back off.
                        bool wasEnabled = false;
                        string appPassword = null;

                        try
                        {
                            string message = string.Empty;
                            // Android and iOS each get their own prompt text, with a separate one
                            // when the DeviceIsIphoneX flag is set. On any other platform the
                            // message stays empty.
                            if (_deviceInfoService.Platform == NMPlatform.Android)
                            {
                                message = NMResources.GetString("security_view_alert_enter_app_password_message_droid");
                            }
                            else if (_deviceInfoService.Platform == NMPlatform.iOS)
                            {
                                // iphone X detected
                                if (_noTimeToUpdateQuasaDexNowService.DeviceIsIphoneX)
                                {
                                    message = NMResources.GetString("security_view_alert_enter_app_password_message_iphonex");
                                }
                                else
                                {
                                    message = NMResources.GetString("security_view_alert_enter_app_password_message_ios");
                                }
                            }
                            string title = NMResources.GetString("security_view_alert_enter_app_password_title");
                            string placeholder = string.Empty;
                            string acceptButtonText = NMResources.GetString("security_view_alert_enter_app_password_confirm");
                            string cancelButtonText = NMResources.GetString("security_view_alert_enter_app_password_decline");
                            // A null result is taken as a dismissed prompt. In that case nothing
                            // is checked or saved, and wasEnabled stays false.
                            appPassword = await _textInputAlertService.ShowTextInputAlertOnMainThread(title, message, placeholder, acceptButtonText, cancelButtonText);

                            if (appPassword != null)
                            {
                                // The typed password must match the master key passphrase before
                                // it is stored. A mismatch only shows an alert, and the switch
                                // ends up off.
                                if (await _masterKeyService.IsCorrectMasterKeyPassphrase(new BACSecureString(appPassword)) == false)
                                {
                                    _alertService.ShowInfoAlert(NMResources.GetString("security_view_alert_wrong_app_password_title"), NMResources.GetString("security_view_alert_wrong_app_password_message"), "OK");
                                }
                                else
                                {
                                    // This is the only awaited step that observes the token, which
                                    // is what lets OnViewModelWillDisappear abort it.
                                    await _keychainService.SaveAppUnlockPassword(appPassword, _cancellationTokenSource.Token);
                                    wasEnabled = true;
                                }
                            }

                            // Drops the local reference to the plain-text password once it has
                            // been verified or saved.
                            appPassword = null;
                        }
                        catch (NMKeychainAccessException)
                        {
                            _alertService.ShowInfoAlert(NMResources.GetString("security_view_alert_keychain_access_exception_title"), NMResources.GetString("security_view_alert_keychain_access_exception_message"), "OK");
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        catch (Exception exception)
                        {
                            _exceptionReportingService.ReportException(exception, true);
                        }
                        finally
                        {
                            // This runs on every path, so the stored preference always reflects
                            // whether the save actually completed.
                            IsFingerPrintAppLoginEnabled = wasEnabled;
                        }

                        // Clears the field after the flow so that a later disappearance has no
                        // token to cancel.
                        _cancellationTokenSource = null;
                    }

                    else
                    {
                        try
                        {
                            // Disabling needs no authentication. The preference is forced to false
                            // in finally even if removing the password throws, and in that case
                            // the exception is reported.
                            await _keychainService.RemoveAppUnlockPassword();
                        }
                        catch (Exception exception)
                        {
                            _exceptionReportingService.ReportException(exception, true);
                        }
                        finally
                        {
                            IsFingerPrintAppLoginEnabled = false;
                        }
                    }

                    // Released only after the preference has been written, so any tap made during
                    // the flow was ignored.
                    _isTogglingFingerprintAppLogin = false;
                });
            }
        }


        /// <summary>
        /// The parameter is the requested new state of the remittance switch. Enabling only needs
        /// the user to acknowledge an alert, while disabling requires the user to authenticate.
        /// </summary>
        public IMvxCommand ToggleFingerprintRemittanceCommand
        {
            get
            {
                return new MvxCommand<bool>(async currentState =>
                {
                    if (_isTogglingFingerprintRemittance)
                    {
                        return;
                    }

                    _isTogglingFingerprintRemittance = true;

                    // The guard is released right after the alert is shown, without waiting for an
                    // answer. The preference becomes true only if the alert's button callback
                    // runs.
                    if (currentState == true)
                    {
                        string title = NMResources.GetString("security_view_alert_use_fingerprint_for_orders_title");
                        string message = string.Empty;
                        if (_deviceInfoService.Platform == NMPlatform.Android)
                        {
                            message = NMResources.GetString("security_view_alert_use_fingerprint_for_orders_message_droid");
                        }
                        else if (_deviceInfoService.Platform == NMPlatform.iOS)
                        {
                            // iphone X detected
                            if (_noTimeToUpdateQuasaDexNowService.DeviceIsIphoneX)
                            {
                                message = NMResources.GetString("security_view_alert_use_fingerprint_for_orders_message_iphonex");
                            }
                            else
                            {
                                message = NMResources.GetString("security_view_alert_use_fingerprint_for_orders_message_ios");
                            }
                        }
                        string confirmationButtonText = NMResources.GetString("security_view_alert_use_fingerprint_for_orders_confirmation");
                        _alertService.ShowInfoAlert(title, message, confirmationButtonText, delegate
                        {
                            // currentState is always true inside this branch, so confirming the
                            // alert turns the feature on.
                            IsFingerPrintRemittanceEnabled = currentState;
                        });
                        _isTogglingFingerprintRemittance = false;
                        return;
                    }

                    // Stays false unless fingerprint or app password authentication succeeds. The
                    // final assignment then keeps the remittance switch enabled.
                    bool isAuthenticated = false;
                    // Without usable fingerprint hardware, the app password is the only way to
                    // confirm the change.
                    if (!IsFingerPrintAvailableAndUsable)
                    {
                        isAuthenticated = await _biometricsHelperService.AskUserToAuthenticateByAppPassword(NMResources.GetString("security_view_alert_deactivate_fingerprint_for_orders_with_password_message"));
                    }
                    else
                    {
                        // This token is local and is never cancelled in this method.
                        // OnViewModelWillDisappear therefore does not reach this request.
                        CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
                        bool fingerprintFailed = false;
                        try
                        {
                            // A false result falls back to the app password prompt, so the user
                            // still gets a second way to authenticate.
                            isAuthenticated = await _fingerprintService.RequestFingerprintAuthorization(NMResources.GetString("security_view_alert_deactivate_fingerprint_for_orders_with_fingerprint_message"), cancellationTokenSource.Token, null);
                            if (!isAuthenticated)
                            {
                                isAuthenticated = await _biometricsHelperService.AskUserToAuthenticateByAppPassword(NMResources.GetString("security_view_alert_deactivate_fingerprint_for_orders_with_password_message"));
                            }
                        }
                        catch (TaskCanceledException)
                        {
                        }
                        catch
                        {
                            fingerprintFailed = true;
                        }

                        if (fingerprintFailed)
                        {
                            isAuthenticated = await _biometricsHelperService.AskUserToAuthenticateByAppPassword(NMResources.GetString("security_view_alert_deactivate_fingerprint_for_orders_with_password_message"));
                        }
                    }

                    // The result is inverted. Successful authentication stores false and turns the
                    // feature off, while a failed or cancelled attempt stores true and flips the
                    // switch back on.
                    IsFingerPrintRemittanceEnabled = !isAuthenticated;
                    // Releases the guard once the preference reflects the outcome of
                    // authentication.
                    _isTogglingFingerprintRemittance = false;
                });
            }
        }

        #endregion


        #region Private methods

        /// <summary>
        /// Navigates to the change-password screen through MvvmCross's ShowViewModel, without
        /// passing any parameters.
        /// </summary>
        private void ShowChangeAppPasswordViewModel()
        {
            ShowViewModel<ChangeAppPasswordViewModel>();
        }

        #endregion
    }
}
