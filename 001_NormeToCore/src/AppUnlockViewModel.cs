/*
 * View model for the unlock screen, which checks the app password by trying to decrypt the master
 * key with it and then opens the next screen. With fingerprint unlock enabled, the password is
 * read from the keychain on appear and checked at once; otherwise the user types it and runs
 * ValidatePasswordCommand. Failed attempts are counted in memory and mirrored in a stored
 * AppUnlockDelay record. SaveOrLoadAppUnlockFailedAttempts runs both when the screen appears and
 * after each wrong passphrase, and past the threshold it blocks input with a countdown.
 * tokenSource is shared by the appear and disappear handlers so that leaving the screen cancels a
 * pending keychain read.
 */
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using DDBAC.Net;
using MvvmCross.Core.ViewModels;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;
using QuasaDex.Security.Core.Fingerprint;
using QuasaDex.Security.Core.Keychain;

namespace NormeTo.Core
{
    public class AppUnlockViewModel : NMViewModel
    {
        // CONSTANTS

        private const int NumberOfAttemptsBeforeStartUnlockDelay = 4;
        /// <summary>
        /// Up to NumberOfAttemptsBeforeStartUnlockDelay failures there is no wait when no delay
        /// record exists; the next failure waits UnlockDelayBase seconds, and each later one
        /// doubles the wait.
        /// </summary>
        private const int UnlockDelayBase = 5;

        // MEMBERS

        private readonly IUserPreferencesService userPreferencesService;
        private readonly IMasterKeyService masterKeyService;
        private readonly INMFingerprintService fingerprintService;
        private readonly IKeychainService keychainService;
        private readonly IExceptionReportingService exceptionReportingService;
        private readonly IAppResetService appResetService;
        private readonly INMDeviceInfoService deviceInfoService;
        private readonly INMAlertService alertService;
        private readonly IAppUnlockDelayDataService appUnlockDelayService;
        private readonly IAppLockService appLockService;
        private readonly IAutomatedTasksService automatedTasksService;
        private readonly IBiometricsHelperService biometricsHelperService;
        /// <summary>
        /// Exists only while OnViewModelWillAppear awaits the keychain read; it is null otherwise,
        /// so OnViewModelWillDisappear cancels only an active read.
        /// </summary>
        private CancellationTokenSource tokenSource;
        /// <summary>
        /// In-memory copy of the stored delay record; null means none is stored or it was removed
        /// after a successful unlock.
        /// </summary>
        private AppUnlockDelay appUnlockDelay;
        private int remainingSecondsUntilNextAppUnlock;
        private string passwordInput = string.Empty;
        private ValueValidationState isPasswordValidState = ValueValidationState.Initial;
        private bool fingerprintAuthorizationDidFail;
        private bool validationRunning;
        /// <summary>
        /// Starts at 0 each time the view model is built, so the stored record's higher count wins
        /// when SaveOrLoadAppUnlockFailedAttempts runs on appear.
        /// </summary>
        private int numberOfFailedUnlockAttempts;

        // LIFECYCLE

        public AppUnlockViewModel(
            IUserPreferencesService userPreferencesService,
            IMasterKeyService masterKeyService,
            INMFingerprintService fingerprintService,
            IKeychainService keychainService,
            IExceptionReportingService exceptionReportingService,
            IAppResetService appResetService,
            INMDeviceInfoService deviceInfoService,
            INMAlertService alertService,
            IAppUnlockDelayDataService appUnlockDelayService,
            IAppLockService appLockService,
            IAutomatedTasksService automatedTasksService,
            IBiometricsHelperService biometricsHelperService)
        {
            // Injected members

            this.userPreferencesService = userPreferencesService;
            this.masterKeyService = masterKeyService;
            this.fingerprintService = fingerprintService;
            this.keychainService = keychainService;
            this.exceptionReportingService = exceptionReportingService;
            this.appResetService = appResetService;
            this.deviceInfoService = deviceInfoService;
            this.alertService = alertService;
            this.appUnlockDelayService = appUnlockDelayService;
            this.appLockService = appLockService;
            this.automatedTasksService = automatedTasksService;
            this.biometricsHelperService = biometricsHelperService;
        }

