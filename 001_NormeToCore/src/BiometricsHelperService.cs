using System;
using System.Threading.Tasks;
using QuasaDex.Security.Core.Fingerprint;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
    /// <summary>
    /// Helper service for fingerprint and app password authentication. 
    /// Depending on what the user has access to it encapsulates the process of switching between these two and calling them.
    /// </summary>
    public class BiometricsHelperService : IBiometricsHelperService
    {
        /// <summary>
        /// Fingerprint service reference.
        /// </summary>
        readonly INMFingerprintService _nmFingerprintService;
        /// <summary>
        /// Keychain service reference.
        /// </summary>
        readonly IKeychainService _keychainService;
        /// <summary>
        /// User preferences service reference.
        /// </summary>
        readonly IUserPreferencesService _userPreferencesService;
        /// <summary>
        /// Credentials service reference.
        /// </summary>
        readonly ICredentialsService _credentialsService;
        /// <summary>
        /// Alert service reference.
        /// </summary>
        readonly INMAlertService _alertService;
        /// <summary>
        /// Flag indicating if fingerprint decryption error ocurred.
        /// </summary>
        bool _fingerprintDecryptionFailed;

        /// <summary>
        /// Initializer for the service.
        /// </summary>
        /// <param name="nmFingerprintService">Fingerprint service reference.</param>
        /// <param name="keychainService">Keychain service reference.</param>
        /// <param name="userPreferencesService">User preferences service reference.</param>
        /// <param name="credentialsService">Credentials service reference.</param>
        /// <param name="alertService">Alert service reference.</param>
        public BiometricsHelperService(INMFingerprintService nmFingerprintService, IKeychainService keychainService, IUserPreferencesService userPreferencesService, ICredentialsService credentialsService, INMAlertService alertService)
        {
            _nmFingerprintService = nmFingerprintService;
            _keychainService = keychainService;
            _userPreferencesService = userPreferencesService;
            _credentialsService = credentialsService;
            _alertService = alertService;
        }

        /// <summary>
        /// Determines whether Biometrics is configured and usable.
        /// </summary>
        /// <returns><c>true</c> if this instance is configured and usable; otherwise, <c>false</c>.</returns>
        public bool IsFingerprintConfiguredAndUsable()
        {
            // Fingerprint is usable only if all of these hold: the user opted in, the hardware is
            // available and usable, and the keychain can be accessed.
            if (!_userPreferencesService.ShouldUseFingerprintForAppStart || _nmFingerprintService.FingerprintHardwareState != NMFingerprintHardwareState.AvailableAndUsable || !_keychainService.CanAccessKeychain)
            {
                return false;
            }

            // Even then, an earlier decryption failure blocks fingerprint use. The flag stays set
            // until SetFingerPrintDecryptionFailed(false) is called.
            return !_fingerprintDecryptionFailed;
        }

        /// <summary>
        /// Determines whether Biometrics is configured but not usable.
        /// </summary>
        /// <returns><c>true</c> if this instance is configured but not usable; otherwise, <c>false</c>.</returns>
        public bool IsFingerprintConfiguredButNotUsable()
        {
            // This is true only when the user opted in but one of the other checks fails. If the
            // user never opted in, it is always false.
            if (_userPreferencesService.ShouldUseFingerprintForAppStart)
            {
                if (!IsFingerprintConfiguredAndUsable())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Determines if fingerprint decryption failed.
        /// </summary>
        /// <returns><c>true</c> if this instance is fingerprint decryption failed; otherwise, <c>false</c>.</returns>
        public bool IsFingerPrintDecryptionFailed()
        {
            return _fingerprintDecryptionFailed;
        }

        /// <summary>
        /// Sets the fingerprint decryption failed flag.
        /// </summary>
        /// <param name="value">Value.</param>
        public void SetFingerPrintDecryptionFailed(bool value)
        {
            _fingerprintDecryptionFailed = value;
        }

        /// <summary>
        /// Gets the description for the reason that the fingerprint is not usable.
        /// </summary>
        /// <returns>The fingerprint configured but not usable description.</returns>
        public string GetFingerprintConfiguredButNotUsableDescription()
        {
            if (IsFingerprintConfiguredButNotUsable())
            {
                // The order decides which reason is shown when several apply: hardware first, then
                // keychain, then decryption failure.
                if (_nmFingerprintService.FingerprintHardwareState == NMFingerprintHardwareState.AvailableButNotUsable)
                {
                    return NMResources.GetString("app_unlock_view_fingerprint_unusable_description");
                }
                else if (!_keychainService.CanAccessKeychain)
                {
                    return NMResources.GetString("app_unlock_view_keychain_not_accessible_description");
                }
                else if (_fingerprintDecryptionFailed)
                {
                    return NMResources.GetString("app_unlock_view_keychain_value_not_accessible_description");
                }
            }

            // Also returned when none of the listed reasons matches, for example a hardware state
            // other than AvailableButNotUsable.
            return string.Empty;
        }

        /// <summary>
        /// Asks the user to authenticate by typing the App Password.
        /// </summary>
        /// <returns>The user to authenticate by app password.</returns>
        /// <param name="hintText">Hint text.</param>
        public async Task<bool> AskUserToAuthenticateByAppPassword(string hintText)
        {
            // Every case below overwrites this initial value.
            var authenticated = true;

            switch (await _credentialsService.AskUserToAuthenticateByAppPassword(hintText))
            {
                case AppPasswordAuthenticationResult.NotAuthenticated:
                    // Only a wrong password shows an alert.
                    _alertService.ShowInfoAlert(NMResources.GetString("security_view_alert_wrong_app_password_title"), NMResources.GetString("security_view_alert_wrong_app_password_message"), "OK", null, null);
                    authenticated = false;
                    break;
                case AppPasswordAuthenticationResult.Authenticated:
                    authenticated = true;
                    break;
                // Any other result, such as the user cancelling, returns false without an alert.
                default:
                    authenticated = false;
                    break;
            }

            return authenticated;
        }
    }
}
