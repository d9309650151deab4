/*
 * Drives the onboarding screen where the user opts into fingerprint unlock for app start and for
 * remittances, using texts chosen by platform and device. Init loads a passphrase from the data
 * container, and the toggle commands write each choice straight into the user preferences service.
 * The confirm command then either moves on to OnBoardingSupportViewModel or, if app-start unlock
 * is on, first stores the passphrase in the keychain. The cancellation token source is shared
 * between that command and OnViewModelWillDisappear, so leaving the screen aborts a pending
 * keychain save.
 */
using System;
using System.Threading;

using MvvmCross.Core.ViewModels;

using DDBAC.Net;

using QuasaDex.Core.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Security.Core.Fingerprint;
using QuasaDex.Security.Core.Keychain;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	public class OnBoardingFingerprintSettingsViewModel : NMViewModel
	{
		private readonly IUserPreferencesService _userPreferencesService;
		private readonly INMFingerprintService _fingerprintService;
		private readonly IKeychainService _keychainService;
		private readonly IDataContainerService _dataContainerService;
		private readonly IExceptionReportingService _exceptionReportingService;
		private readonly INMAlertService _alertService;
		private readonly INMDeviceInfoService _deviceInfoService;
		private readonly INoTimeToUpdateQuasaDexNowService _noTimeToUpdateQuasaDexNowService;
		/// <summary>
		/// Set only by Init and read by SecuredPassphrase and by the keychain save, so Init has to
		/// run before the confirm command is used.
		/// </summary>
		private BACSecureString _passphrase;
		/// <summary>
		/// Non-null only while a keychain save is awaited; both the confirm command and
		/// OnViewModelWillDisappear reset it to null.
		/// </summary>
		private CancellationTokenSource _cancellationTokenSource;
		private bool _fingerprintAuthorizationDidFail;

		public OnBoardingFingerprintSettingsViewModel(IUserPreferencesService userPreferencesService, INMFingerprintService fingerprintService, IKeychainService keychainService, IDataContainerService dataContainerService, IExceptionReportingService exceptionReportingService, INMAlertService alertService, INMDeviceInfoService deviceInfoService, INoTimeToUpdateQuasaDexNowService noTimeToUpdateQuasaDexNowService)
		{
			_userPreferencesService = userPreferencesService;
			_fingerprintService = fingerprintService;
			_keychainService = keychainService;
			_dataContainerService = dataContainerService;
			_exceptionReportingService = exceptionReportingService;
			_alertService = alertService;
			_deviceInfoService = deviceInfoService;
			_noTimeToUpdateQuasaDexNowService = noTimeToUpdateQuasaDexNowService;
		}

		// ********************
		// * Public interface *
		// ********************

		public void Init(string passphraseKey)
		{
			// The boolean result of TryGetData is ignored, so _passphrase keeps whatever the call
			// leaves in the out parameter.
			_dataContainerService.TryGetData(passphraseKey, true, out _passphrase);
		}

		public override void OnViewModelWillAppear()
		{
			base.OnViewModelWillAppear();

			// IsFingerPrintHardwareSetupForUse is computed live from the fingerprint service and
			// has no setter of its own to raise a change, so bound views are told to re-read it
			// each time the screen appears.
			RaisePropertyChanged(() => IsFingerPrintHardwareSetupForUse);
		}

		public override void OnViewModelWillDisappear()
		{
			base.OnViewModelWillDisappear();

			// Cancelling here makes the awaited SaveAppUnlockPassword end with
			// OperationCanceledException, which the confirm command swallows before it resets both
			// toggles.
			if (_cancellationTokenSource != null)
			{
				_cancellationTokenSource.Cancel();
				_cancellationTokenSource = null;
			}
		}

		public BACSecureString SecuredPassphrase
		{
			get { return _passphrase; }
		}

		public string Title
		{
			get
			{
				// Each text property branches the same way: Android gets the droid key, iOS gets
				// the iphonex or ios key depending on DeviceIsIphoneX, and any other platform gets
				// an empty string.
				if (_deviceInfoService.Platform == NMPlatform.Android)
				{
					return NMResources.GetString("onboarding_fingerprint_settings_view_title_droid");
				}
				else if (_deviceInfoService.Platform == NMPlatform.iOS)
				{
					if (_noTimeToUpdateQuasaDexNowService.DeviceIsIphoneX)
					{
						return NMResources.GetString("onboarding_fingerprint_settings_view_title_iphonex");
					}
					else
					{
						return NMResources.GetString("onboarding_fingerprint_settings_view_title_ios");
					}
				}
				else
				{
					return string.Empty;
				}
			}
		}

		public string Description
		{
			get
			{
				// Order matters: unusable hardware gives the not-usable text on every platform,
				// and the empty string is reached only when the hardware is usable on a platform
				// other than Android or iOS.
				if (_deviceInfoService.Platform == NMPlatform.Android && IsFingerPrintHardwareSetupForUse)
				{
					return NMResources.GetString("onboarding_fingerprint_settings_view_description_droid");
				}
				else if (_deviceInfoService.Platform == NMPlatform.iOS && IsFingerPrintHardwareSetupForUse)
				{
					if (_noTimeToUpdateQuasaDexNowService.DeviceIsIphoneX)
					{
						return NMResources.GetString("onboarding_fingerprint_settings_view_description_iphonex");
					}
					else
					{
						return NMResources.GetString("onboarding_fingerprint_settings_view_description_ios");
					}
				}
				else if (!IsFingerPrintHardwareSetupForUse)
				{
					return NMResources.GetString("onboarding_fingerprint_settings_view_hardware_not_usable_description");
				}
				else
				{
					return string.Empty;
				}
			}
		}

		public string FingerprintAppStartTitle
		{
			get
			{
				if (_deviceInfoService.Platform == NMPlatform.Android)
				{
					return NMResources.GetString("onboarding_fingerprint_settings_view_option_app_unlock_droid");
				}
				else if (_deviceInfoService.Platform == NMPlatform.iOS)
				{
					if (_noTimeToUpdateQuasaDexNowService.DeviceIsIphoneX)
					{
						return NMResources.GetString("onboarding_fingerprint_settings_view_option_app_unlock_iphonex");
					}
					else
					{
						return NMResources.GetString("onboarding_fingerprint_settings_view_option_app_unlock_ios");
					}
				}
				else
				{
					return string.Empty;
				}
			}
		}

		public string FingerprintRemittanceTitle
		{
			get
			{
				if (_deviceInfoService.Platform == NMPlatform.Android)
				{
					return NMResources.GetString("onboarding_fingerprint_settings_view_option_remittance_droid");
				}
				else if (_deviceInfoService.Platform == NMPlatform.iOS)
				{
					if (_noTimeToUpdateQuasaDexNowService.DeviceIsIphoneX)
					{
						return NMResources.GetString("onboarding_fingerprint_settings_view_option_remittance_iphonex");
					}
					else
					{
						return NMResources.GetString("onboarding_fingerprint_settings_view_option_remittance_ios");
					}
				}
				else
				{
					return string.Empty;
				}
			}
		}

		public string ConfirmButtonTitle 
		{ 
			get { return NMResources.GetString("onboarding_fingerprint_settings_view_confirm_button_text"); } 
		} 

		/// <summary>
		/// True only for AvailableAndUsable; any other hardware state counts as not ready.
		/// </summary>
		public bool IsFingerPrintHardwareSetupForUse
		{ 	 
			get { return _fingerprintService.FingerprintHardwareState == NMFingerprintHardwareState.AvailableAndUsable; } 
 
		} 

		public bool IsFingerPrintAppLoginEnabled 
		{ 
			get { return _userPreferencesService.ShouldUseFingerprintForAppStart; } 

			// Writing through to the preferences service means the choice is stored as soon as it
			// is toggled, before the confirm command runs.
			private set 
			{ 
                _userPreferencesService.ShouldUseFingerprintForAppStart = value;

                RaisePropertyChanged("IsFingerPrintAppLoginEnabled");
			} 
		} 

		public bool IsFingerPrintRemittanceEnabled 
		{ 
			get { return _userPreferencesService.ShouldUseFingerprintForRemittances; } 

			private set
			{
				_userPreferencesService.ShouldUseFingerprintForRemittances = value;

				RaisePropertyChanged("IsFingerPrintRemittanceEnabled");
			} 
		} 

		/// <summary>
		/// Public setter with change notification, so the view can observe and clear the failure
		/// flag.
		/// </summary>
		public bool FingerprintAuthorizationDidFail 
		{ 
			get { return _fingerprintAuthorizationDidFail; } 

			set 
			{ 
				_fingerprintAuthorizationDidFail = value;

				RaisePropertyChanged("FingerprintAuthorizationDidFail");
			} 
		} 

        public IMvxCommand ConfirmFingerprintCommand
        {
            get
            {
                // A new command instance is built on every read of the property.
                return new MvxCommand(
                    async () =>
                    {
                        if (IsFingerPrintAppLoginEnabled)
                        {
                            // Stored in the field so that OnViewModelWillDisappear can cancel this
                            // save.
                            _cancellationTokenSource = new CancellationTokenSource();

                            bool passwordSaved = false;

                            try
                            {
                                // Any exception here, including one thrown while turning the
                                // passphrase into a plain string, goes to one of the catch blocks
                                // below and leaves passwordSaved false.
                                await _keychainService.SaveAppUnlockPassword(_passphrase.GetPlainString(), _cancellationTokenSource.Token);

                                passwordSaved = true;
                            }
                            catch (NMKeychainAccessException)
                            {
                                // A keychain access failure is shown to the user as an alert and
                                // is not sent to exception reporting.
                                FingerprintAuthorizationDidFail = true;

                                _alertService.ShowInfoAlert(Title: NMResources.GetString("onboarding_fingerprint_settings_alert_keychain_access_exception_title"), Text: NMResources.GetString("onboarding_fingerprint_settings_alert_keychain_access_exception_message"), NeutralButtonText: "OK");
                            }
                            catch (OperationCanceledException)
                            {
                                // nothing to do
                            }
                            catch (Exception ex)
                            {
                                // Any other error is reported but no alert is shown, unlike the
                                // keychain case above.
                                FingerprintAuthorizationDidFail = true;

                                _exceptionReportingService.ReportException(exception : ex);
                            }

                            // Cleared on every outcome so that a later disappear does not cancel a
                            // source that is already finished.
                            _cancellationTokenSource = null;

                            if (passwordSaved)
                            {
                                // A saved unlock password goes with locking the app immediately,
                                // and only then does navigation go on.
                                _userPreferencesService.AppLockMode = AppLockTimeType.Immediately;

                                ShowViewModel<OnBoardingSupportViewModel>();
                            }
                            else
                            {
                                // Failure, including cancellation, turns off both fingerprint
                                // options in the stored preferences and keeps the user on this
                                // screen. For example, a keychain access failure leaves both
                                // toggles off with the alert shown.
                                IsFingerPrintAppLoginEnabled = false;
                                IsFingerPrintRemittanceEnabled = false;
                            }
                        }
                        else
                        {
                            // With app-start unlock off, nothing is written to the keychain, even
                            // if remittance unlock is on.
                            ShowViewModel<OnBoardingSupportViewModel>();
                        }
                    });
            }
        }

		public IMvxCommand ToggleFingerprintAppLoginCommand
		{
			get
			{
				// The bound view passes the new switch state, which goes through the private
				// setter to the preferences service and raises the change.
				return new MvxCommand<bool>(
					(enabled) =>
					{
						IsFingerPrintAppLoginEnabled = enabled;
					});
			}
		}

		public IMvxCommand ToggleFingerprintRemittanceCommand
		{
			get
			{
				return new MvxCommand<bool>(
					(enabled) =>
					{
						IsFingerPrintRemittanceEnabled = enabled;
					});

			}
		}
	}
}
