/*
 * Starts phone calls and dialer sessions, all behind a device-capability check. The two hotline
 * methods read their number from the configuration service and pass localized confirmation texts
 * to StartPhoneCall. StartPhoneCall either places the call at once or defers it to the confirm
 * action of a confirmation alert. Placing a call strips spaces before handing the number to the
 * MvvmCross phone-call task. Opening the dialer and deciding whether calls are supported are both
 * left to the platform subclass through the two abstract members.
 */
using MvvmCross.Plugins.PhoneCall;
using QuasaDex.Misc.Core.Alerts;
using System;
using NormeTo.Core;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
    public abstract class AbstractPhoneCallService : IPhoneCallService
    {
        private readonly IConfigurationService _configurationService;
        private readonly INMAlertService _alertService;
        private readonly IMvxPhoneCallTask _phoneCallTask;

        public AbstractPhoneCallService(IConfigurationService configurationService, INMAlertService alertService, IMvxPhoneCallTask phoneCallTask)
        {
            _configurationService = configurationService;
            _alertService = alertService;
            _phoneCallTask = phoneCallTask;
        }

        public void StartPhoneCallWithDravavanHotline(bool askForUserConfirmation)
        {
            StartPhoneCall(_configurationService.DravavanHotlinePhoneNumber, askForUserConfirmation, NMResources.GetString("phone_confirmation_title"), NMResources.GetString("phone_confirmation_message"), NMResources.GetString("phone_confirmation_button_confirm"), NMResources.GetString("phone_confirmation_button_decline"));
        }

        public void StartPhoneCallWithForeignCountriesDravavanHotline(bool askForUserConfirmation)
        {
            StartPhoneCall(_configurationService.DravavanForeignCountriesHotlinePhoneNumber, askForUserConfirmation, NMResources.GetString("phone_confirmation_title"), NMResources.GetString("phone_confirmation_message"), NMResources.GetString("phone_confirmation_button_confirm"), NMResources.GetString("phone_confirmation_button_decline"));
        }

        public void StartPhoneCall(string number, bool askForUserConfirmation, string title, string message, string confirm, string decline)
        {
            // The capability check runs before the number check, so an unsupported device shows
            // the alert even when the number is null or empty.
            if (!SupportsPhoneCalls())
            {
                _alertService.ShowInfoAlert(NMResources.GetString("support_view_no_call_available_alert_title"), NMResources.GetString("support_view_no_call_available_alert_message"), "OK", null, null);
                return;
            }
            // A null or empty number ends the call silently, with no alert.
            if (string.IsNullOrEmpty(number))
            {
                return;
            }

            if (askForUserConfirmation)
            {
                // PlaceCall runs only from the confirm callback; declining does nothing, because
                // its action is null.
                _alertService.ShowConfirmationAlert(title, message, confirm, decline, () => PlaceCall(number), null, null, null);
            }
            else
            {
                PlaceCall(number);
            }
        }

        private void PlaceCall(string number)
        {
            // Only plain spaces are removed: "0800 123 456" becomes "0800123456".
            number = number.Replace(" ", "");
            _phoneCallTask.MakePhoneCall(string.Empty, number);
        }

        /// <summary>
        /// Applies the same capability and empty-number guards as StartPhoneCall, but never asks
        /// for confirmation and leaves the dialing to the subclass.
        /// </summary>
        public void StartDialPhoneNumber(string number)
        {
            if (!SupportsPhoneCalls())
            {
                _alertService.ShowInfoAlert(NMResources.GetString("support_view_no_call_available_alert_title"), NMResources.GetString("support_view_no_call_available_alert_message"), "OK", null, null);
                return;
            }

            if (string.IsNullOrEmpty(number))
            {
                return;
            }

            DialPhoneNumber(number);
        }

        protected abstract void DialPhoneNumber(string number);
        public abstract bool SupportsPhoneCalls();
    }
}
