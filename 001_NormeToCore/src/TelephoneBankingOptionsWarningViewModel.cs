/*
 * Drives a screen that shows which consents, Schufa and call recording, a telephone-banking topic
 * requires, lets the user toggle them and then starts the call. Init must store the topic id
 * before the view appears, because both loads on appear and the saving of the user's choices use
 * it. On appear, the status topic is loaded into statusTopic and then the user's stored
 * selections. Toggling saves the current selections and publishes a change message. Starting a
 * call checks phone support and the loaded topic, optionally asks for a fingerprint, then fetches
 * the digits to dial and dials them on the main thread.
 */
using DDBAC.Net;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Security.Core.Fingerprint;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Resources.Core;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Platform.Core;
using System;

namespace NormeTo.Core
{
    public class TelephoneBankingOptionsWarningViewModel : BaseTanChallengeViewModel
    {
        /// <summary>
        /// Bit flags OR-ed together by GetNeededOptionsForCall, so a topic that requires both
        /// consents yields 1 | 2 = 3.
        /// </summary>
        const int NEEDED_OPTIONS_SCHUFA = 1;
        const int NEEDED_OPTIONS_CALLRECORDING = 2;

        readonly ITelephoneBankingProcessService telephoneBankingProcessService;
        readonly IExceptionReportingService exceptionReportingService;
        readonly IBiometricsHelperService biometricsHelperService;
        readonly INMFingerprintService fingerprintService;
        readonly IPhoneCallService phoneCallService;
        readonly MvvmCross.Platform.Core.IMvxMainThreadDispatcher mainThreadDispatcher;
        readonly INMAlertService alertService;

        readonly IMvxMessenger messenger;
        /// <summary>
        /// Checked in OnViewModelWillDisappear, which unsubscribes with it when set and then nulls
        /// it.
        /// </summary>
        MvxSubscriptionToken optionsUpdateToken;

        /// <summary>
        /// Non-null only while AuthenticateUser awaits the fingerprint prompt, so
        /// OnViewModelWillDisappear can cancel a prompt still pending.
        /// </summary>
        CancellationTokenSource cancellationTokenSource;

        string topicId;

        /// <summary>
        /// Stays null until GetTelephoneBankingTopicOptions gets a topic; StartCal does nothing
        /// while it is null.
        /// </summary>
        TelephoneBankingStatusTopic statusTopic;

        bool isCallRecordingSelected;
        bool isSchufaSelected;
        bool shouldShowSchufaOption;
        bool shouldShowCallRecordingOption;

        public TelephoneBankingOptionsWarningViewModel(ITelephoneBankingProcessService telephoneBankingProcessService,
            IChallengeProcessService challengeProcessService,
            IExceptionReportingService exceptionReportingService,
            IMvxMessenger messenger,
            IBiometricsHelperService biometricsHelperService,
            INMFingerprintService nmFingerprintService,
            IPhoneCallService phoneCallService, 
            IMvxMainThreadDispatcher mainThreadDispatcher,
            INMAlertService alertService) : base(challengeProcessService)
        {
            this.telephoneBankingProcessService = telephoneBankingProcessService;
            this.exceptionReportingService = exceptionReportingService;
            this.biometricsHelperService = biometricsHelperService;
            this.fingerprintService = nmFingerprintService;
            this.phoneCallService = phoneCallService;
            this.mainThreadDispatcher = mainThreadDispatcher;
            this.messenger = messenger;
            this.alertService = alertService;
        }

        /// <summary>
        /// Stores the topic id used by the load in OnViewModelWillAppear and by
        /// ChangeUserSelectedOption.
        /// </summary>
        public void Init(string topicId)
        {
            this.topicId = topicId;
        }

        /// <summary>
        /// The base appear logic runs first and synchronously; the load is awaited inside try so
        /// any exception is reported instead of escaping this async void method.
        /// </summary>
        public override async void OnViewModelWillAppear()
        {
            OnViewModelAppearWork();
            try
            {
                await GetTelephoneBankingTopicOptions(topicId);
            }
            catch (Exception ex)
            {
                exceptionReportingService.ReportException(ex);
            }
        }

