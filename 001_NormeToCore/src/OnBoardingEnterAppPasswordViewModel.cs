/*
 * Runs an onboarding screen where the user picks an app password and types it twice. The two
 * setters wrap each input in a BACSecureString and raise change notifications for every derived
 * rule property, so the view re-reads length, character-class, match and CanSetPassword after each
 * keystroke. SetAppPasswordCommand checks those rules, creates the master key from the password,
 * runs migration, marks setup complete and unlocks the app. It then navigates to fingerprint
 * settings or to the support screen. ValidationRunning is shared between the command and the view
 * to block re-entry while this async work is pending.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using DDBAC.Net;
using MvvmCross.Core.ViewModels;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;
using QuasaDex.Security.Core.Fingerprint;

namespace NormeTo.Core
{
	public class OnBoardingEnterAppPasswordViewModel : NMViewModel
	{

		#region Fields

		// Inter process communication
		private readonly IMasterKeyService masterKeyService;
		private readonly IUserPreferencesService userPreferencesService;
		private readonly IAppLockService appLockService;
		private readonly INMFingerprintService fingerprintService;
		private readonly IDataContainerService dataContainerService;
		private readonly IMigrationService migrationService;
		private readonly IExceptionReportingService exceptionReportingService;

		// Hardware
		private readonly INMDeviceInfoService deviceInfoService;

		// Alerts
		private readonly INMAlertService alertService;

		// Class variables
		private BACSecureString newPassword;
		/// <summary>
		/// Both secure strings are assigned only by the NewPassword and NewPasswordValidation
		/// setters, and each assignment replaces the whole instance.
		/// </summary>
		private BACSecureString newPasswordValidation;
		private bool keyboardVisible;

		/// <summary>
		/// Set for the whole run of the async command so a second tap returns at once instead of
		/// starting a parallel key creation.
		/// </summary>
		private bool validationRunning;

		#endregion

		#region Constructors

		public OnBoardingEnterAppPasswordViewModel(
			IMasterKeyService masterKeyService,
			IUserPreferencesService userPreferencesService,
			IAppLockService appLockService,
			INMFingerprintService fingerprintService,
			IDataContainerService dataContainerService,
			IMigrationService migrationService,
			IExceptionReportingService exceptionReportingService,
			INMDeviceInfoService deviceInfoService,
			INMAlertService alertService)
		{

			// Inter process communication
			this.masterKeyService = masterKeyService;
			this.userPreferencesService = userPreferencesService;
			this.appLockService = appLockService;
			this.fingerprintService = fingerprintService;
			this.dataContainerService = dataContainerService;
			this.migrationService = migrationService;
			this.exceptionReportingService = exceptionReportingService;

			// Hardware
			this.deviceInfoService = deviceInfoService;

			// Alerts
			this.alertService = alertService;
		}

		#endregion

		#region Properties

		public string Title
		{
			get { return NMResources.GetString("onboarding_enter_app_password_view_title"); }
		}

		public string Description
		{
			get { return NMResources.GetString("onboarding_enter_app_password_view_description"); }
		}

		public string NewPasswordHint
		{
			get { return NMResources.GetString("onboarding_enter_app_password_view_new_password_hint"); }
		}

		public string NewPasswordValidationHint
		{
			get { return NMResources.GetString("onboarding_enter_app_password_view_new_password_validation_hint"); }
		}

		public string PasswordInstruction
		{
			get { return NMResources.GetString("onboarding_enter_app_password_view_password_instruction"); }
		}

		public string NewPassword
		{
			get { return newPassword.ToPlainString(); }
			set
			{
				newPassword = new BACSecureString(value);

				RaisePropertyChanged("NewPassword");

				// These properties all read NewPassword on each get, so they must be re-announced
				// whenever it changes.
				RaisePropertyChanged(() => NewPasswordHasMinimumLength);
				RaisePropertyChanged(() => NewPasswordContainsUpperCaseLetters);
				RaisePropertyChanged(() => NewPasswordContainsLowerCaseLetters);
				RaisePropertyChanged(() => NewPasswordContainsNumbers);
				RaisePropertyChanged(() => NewPasswordContainsSpecialCharacters);
				RaisePropertyChanged(() => NewPasswordMeetsComplexityRequirements);
				// The match state depends on both fields, so it is raised from either setter.
				RaisePropertyChanged(() => NewPasswordValidationIsEqual);
				RaisePropertyChanged(() => CanSetPassword);
			}
		}

		public string NewPasswordValidation
		{
			get { return newPasswordValidation.ToPlainString(); }
			set
			{
				newPasswordValidation = new BACSecureString(value);

				RaisePropertyChanged("NewPasswordValidation");

				// Only the match state and CanSetPassword read the validation field, so the class
				// and length checks are not raised here.
				RaisePropertyChanged(() => NewPasswordValidationIsEqual);
				RaisePropertyChanged(() => CanSetPassword);
			}
		}

		public int NewPasswordMinimumLength
		{
			// Fixed at 8; NewPasswordHasMinimumLength compares against this value.
			get { return 8; }
		}

		public bool NewPasswordHasMinimumLength
		{
			get
			{
				string password = NewPassword;

				// A null or empty password never meets the length rule.
				if (string.IsNullOrEmpty(password)) {
					return false;
				}

				return password.Length >= NewPasswordMinimumLength;
			}
		}

		public bool NewPasswordContainsUpperCaseLetters
		{
			get { return NewPassword.ContainsUpperCaseLetters(); }
		}

		public bool NewPasswordContainsLowerCaseLetters
		{
			get { return NewPassword.ContainsLowerCaseLetters(); }
		}

		public bool NewPasswordContainsNumbers
		{
			get { return NewPassword.ContainsNumbers(); }
		}

		public bool NewPasswordContainsSpecialCharacters
		{
			get { return NewPassword.ContainsSpecialCharacters(); }
		}

		public bool NewPasswordMeetsComplexityRequirements
		{
			get
			{
				int validatedPasswordClasses = 0;

				if (NewPasswordContainsUpperCaseLetters) {
					validatedPasswordClasses++;
				}

				if (NewPasswordContainsLowerCaseLetters) {
					validatedPasswordClasses++;
				}

				if (NewPasswordContainsNumbers) {
					validatedPasswordClasses++;
				}

				if (NewPasswordContainsSpecialCharacters) {
					validatedPasswordClasses++;
				}

				// Length gates everything: a 7-character password fails even with all four
				// classes. With 8 or more characters, two matched classes return false and three
				// or four return true.
				if (NewPasswordHasMinimumLength) {
					return validatedPasswordClasses >= 3;
				}

				return false;
			}
		}

		public bool NewPasswordValidationIsEqual
		{
			get
			{
				string password = NewPassword;
				string passwordValidation = NewPasswordValidation;

				if (string.IsNullOrEmpty(password) || string.IsNullOrEmpty(passwordValidation)) {
					return false;
				}

				// String.Equals(string) is an ordinal, case-sensitive comparison, so passwords
				// differing only in letter case do not match.
				return passwordValidation.Equals(password);
			}
		}

		public bool IsKeyboardVisible
		{
			get
			{
				// On phones the getter reports true no matter what the setter stored.
				if (deviceInfoService.FormFactor == NMFormFactor.Phone) {
					return true;
				}

				return keyboardVisible;
			}
			set
			{
				keyboardVisible = value;

				RaisePropertyChanged("IsKeyboardVisible");
			}
		}

		public bool CanSetPassword
		{
			get
			{
				// Both rules must hold: a compliant password with a mismatched confirmation still
				// cannot be set.
				if (NewPasswordMeetsComplexityRequirements && NewPasswordValidationIsEqual) {
					return true;
				}

				return false;
			}
		}

		public bool ValidationRunning
		{
			get { return validationRunning; }
			set
			{
				validationRunning = value;

				RaisePropertyChanged("ValidationRunning");
			}
		}
		#endregion

		#region Commands

		public IMvxCommand SetAppPasswordCommand
		{
			get {
				// The getter builds a new MvxCommand on each access; the shared ValidationRunning
				// flag still guards concurrent runs.
				return new MvxCommand(async() =>
				{
					if (ValidationRunning) {
						return;
					}
					ValidationRunning = true;

					if(!CanSetPassword) {
						// When complexity passes but CanSetPassword fails, the only remaining
						// cause is a mismatch or an empty confirmation, so the mismatch alert is
						// shown.
						if(NewPasswordMeetsComplexityRequirements) {
							alertService.ShowInfoAlert(
								NMResources.GetString("onboarding_enter_app_password_view_password_invalid_alert_title_password_validation_not_equal"),
								NMResources.GetString("onboarding_enter_app_password_view_password_invalid_alert_message_password_validation_not_equal"));
						}
						else {
							alertService.ShowInfoAlert(
								NMResources.GetString("onboarding_enter_app_password_view_password_invalid_alert_title"),
								NMResources.GetString("onboarding_enter_app_password_view_password_invalid_alert_message"));
						}

						// Cleared before returning so the user can correct the input and try
						// again.
						ValidationRunning = false;
						return;
					}

					try {
						// The master key is created before migration runs; if either throws, the
						// exception is reported, the flag is cleared, and setup is not marked
						// complete.
						await masterKeyService.CreateMasterKey(newPassword);

						await migrationService.Migrate();
					}
					catch (Exception e) {
						ValidationRunning = false;
						exceptionReportingService.ReportException(e);
						return;
					}

					//Complete the setup process
					userPreferencesService.IsAppSetupComplete = true;
					// Reached only after both awaits succeed, so the app is marked set up and
					// unlocked only once a master key exists.
					appLockService.UnlockAndResetAppLockTimer();

					// Any hardware state other than NotAvailable leads to the fingerprint screen.
					if (fingerprintService.FingerprintHardwareState != NMFingerprintHardwareState.NotAvailable) {
						//Setup fingerprint service
						Guid guid = Guid.NewGuid();
						// The password is stored under a fresh random key, and only that key
						// string is passed as the newPasswordDataKey navigation parameter.
						string guidString = guid.ToString();

						//Save temp key
						dataContainerService.SaveData(guidString, newPassword);

						//Requesting finterprint enable
						ShowViewModel<OnBoardingFingerprintSettingsViewModel>(new { newPasswordDataKey = guidString });
					}
					else {
						//Show on-boarding support
						ShowViewModel<OnBoardingSupportViewModel>();
					}

					// Cleared only after navigation has been requested, so the button stays
					// blocked until then.
					ValidationRunning = false;
				});
			}
		}

		#endregion

	}

}
