/*
 * Shows a TAN challenge looked up by token, collects the user's response, and reports the outcome
 * through a TaskCompletionSource that the waiting code shares with this view model. Init must run
 * first: it pulls the challenge, contact info, completion source and keyboard flag from the
 * challenge temp data service, then Initialize derives the hint, description and optional photoTAN
 * image. The task is completed with Success on send, Cancelled on the close command, Suspended
 * when the view disappears unanswered, or Error if sending throws.
 */
using System;
using System.Threading.Tasks;
using NormeTo.Core;
using DDBAC.Net;
using DDBAC.Net.FinTS;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
    /// <summary>
    /// Displays a TAN challenge to the user and asks him or her to respond
    /// to the challenge.
    /// Display of images and keyboards is the responsibility of this class.
    /// </summary>
    public class SCASecurityCheckViewModel :
        NMViewModel, INMCloseableViewModel
    {
        /// <summary>
        /// Input data for the view model.
        /// </summary>
        public class Input
        {
            /// <summary>
            /// A token previously registered with the
            /// <see cref="IChallengeTempDataService"/>.
            /// </summary>
            public string ChallengeToken { get; private set; }
            
            public Input() { }

            public Input(string challengeToken)
            {
                ChallengeToken = challengeToken;
            }
        }

        private TanChallenge _challenge;
        /// <summary>
        /// Only completed here, never created; the first result set wins, because every later
        /// attempt uses TrySetResult.
        /// </summary>
        private TaskCompletionSource<TanChallengeResult> _challengeCompletionSource;
        private readonly IChallengeTempDataService _challengeTempDataService;

        public SCASecurityCheckViewModel(
            IChallengeTempDataService challengeTempDataService)
        {
            _challengeTempDataService = challengeTempDataService;
        }

        /// <summary>
        /// Expects a non-null input whose token is registered with the service, and expects a
        /// non-null entry back.
        /// </summary>
        public void Init(Input input)
        {
            // The input for the view model is the token for the responder that
            // will respond to the challenge.
            var challengeAndResponse =
                _challengeTempDataService.GetChallenge(input.ChallengeToken);

            // Internalize the challenge and other data in view model properties
            // that can be bound from the view.
            _challenge = challengeAndResponse.Challenge;
            ContactInfo = challengeAndResponse.ContactInfo;
            _challengeCompletionSource = challengeAndResponse.CompletionSource;
            NeedsFullKeyboard = challengeAndResponse.NeedsFullKeyboard;

            Initialize();
        }

        public override void OnViewModelWillDisappear()
        {
            base.OnViewModelWillDisappear();
            // A non-null Response means the user already sent an answer. TrySetResult does nothing
            // if Success or Cancelled was already set, so Suspended only applies when nothing else
            // completed the task.
            if (_challengeCompletionSource != null && _challenge?.Response == null)
            {
                // User closed this VM without having responded to the challenge,
                // so do not complete but suspend the task for later resumption.
                _challengeCompletionSource.TrySetResult(
                    TanChallengeResult.Suspended);
            }
        }

        #region Commands

        private void Initialize()
        {
            // With no challenge, only the hint changes; Description and ChallengeData keep their
            // defaults, so the keyboard stays visible.
            if (_challenge == null)
            {
                HintText = "Expected a challenge, but the challenge is empty";
                return;
            }

            // Determine hint text, description, and whether a challenge image exists.
            HintText = NMResources.GetString("security_check_view_tan_hint");
            // Breaks are turned into newlines before the tags are stripped, so "Line1<br>Line2"
            // becomes two lines instead of "Line1Line2".
            Description = _challenge.Description?.ReplaceBRTagsByNewLines().StripAllHTMLTags();
            if (_challenge.Type == TanChallenge.ChallengeType.PhotoTAN)
            {
                // The as cast yields null when Data is not a byte array, which hides the image and
                // shows the keyboard; other challenge types leave ChallengeData null in the same
                // way.
                ChallengeData = _challenge.Data as byte[];
            }
            // The ChallengeData setter does not notify this derived property, so the view learns
            // here whether the keyboard should be shown.
            RaisePropertyChanged(() => ShouldShowKeyboardForChallenge);
        }

        public bool IsChallengeResponseFormallyCorrect
        {
            get
            {
                if (_challenge == null)
                {
                    return true;
                }
                // For example, a required length of 6 rejects "12345" and accepts "123456"; a
                // length of zero or below accepts any response.
                if (_challenge.RequiredResponseLength > 0)
                {
                    return _challenge.RequiredResponseLength
                        == ChallengeResponseString.Length;
                }
                return true;
            }
        }

        private string _contactInfo;
        public string ContactInfo
        {
            get
            {
                return _contactInfo;
            }
            set
            {
                _contactInfo = value;
                RaisePropertyChanged(() => ContactInfo);
            }
        }

        private string _hintText = string.Empty;
        public string HintText
        {
            get
            {
                return _hintText;
            }
            set
            {
                _hintText = value;
                RaisePropertyChanged(() => HintText);
            }
        }

        private string _description = string.Empty;
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
                RaisePropertyChanged(() => Description);
            }
        }

        private byte[] _challengeData;
        public byte[] ChallengeData
        {
            get
            {
                return _challengeData;
            }
            set
            {
                _challengeData = value;
                // IsChallengeImageVisible is derived from ChallengeData, so bindings on it are
                // refreshed with every change.
                RaisePropertyChanged(() => IsChallengeImageVisible);
                RaisePropertyChanged(() => ChallengeData);
            }
        }

        public bool IsChallengeImageVisible
        {
            get { return ChallengeData != null; }
        }

        public bool ShouldShowKeyboardForChallenge
        {
            get { return !IsChallengeImageVisible; }
        }

        BACSecureString _challengeResponseString;
        public string ChallengeResponseString
        {
            get
            {
                // The response is held only as a BACSecureString and converted to plain text on
                // each read; with no input yet this returns an empty string.
                return _challengeResponseString?.ToPlainString() ?? string.Empty;
            }
            set
            {
                // Every assignment wraps the value in a new secure string rather than changing the
                // old one.
                _challengeResponseString = new BACSecureString(value);
                RaisePropertyChanged(() => ChallengeResponseString);
            }
        }

        bool _needsFullKeyboard;
        public bool NeedsFullKeyboard
        {
            get { return _needsFullKeyboard; }
            // Set only in Init, before binding, so no change notification is raised.
            private set { _needsFullKeyboard = value; }
        }

        public IMvxCommand SendResponseCommand
        {
            get
            {
                // Each read returns a new command instance wrapping the same handler.
                return new MvxCommand(SendResponseClick);
            }
        }

        public IMvxCommand CloseCommand
        {
            get
            {
                return new MvxCommand(OnCloseClick);
            }
        }

        private void SendResponseClick()
        {
            // An empty response is ignored and the task stays pending.
            if (string.IsNullOrEmpty(ChallengeResponseString))
            {
                return;
            }
            try
            {
                // Response is set before closing so that the disappear handler sees an answer and
                // does not report Suspended. SetResult throws if the task is already complete; the
                // catch then logs, and its TrySetResult has no effect.
                _challenge.Response = _challengeResponseString;
                Close(this);
                _challengeCompletionSource.SetResult(TanChallengeResult.Success);
            }
            catch (Exception exception)
            {
                Mvx.TaggedError(nameof(SCASecurityCheckViewModel), "Failed to set SCA response.", exception);
                _challengeCompletionSource.TrySetResult(TanChallengeResult.Error);
            }
        }

        private void OnCloseClick()
        {
            Close(this);
            // If the disappear handler already set Suspended during Close, this Cancelled result
            // is ignored.
            _challengeCompletionSource.TrySetResult(TanChallengeResult.Cancelled);
        }

        #endregion
    }
}