        public override void OnViewModelWillDisappear()
        {
            base.OnViewModelWillDisappear();

            // Cancels a fingerprint prompt that is still running so it does not outlive the
            // screen; nulling it keeps a second disappear from cancelling again.
            if (cancellationTokenSource != null)
            {
                cancellationTokenSource.Cancel();
                cancellationTokenSource = null;
            }

            if (optionsUpdateToken != null)
            {
                messenger.Unsubscribe<TelephoneBankingDissentStatusReceived>(optionsUpdateToken);
                optionsUpdateToken = null;
            }
        }

        #region Public Properties
        public string NavbarTitle
        {
            get
            {
                return NMResources.GetString("telephone_banking_options_warning_view_title");
            }
        }

        public string CallRecordingPermissionLabel
        {
            get
            {
                return NMResources.GetString("telephone_banking_view_topic_item_call_recording_label");
            }
        }

        public string CallRecordingPermissionDescription
        {
            get
            {
                return NMResources.GetString("telephone_banking_view_topic_item_call_recording_info_dialog_content");
            }
        }

        public string SchufaPermissionLabel
        {
            get
            {
                return NMResources.GetString("telephone_banking_view_topic_item_schufa_label");
            }
        }

        public string SchufaPermissionDescription
        {
            get
            {
                return NMResources.GetString("telephone_banking_view_topic_item_schufa_info_dialog_content");
            }
        }

        public string StartCallButtonLabel
        {
            get
            {
                return NMResources.GetString("telephone_banking_options_warning_view_start_call_label");
            }
        }

        public string CallConnectionDurationWarning
        {
            get
            {
                return NMResources.GetString("telephone_banking_options_warning_view_call_connection_duration_content");
            }
        }

        /// <summary>
        /// Bound flag; the setter raises a change notification on every set, even when the value is
        /// unchanged.
        /// </summary>
        public bool IsCallRecordingSelected
        {
            get
            {
                return isCallRecordingSelected;
            }
            set
            {
                isCallRecordingSelected = value;
                this.RaisePropertyChanged(() => IsCallRecordingSelected);
            }
        }

        public bool IsSchufaSelected
        {
            get
            {
                return isSchufaSelected;
            }
            set
            {
                isSchufaSelected = value;
                this.RaisePropertyChanged(() => IsSchufaSelected);
            }
        }

        /// <summary>
        /// Visibility flag, false until a status topic loads, then copied from the topic's required
        /// flag.
        /// </summary>
        public bool ShouldShowSchufaOption
        {
            get
            {
                return shouldShowSchufaOption;
            }
            set
            {
                shouldShowSchufaOption = value;
                this.RaisePropertyChanged(() => ShouldShowSchufaOption);
            }
        }

        public bool ShouldShowCallRecordingOption
        {
            get
            {
                return shouldShowCallRecordingOption;
            }
            set
            {
                shouldShowCallRecordingOption = value;
                this.RaisePropertyChanged(() => ShouldShowCallRecordingOption);
            }
        }

        /// <summary>
        /// Each read builds a new MvxCommand around the same method.
        /// </summary>
        public IMvxCommand ChangeUserSelectedOptionCommand
        {
            get
            {
                return new MvxCommand(ChangeUserSelectedOption);
            }
        }

        public IMvxCommand CloseCommand
        {
            get
            {
                return new MvxCommand(Close);
            }
        }

        public IMvxCommand StartCalCommand
        {
            get
            {
                return new MvxCommand(StartCal);
            }
        }
        #endregion
        #region Private Methods

        async Task GetTelephoneBankingTopicOptions(string topicId)
        {
            // The TAN challenge callback from the base class is passed so the service can run a
            // challenge during the lookup.
            this.statusTopic = await telephoneBankingProcessService.GetTelephoneBankingStatusTopic(topicId, this.TanChallengeCallback);
            // With no topic, both show flags stay false and the selections are left untouched.
            if (statusTopic == null)
            {
                return;
            }
            ShouldShowCallRecordingOption = statusTopic.RequiredCallRecording;
            ShouldShowSchufaOption = statusTopic.RequiredSchufaConsent;
            // Reached only after a topic was found; what the topic requires decides visibility,
            // while the stored user options decide the checked state.
            UserSelectedTelephoneBankingTopicOptions telephoneBankingOptions = await telephoneBankingProcessService.GetUserSelectedTelephoneBankingTopicOptionsAsync(topicId);
            IsCallRecordingSelected = telephoneBankingOptions.IsCallRecordingAccepted;
            IsSchufaSelected = telephoneBankingOptions.IsSchufaConsentAccepted;
        }