        public override async void OnViewModelWillAppear()
        {
            base.OnViewModelWillAppear();

            // Recalculate and prepare fingerprint usable status

            RaisePropertyChanged(() => IsFingerprintConfiguredAndUsable);
            RaisePropertyChanged(() => IsFingerprintConfiguredButNotUsable);
            RaisePropertyChanged(() => FingerprintConfiguredButNotUsableDescription);

            // Fetch delay configuration for next AppUnlock operation

            var appUnlockDelay = await appUnlockDelayService.GetAppUnlockDelay();

            // The record must be set before SaveOrLoadAppUnlockFailedAttempts, which compares
            // against it and may wait out a running cooldown before the fingerprint path starts.
            AppUnlockDelay = appUnlockDelay;

            // Restore failed attempts and wait if delay is already active

            await SaveOrLoadAppUnlockFailedAttempts();

            // Prepare UI

            IsPasswordValidState = ValueValidationState.Unchecked;

            // If fingerprint usage is enabled and usable... use it

            if (IsFingerprintConfiguredAndUsable)
            {
                // Prepare cancel logic

                tokenSource = new CancellationTokenSource();

                try
                {
                    // Fetch password from storage

                    var appUnlockPassword = await keychainService.LoadAppUnlockPassword(tokenSource.Token);

                    // The PasswordInput setter resets the validation state to Unchecked before the
                    // password is checked.
                    PasswordInput = appUnlockPassword;

                    // Validate password

                    if (ValidatePasswordCommand.CanExecute())
                    {
                        // ValidatePasswordCommand builds a new MvxCommand on each access, so
                        // CanExecute and Execute are called on two separate instances.
                        ValidatePasswordCommand.Execute();
                    }
                }
                catch (NMKeychainValueDecryptionNotPossibleException)
                {
                    // The stored value can no longer be decrypted, so the helper is told, which
                    // changes what the two fingerprint properties raised below report.
                    FingerprintAuthorizationDidFail = true;
                    biometricsHelperService.SetFingerPrintDecryptionFailed(true);

                    RaisePropertyChanged(() => IsFingerprintConfiguredAndUsable);
                    RaisePropertyChanged(() => FingerprintConfiguredButNotUsableDescription);

                    // Remove the stored password and disable fingerprint usage for app start

                    await keychainService.RemoveAppUnlockPassword();

                    // Removing the password and this preference means the next appear skips the
                    // fingerprint path and waits for typed input.
                    userPreferencesService.ShouldUseFingerprintForAppStart = false;
                }
                catch (NMKeychainAccessException)
                {
                    // Only flags the failure; the stored password and the preference are left in
                    // place, so fingerprint unlock is tried again on the next appear.
                    FingerprintAuthorizationDidFail = true;
                }
                catch (OperationCanceledException)
                {
                    // fall through
                }
                catch (Exception e)
                {
                    // Any other error is flagged and reported; the user can still type the
                    // password.
                    FingerprintAuthorizationDidFail = true;

                    exceptionReportingService.ReportException(e);
                }

                tokenSource = null;
            }
        }

        public override void OnViewModelWillDisappear()
        {
            base.OnViewModelWillDisappear();

            // Cancel all currently running operations

            if (tokenSource != null)
            {
                // Cancelling makes the pending LoadAppUnlockPassword throw
                // OperationCanceledException, which the appear handler catches silently.
                tokenSource.Cancel();
                tokenSource = null;
            }

            // Disable fingerprint usage if it is configured but the keychain can no longer be accessed

            if (biometricsHelperService.IsFingerprintConfiguredButNotUsable())
            {
                // Both fingerprint preferences are turned off only when fingerprint is configured
                // but unusable and the keychain cannot be reached.
                if (!keychainService.CanAccessKeychain)
                {
                    userPreferencesService.ShouldUseFingerprintForAppStart = false;
                    userPreferencesService.ShouldUseFingerprintForRemittances = false;
                }
            }
        }

        // BINDABLE PROPERTIES

        private AppUnlockDelay AppUnlockDelay
        {
            get => appUnlockDelay;
            set => appUnlockDelay = value;
        }

