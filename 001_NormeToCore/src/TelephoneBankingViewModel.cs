/*
 * Shows the telephone banking topics from the process service as a bindable list and starts a
 * phone call for a topic the user picks. Start, and each TelephoneBankingUserOptionsChanged
 * message, rebuild the list by merging every status topic with the user's stored consent options
 * and attaching the shared commands. Starting a call checks phone support, a warning counter and
 * missing consents, builds a flags bitmask, may require fingerprint authorization, then asks the
 * service for the digits on the main thread and dials them. Messenger subscriptions are made on
 * appear and removed on disappear, which also cancels a running fingerprint request through the
 * shared cancellation token source.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using DDBAC.Net;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Core;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;
using QuasaDex.Security.Core;
using QuasaDex.Security.Core.Fingerprint;

namespace NormeTo.Core
{
    public class TelephoneBankingViewModel : BaseTanChallengeViewModel
    {
        private readonly ITelephoneBankingProcessService _telephoneBankingProcessService;

        private readonly IExceptionReportingService _exceptionReportingService;

        private readonly IBiometricsHelperService _biometricsHelperService;

        private readonly INMFingerprintService _nmFingerprintService;

        private readonly IPhoneCallService _phoneCallService;

        private readonly IMvxMainThreadDispatcher _mainThreadDispatcher;

        private readonly INMAlertService _alertService;

        private readonly IMvxMessenger _mvxMessenger;

        private readonly INMDeviceInfoService _deviceInfoService;

        private MvxSubscriptionToken _goToPaymentAuthenticationViewMessageToken;

        private MvxSubscriptionToken _telephoneBankingUserOptionsChangedMessageToken;

        private readonly IUserPreferencesService _userPreferencesService;

        /// <summary>
        /// Non-null only while RequestFingerprintAuthorization is running, so
        /// OnViewModelWillDisappear can cancel a fingerprint prompt that is still pending.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        private IList<TelephoneBankingViewItem> _items;

        public TelephoneBankingViewModel(ITelephoneBankingProcessService telephoneBankingProcessService, IChallengeProcessService challengeProcessService, IExceptionReportingService exceptionReportingService, IMvxMessenger messenger, INMDeviceInfoService deviceInfoService, IBiometricsHelperService biometricsHelperService, INMFingerprintService nmFingerprintService, IPhoneCallService phoneCallService, IMvxMainThreadDispatcher mainThreadDispatcher, INMAlertService alertService, IUserPreferencesService userPreferencesService) : base(challengeProcessService)
        {
            _telephoneBankingProcessService = telephoneBankingProcessService;
            _exceptionReportingService = exceptionReportingService;
            _biometricsHelperService = biometricsHelperService;
            _nmFingerprintService = nmFingerprintService;
            _phoneCallService = phoneCallService;
            _mainThreadDispatcher = mainThreadDispatcher;
            _mvxMessenger = messenger;
            _deviceInfoService = deviceInfoService;
            _alertService = alertService;
            _userPreferencesService = userPreferencesService;
        }

        /// <summary>
        /// GetTelephoneBankingViewItems catches its own exceptions, so this await always completes
        /// with a list, which is empty when loading fails.
        /// </summary>
        public async override void Start()
        {
            base.Start();

            await FetchTelephoneBankingStatusTopics();
        }

        public override void OnViewModelWillDisappear()
        {
            base.OnViewModelWillDisappear();

            // Cancels a pending fingerprint prompt. If the cancellation surfaces as an exception,
            // RequestFingerprintAuthorization turns it into false.
            _cancellationTokenSource?.Cancel();
            _cancellationTokenSource = null;

            // Each token is nulled after unsubscribing so a repeated disappear does nothing.
            // Appear then creates fresh subscriptions, which keeps one active subscription per
            // message type while the view is shown.
            if (_goToPaymentAuthenticationViewMessageToken != null)
            {
                _mvxMessenger.Unsubscribe<TelephoneBankingDissentStatusReceived>(_goToPaymentAuthenticationViewMessageToken);
                _goToPaymentAuthenticationViewMessageToken = null;
            }

            if (_telephoneBankingUserOptionsChangedMessageToken != null)
            {
                _mvxMessenger.Unsubscribe<TelephoneBankingUserOptionsChanged>(_telephoneBankingUserOptionsChangedMessageToken);
                _telephoneBankingUserOptionsChangedMessageToken = null;
            }
        }

        public override void OnViewModelWillAppear()
        {
            base.OnViewModelWillAppear();

            // A received dissent status leaves this screen: on iOS the view model closes itself;
            // on other platforms a GoToPreviousViewMessage asks for back navigation. GoToDashboard
            // uses the same logic.
            _goToPaymentAuthenticationViewMessageToken = _mvxMessenger.Subscribe<TelephoneBankingDissentStatusReceived>(_ =>
            {
                if(_deviceInfoService.Platform == NMPlatform.iOS)
                {
                    Close(this);
                    return;
                }
                _mvxMessenger.Publish(new GoToPreviousViewMessage(this));
            });

            // Reloads the whole list so the selected flags on each item match the options just
            // stored.
            _telephoneBankingUserOptionsChangedMessageToken = _mvxMessenger.Subscribe<TelephoneBankingUserOptionsChanged>(async _ => await FetchTelephoneBankingStatusTopics());
        }

        public IList<TelephoneBankingViewItem> Items
        {
            get
            {
                return _items;
            }
            set
            {
                _items = value;
                // The list is replaced as a whole rather than changed in place, so this
                // notification is what refreshes the bound view.
                RaisePropertyChanged(() => Items);
            }
        }

        public string NavbarTitle => NMResources.GetString("more_view_telephone_banking_item_title");

        /// <summary>
        /// These getters build a new MvxCommand on every read, so every item created in
        /// GetTelephoneBankingViewItems gets its own instance. All of them call the same handler,
        /// with the item passed as the command parameter.
        /// </summary>
        public IMvxCommand InitiateTelephoneBankingCommand => new MvxCommand<TelephoneBankingViewItem>(InitiateTelephoneBanking);

        public IMvxCommand ChangeUserSelectedOptionCommand => new MvxCommand<TelephoneBankingViewItem>(ChangeUserSelectedOptionPreferences);

        public IMvxCommand ShowCallRecordingInfoDialogCommand => new MvxCommand(ShowCallRecordingInfoDialog);

        public IMvxCommand ShowSchufaConsentInfoDialogCommand => new MvxCommand(ShowSchufaConsentInfoDialog);

        /// <summary>
        /// Runs on the main thread through the dispatcher, because InitiateTelephoneBanking may
        /// resume on another thread after ConfigureAwait(false). TanChallengeCallback from the base
        /// class is passed so the service can raise a TAN challenge. Exceptions are reported inside
        /// the lambda so they do not escape it.
        /// </summary>
        private void CallTelephoneBanking(string phoneNumber, string serviceId, int flags)
        {
            _mainThreadDispatcher.RequestMainThreadAction(async () => 
            {
                try
                {
                    string digits = await _telephoneBankingProcessService.GetDigitsToCallAsync(phoneNumber, serviceId, flags, TanChallengeCallback);

                    _phoneCallService.StartDialPhoneNumber(digits);
                }
                catch (Exception ex)
                {
                    _exceptionReportingService.ReportException(ex, true, null);
                }
            });
        }

        /// <summary>
        /// Items is assigned once, after the full list has been built.
        /// </summary>
        private async Task FetchTelephoneBankingStatusTopics()
        {
            Items = await GetTelephoneBankingViewItems();
        }

        /// <summary>
        /// A null or empty topic list gives an empty list. On an exception the failure is reported
        /// and the items added so far are returned, so the result can be partial.
        /// </summary>
        private async Task<IList<TelephoneBankingViewItem>> GetTelephoneBankingViewItems()
        {
            IList<TelephoneBankingViewItem> items = new List<TelephoneBankingViewItem>();

            try
            {
                IList<TelephoneBankingStatusTopic> telephoneBankingStatusTopics = await _telephoneBankingProcessService.GetTelephoneBankingStatusTopics(TanChallengeCallback);
            
                if (telephoneBankingStatusTopics != null && telephoneBankingStatusTopics.Count > 0)
                {
                    foreach (var telephoneBankingStatusTopic in telephoneBankingStatusTopics)
                    {
                        // The stored options are looked up one topic at a time, so N topics cost N
                        // sequential awaits.
                        var userSelectedOptions = await _telephoneBankingProcessService.GetUserSelectedTelephoneBankingTopicOptionsAsync(telephoneBankingStatusTopic.TopicId);

                        items.Add(new TelephoneBankingViewItem
                        {
                            TopicId = telephoneBankingStatusTopic.TopicId,
                            Title = telephoneBankingStatusTopic.Name,
                            PhoneNumber = telephoneBankingStatusTopic.Number,
                            Info = telephoneBankingStatusTopic.Info,
                            ServiceId = telephoneBankingStatusTopic.ServiceId,
                            ShouldShowSchufa = telephoneBankingStatusTopic.RequiredSchufaConsent,
                            ShouldShowCallRecording = telephoneBankingStatusTopic.RequiredCallRecording,
                            StartCallCommand = InitiateTelephoneBankingCommand,
                            ShowCallRecordingInfoCommand = ShowCallRecordingInfoDialogCommand,
                            ShowShufaConsentInfoCommand = ShowSchufaConsentInfoDialogCommand,
                            IsSchufaSelected = userSelectedOptions.IsSchufaConsentAccepted,
                            IsCallRecordingSelected = userSelectedOptions.IsCallRecordingAccepted,
                            ChangeUserSelectedOptionCommand = ChangeUserSelectedOptionCommand
                        });
                    }
                }
            }
            catch (InternetConnectionNotAvailableException ex)
            {
                // With no connection, the confirm action of the report leaves this screen through
                // GoToDashboard.
                _exceptionReportingService.ReportInternetConnectionNotAvailableExceptionWithConfirmAction(ex, () => GoToDashboard(), true);
            }
            catch (Exception ex)
            {
                _exceptionReportingService.ReportException(ex, true, null);
            }

            return items;
        }

        /// <summary>
        /// Leaves the screen: iOS closes this view model, and other platforms publish
        /// GoToPreviousViewMessage.
        /// </summary>
        private void GoToDashboard()
        {
            if(_deviceInfoService.Platform == NMPlatform.iOS)
            {
                Close(this);
                return;
            }
            _mvxMessenger.Publish(new GoToPreviousViewMessage(this));
        }

        /// <summary>
        /// The handler is async void and is called from a command, so nothing awaits it.
        /// </summary>
        private async void InitiateTelephoneBanking(TelephoneBankingViewItem item)
        {
            if (!_phoneCallService.SupportsPhoneCalls())
            {
                _alertService.ShowInfoAlert(NMResources.GetString("support_view_no_call_available_alert_title"),
                                            NMResources.GetString("support_view_no_call_available_alert_message"),
                                            "OK");
                return;
            }

            // The warning repeats while the stored counter is below the maximum. With a maximum of
            // 2, counter values 0 and 1 show it and 2 does not.
            bool shouldShowWarning = _userPreferencesService.TelephoneBankingWarningShowedTimes < TelephoneBankingConstants.MaximumNumberOfTimesWarningShouldBeShown;
            bool isCallRecordingMissing = item.ShouldShowCallRecording && !item.IsCallRecordingSelected;
            bool isSchufaConsentMissing = item.ShouldShowSchufa && !item.IsSchufaSelected;

            // The counter is incremented whenever the warning screen opens, even when only a
            // missing consent triggered it. No call is started here, so the user must tap again
            // after returning.
            if (shouldShowWarning || isSchufaConsentMissing || isCallRecordingMissing)
            {
                _userPreferencesService.TelephoneBankingWarningShowedTimes++;
                ShowViewModel<TelephoneBankingOptionsWarningViewModel>(new { topicId = item.TopicId });
                return;
            }

            // Bitmask passed to the service: bit value 1 for Schufa consent and 2 for call
            // recording. Both selected gives 3, and only recording gives 2.
            int flags = 0;

            if (item.IsSchufaSelected)
            {
                flags |= 1;
            }

            if (item.IsCallRecordingSelected)
            {
                flags |= 2;
            }

            // Without a configured, usable fingerprint, the call starts with no extra
            // authorization.
            if (!_biometricsHelperService.IsFingerprintConfiguredAndUsable())
            {
                CallTelephoneBanking(item.PhoneNumber, item.ServiceId, flags);
                return;
            }

            // A false result covers a denied or failed fingerprint and any exception, since
            // RequestFingerprintAuthorization maps every exception to false.
            if (await RequestFingerprintAuthorization().ConfigureAwait(false))
            {
                CallTelephoneBanking(item.PhoneNumber, item.ServiceId, flags);
            }
            else
            {
                _alertService.ShowInfoAlert(NMResources.GetString("telephone_banking_view_authentication_fail_title"),
                                            NMResources.GetString("telephone_banking_view_authentication_fail_message"),
                                            "OK");
            }
        }

        /// <summary>
        /// Saves the item's current checkbox states as the topic's stored options. The returned
        /// task is not awaited, so the handler returns before the save finishes.
        /// </summary>
        private void ChangeUserSelectedOptionPreferences(TelephoneBankingViewItem item)
        {
            var userSelectedOptions = new UserSelectedTelephoneBankingTopicOptions(item.TopicId) 
            { 
                IsSchufaConsentAccepted = item.IsSchufaSelected,
                IsCallRecordingAccepted = item.IsCallRecordingSelected
            };

            _telephoneBankingProcessService.SetUserSelectedTelephoneBankingTopicOptionsAsync(userSelectedOptions);
        }

        private void ShowCallRecordingInfoDialog()
        {
            _alertService.ShowInfoAlert(NMResources.GetString("telephone_banking_view_topic_item_call_recording_info_dialog_title"),
                                        NMResources.GetString("telephone_banking_view_topic_item_call_recording_info_dialog_content"),
                                        "OK");
        }

        private void ShowSchufaConsentInfoDialog()
        {
            _alertService.ShowInfoAlert(NMResources.GetString("telephone_banking_view_topic_item_schufa_info_dialog_title"), 
                                        NMResources.GetString("telephone_banking_view_topic_item_schufa_info_dialog_content"), 
                                        "OK");
        }

        /// <summary>
        /// Creates a new token source for each request and stores it in the shared field so
        /// OnViewModelWillDisappear can cancel the prompt. Cancellation and every other exception
        /// both give false.
        /// </summary>
        private async Task<bool> RequestFingerprintAuthorization()
        {
            _cancellationTokenSource = new CancellationTokenSource();

            try
            { 
                return await _nmFingerprintService.RequestFingerprintAuthorization(NMResources.GetString("telephone_banking_view_authentication_hint"), _cancellationTokenSource.Token, string.Empty);
            }
            catch (TaskCanceledException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // Clearing the field in finally stops a later disappear from cancelling a source
                // whose request has already finished.
                _cancellationTokenSource = null;
            }
        }
    }
}