        void CallTelephoneBanking(string number, string serviceId, int neededOptionsForCall)
        {
            // The whole async lambda is queued on the main thread, so the caller returns at once.
            // Failures in the digit lookup or the dial are reported and never reach StartCal.
            mainThreadDispatcher.RequestMainThreadAction(async () =>
            {
                try
                {
                    // The needed-options mask goes along with the topic's number and service id,
                    // and the returned string is what gets dialled.
                    string phoneNumber = await telephoneBankingProcessService.GetDigitsToCallAsync(number, serviceId, neededOptionsForCall, this.TanChallengeCallback);

                    phoneCallService.StartDialPhoneNumber(phoneNumber);
                }
                catch (Exception ex)
                {
                    exceptionReportingService.ReportException(ex);
                }
            });
        }

        /// <summary>
        /// Gives true only when the fingerprint service grants authorization; any exception counts
        /// as a refusal. The source is cleared in finally, so once this returns there is nothing
        /// left to cancel.
        /// </summary>
        async Task<bool> AuthenticateUser()
        {
            var result = false;
            try
            {
                cancellationTokenSource = new CancellationTokenSource();
                result = await fingerprintService.RequestFingerprintAuthorization(NMResources.GetString("telephone_banking_view_authentication_hint"), cancellationTokenSource.Token, string.Empty);
            }
            catch (Exception)
            {
                result = false;
            }
            finally
            {
                cancellationTokenSource = null;
            }

            return result;
        }

        /// <summary>
        /// Builds the mask from the topic's required flags, for example Schufa only gives 1, call
        /// recording only gives 2, and neither gives 0.
        /// </summary>
        int GetNeededOptionsForCall(TelephoneBankingStatusTopic telephoneBankingStatusTopic)
        {
            var neededOptionsForCall = 0;

            if (telephoneBankingStatusTopic.RequiredSchufaConsent)
            {
                neededOptionsForCall |= NEEDED_OPTIONS_SCHUFA;
            }
            if (telephoneBankingStatusTopic.RequiredCallRecording)
            {
                neededOptionsForCall |= NEEDED_OPTIONS_CALLRECORDING;
            }

            return neededOptionsForCall;
        }

        void OnViewModelAppearWork()
        {
            // Runs the base class's appear logic before the topic load starts.
            base.OnViewModelWillAppear();
        }

        async void ChangeUserSelectedOption()
        {
            // Captures the current bound selections for this topic, so it reflects whatever the
            // user toggled just before.
            var telephoneBankingOptions = new UserSelectedTelephoneBankingTopicOptions(topicId)
            {
                IsSchufaConsentAccepted = IsSchufaSelected,
                IsCallRecordingAccepted = IsCallRecordingSelected
            };

            await this.telephoneBankingProcessService.SetUserSelectedTelephoneBankingTopicOptionsAsync(telephoneBankingOptions);

            // Published only after the save has completed, so subscribers read the stored options.
            messenger.Publish(new TelephoneBankingUserOptionsChanged(this));
        }

        void Close()
        {
            // Calls the base Close overload with this view model.
            Close(this);
        }

        /// <summary>
        /// The guards run in order: phone support, then a loaded topic, then fingerprint if
        /// configured. Each failing guard stops the call; only the first and third show an alert.
        /// </summary>
        async void StartCal()
        {
            if (!phoneCallService.SupportsPhoneCalls())
            {
                alertService.ShowInfoAlert(NMResources.GetString("support_view_no_call_available_alert_title"), NMResources.GetString("support_view_no_call_available_alert_message"));
                return;
            }

            if (statusTopic == null)
            {
                return;
            }

            var neededOptionsForCall = GetNeededOptionsForCall(statusTopic);

            // Authentication is asked for only when a fingerprint is configured and usable;
            // without one, the call goes ahead directly.
            if (this.biometricsHelperService.IsFingerprintConfiguredAndUsable())
            {
                if (!await AuthenticateUser().ConfigureAwait(false))
                {
                    this.alertService.ShowInfoAlert(NMResources.GetString("telephone_banking_view_authentication_fail_title"), NMResources.GetString("telephone_banking_view_authentication_fail_message"));
                    return;
                }
            }

            // Number and service id come from the topic loaded on appear, together with the mask
            // computed above.
            CallTelephoneBanking(statusTopic.Number, statusTopic.ServiceId, neededOptionsForCall);
        }
        #endregion
    }
}