        private int RemainingSecondsUntilNextAppUnlock
        {
            get => remainingSecondsUntilNextAppUnlock;
            set
            {
                remainingSecondsUntilNextAppUnlock = value;

                // Raising the hint here updates the countdown text once per tick of the cooldown
                // loop.
                RaisePropertyChanged(() => AppUnlockIsDelayedHint);
            }
        }

        // Password to match (user input)

        public string PasswordInput
        {
            get { return passwordInput; }
            set
            {
                passwordInput = value;

                // Reset check state

                IsPasswordValidState = ValueValidationState.Unchecked;

                RaisePropertyChanged(() => PasswordInput);
            }
        }

        public ValueValidationState IsPasswordValidState
        {
            get { return isPasswordValidState; }
            set
            {
                isPasswordValidState = value;

                RaisePropertyChanged(() => IsPasswordValidState);
                // The hint is empty unless the state is TooManyAttempts, so it must be raised on
                // every state change.
                RaisePropertyChanged(() => AppUnlockIsDelayedHint);
            }
        }

        // Fingerprint was configured but not usable

        public bool IsFingerprintConfiguredButNotUsable => biometricsHelperService.IsFingerprintConfiguredButNotUsable();

        // Fingerprint is configured
        public bool IsFingerprintConfiguredAndUsable => biometricsHelperService.IsFingerprintConfiguredAndUsable();

        // Fingerprint remove reason description

        public string FingerprintConfiguredButNotUsableDescription => biometricsHelperService.GetFingerprintConfiguredButNotUsableDescription();

        // Validation request

        public bool FingerprintAuthorizationDidFail
        {
            get { return fingerprintAuthorizationDidFail; }
            set
            {
                fingerprintAuthorizationDidFail = value;
                RaisePropertyChanged(() => FingerprintAuthorizationDidFail);
            }
        }

        // Texts

        public string AppPasswordHint => NMResources.GetString("app_unlock_view_app_password_hint_text");

        public string AppPasswordError => NMResources.GetString("app_unlock_view_app_password_hint_error_text");

        public string AppForgotPasswordButtonTitle => NMResources.GetString("app_unlock_view_app_forgot_password_button_text");

        public string AppUnlockIsDelayedHint
        {
            get
            {
                string secondsUnitStringValue;
                switch (RemainingSecondsUntilNextAppUnlock)
                {
                    // The singular unit is used only for exactly 1; 0 and every other count get
                    // the plural form.
                    case 1:
                        secondsUnitStringValue = NMResources.GetString("app_unlock_view_too_much_attempts_second_string");
                        break;
                    default:
                        secondsUnitStringValue = NMResources.GetString("app_unlock_view_too_much_attempts_seconds_string");
                        break;
                }
                if (IsPasswordValidState == ValueValidationState.TooManyAttempts)
                {
                    // Example: with 10 seconds left, the long format string gets 10 and the plural
                    // unit string.
                    return string.Format(NMResources.GetString("app_unlock_view_too_much_attempts_string_format_long"),
                        RemainingSecondsUntilNextAppUnlock,
                        secondsUnitStringValue
                    );
                }
                return string.Empty;
            }
        }

        // Validation of password has been requested already (should we block new requests?)

        public bool ValidationRunning
        {
            get { return validationRunning; }
            set
            {
                validationRunning = value;
                RaisePropertyChanged(() => ValidationRunning);
            }
        }

        public int NumberOfFailedUnlockAttempts
        {
            get { return numberOfFailedUnlockAttempts; }
            set
            {
                numberOfFailedUnlockAttempts = value;
                RaisePropertyChanged(() => NumberOfFailedUnlockAttempts);
            }
        }

        // COMMANDS

        public IMvxCommand ValidatePasswordCommand => new MvxCommand(async () =>
        {
            // Stays false unless DecryptMasterKey succeeds; its boolean result decides whether the
            // database upgrade screen opens.
            var databaseUpgradeRequired = false;

            try
            {
                // Block further user interaction

                ValidationRunning = true;

                // Compare passwords

                databaseUpgradeRequired = await masterKeyService.DecryptMasterKey(new BACSecureString(PasswordInput), false);

                // Remove saved failed attempts

                await DeleteAppUnlockFailedAttempts();

                // Reset state

                IsPasswordValidState = ValueValidationState.Valid;
            }
            catch (InvalidPassphraseException)
            {
                // password could not be decrypted

                IsPasswordValidState = ValueValidationState.Invalid;

                // Only a wrong passphrase goes on to SaveOrLoadAppUnlockFailedAttempts, which
                // persists the count and may start a cooldown; the command stays awaited until the
                // cooldown ends.
                NumberOfFailedUnlockAttempts++;

                await SaveOrLoadAppUnlockFailedAttempts();
            }
            catch (Exception e)
            {
                IsPasswordValidState = ValueValidationState.Invalid;

                exceptionReportingService.ReportException(e);

                // Other errors raise the in-memory count but neither store it nor start a delay;
                // the stored record catches up at the next wrong passphrase.
                NumberOfFailedUnlockAttempts++;
            }

            // Reactivate UI

            ValidationRunning = false;

            // Checked after ValidationRunning is cleared, so the navigation below runs only on
            // success.
            if (IsPasswordValidState == ValueValidationState.Valid)
            {
                // Start / resume user session timer

                appLockService.UnlockAndResetAppLockTimer();

                // Reset number of failed unlock attempts

                NumberOfFailedUnlockAttempts = 0;

                // Start automated task execution

                automatedTasksService.SetShouldRunAutomatedTasks();

                // A required upgrade takes priority over the normal start screen, whatever the
                // platform.
                if (databaseUpgradeRequired)
                {
                    ShowViewModel<UpgradeDatabaseViewModel>();
                }
                else if (deviceInfoService.Platform == NMPlatform.iOS && deviceInfoService.FormFactor == NMFormFactor.Phone)
                {
                    // iOS phones get the tab-based root; every other platform and form factor gets
                    // RootViewModel.
                    ShowViewModel<TabRootViewModel>();
                }
                else
                {
                    ShowViewModel<RootViewModel>();
                }
            }
        });

        public IMvxCommand ForgotPasswordCommand => new MvxCommand(ShowRemoveAppDataScreen);

        public IMvxCommand ForgotPasswordAlertCommand => new MvxCommand(ShowForgotPasswordAlert);

        // PRIVATE METHODS

        private async Task SaveOrLoadAppUnlockFailedAttempts()
        {
            if (AppUnlockDelay != null)
            {
                // When the stored count is at least the in-memory one (always so on appear, when
                // memory is 0), the stored count is adopted and any remaining wait is served.
                if (AppUnlockDelay.NumberOfFailedUnlockAttempts >= NumberOfFailedUnlockAttempts)
                {
                    // Restore saved failed attempts

                    NumberOfFailedUnlockAttempts = AppUnlockDelay.NumberOfFailedUnlockAttempts;

                    // A cooldown whose end time has already passed is skipped, and input stays
                    // free.
                    if (AppUnlockDelay.NextPossibleUnlockTime > DateTime.UtcNow)
                    {
                        await ExecuteAppUnlockDelayCooldown();
                    }
                }
                else
                {
                    // Memory is ahead of the stored record, so the new count and a longer unlock
                    // time are stored before waiting. Example: stored 5, now 6, gives a 10 second
                    // wait.
                    AppUnlockDelay.NumberOfFailedUnlockAttempts = NumberOfFailedUnlockAttempts;
                    AppUnlockDelay.NextPossibleUnlockTime = GetNextUnlockTime();

                    await appUnlockDelayService.UpdateAppUnlockDelay(AppUnlockDelay);

                    await ExecuteAppUnlockDelayCooldown();
                }
            }
            else if (NumberOfFailedUnlockAttempts > NumberOfAttemptsBeforeStartUnlockDelay)
            {
                var nextUnlockTime = GetNextUnlockTime();

                var newAppUnlockDelay = new AppUnlockDelay
                {
                    NextPossibleUnlockTime = nextUnlockTime,
                    NumberOfFailedUnlockAttempts = NumberOfFailedUnlockAttempts
                };

                await appUnlockDelayService.UpdateAppUnlockDelay(newAppUnlockDelay);

                AppUnlockDelay = newAppUnlockDelay;

                await ExecuteAppUnlockDelayCooldown();
            }
        }

        private async Task DeleteAppUnlockFailedAttempts()
        {
            // Called only after a successful decryption, so the stored record and both in-memory
            // copies of the count are cleared together.
            await appUnlockDelayService.RemoveAppUnlockDelay();

            NumberOfFailedUnlockAttempts = 0;

            AppUnlockDelay = null;
        }

        private DateTime GetNextUnlockTime()
        {
            // Example: 5 failures give a difference of 1, an exponent of 0 and 1 * 5 = 5 seconds;
            // 6 gives 10 seconds and 7 gives 20 seconds.
            var differenceInAttempts = NumberOfFailedUnlockAttempts - NumberOfAttemptsBeforeStartUnlockDelay;

            // Clamped at 0, so any count at or below the threshold still gets the base wait of 5
            // seconds.
            var exponentialBase = Math.Max(0, differenceInAttempts - 1);

            // The int cast applies to the power alone, before the multiplication by
            // UnlockDelayBase.
            var seconds = (int)Math.Pow(2.0, exponentialBase) * UnlockDelayBase;

            // The end time is stored in UTC, which matches every comparison in this class against
            // DateTime.UtcNow.
            var now = DateTime.UtcNow;

            return now.AddSeconds(seconds);
        }

        private async Task ExecuteAppUnlockDelayCooldown()
        {
            if (AppUnlockDelay == null || AppUnlockDelay.NextPossibleUnlockTime <= DateTime.UtcNow)
            {
                return;
            }

            // Truncates toward zero. Example: 4.7 seconds left gives 4, and anything under one
            // second gives 0, which ends the cooldown at once.
            var secondsUntilNextAttempt = (int)(AppUnlockDelay.NextPossibleUnlockTime - DateTime.UtcNow).TotalSeconds;

            if (secondsUntilNextAttempt <= 0)
            {
                return;
            }

            // Writes the field directly, skipping the PasswordInput setter, so the state set on
            // the next line is not overwritten with Unchecked and no PasswordInput change is
            // raised.
            passwordInput = "";
            IsPasswordValidState = ValueValidationState.TooManyAttempts;
            // Marks the cooldown as running in user preferences for the whole countdown; it is
            // cleared again at the end of this method.
            userPreferencesService.IsAppUnlockCooldownRunning = true;

            while (secondsUntilNextAttempt > 0)
            {
                RemainingSecondsUntilNextAppUnlock = secondsUntilNextAttempt;

                await Task.Delay(1000);

                // The remaining time is recomputed from the clock each second rather than counted
                // down, so delays in Task.Delay do not stretch the wait.
                secondsUntilNextAttempt = (int)(AppUnlockDelay.NextPossibleUnlockTime - DateTime.UtcNow).TotalSeconds;
            }

            // Unlocks input again once the stored unlock time has passed.
            IsPasswordValidState = ValueValidationState.Unchecked;
            userPreferencesService.IsAppUnlockCooldownRunning = false;
        }

        private void ShowForgotPasswordAlert()
        {
            // Confirmation dialog: the decline action does nothing, and the delete action wipes
            // app data before opening onboarding.
            alertService.ShowConfirmationAlert(
                NMResources.GetString("app_unlock_view_alert_forgot_password_title"),
                NMResources.GetString("app_unlock_view_alert_forgot_password_message"),
                NMResources.GetString("app_unlock_view_alert_forgot_password_decline_button_text"),
                NMResources.GetString("app_unlock_view_alert_forgot_password_delete_button_text"),
                () => { },
                async () =>
                {
                    try
                    {
                        // OnBoardingViewModel opens only if the reset succeeds; on failure the
                        // exception is reported and the user stays on this screen.
                        await appResetService.ResetAppData();

                        ShowViewModel<OnBoardingViewModel>();
                    }
                    catch (Exception e)
                    {
                        exceptionReportingService.ReportException(e);
                    }
                }
            );
        }

        private void ShowRemoveAppDataScreen()
        {
            // Unlike ForgotPasswordAlertCommand, ForgotPasswordCommand opens a separate screen
            // with no confirmation dialog here.
            ShowViewModel<RemoveAppDataViewModel>();
        }
    }
}
