/*
 * Runs the security check for a bank order. It unlocks the signing key in one of four ways:
 * fingerprint plus the stored key password, the stored key password alone, a typed passphrase, or
 * stored credentials. It then sends the order through a subclass and collects a TAN when the bank
 * issues a challenge. Every assignment to SecurityCheckState raises the dependent notifications
 * and calls UpdateDescription, which sets the texts and also starts the fingerprint prompt or the
 * delayed success step. A challenge arrives either as the return value of SendOrderImpl, later
 * answered through ContinueOrder, or through TanChallengeCallback, which blocks the running order
 * on a TaskCompletionSource until SendChallengeResponse completes it. If the view disappears with
 * a challenge open, the subclass saves it, and a later Init with empty input restores it.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DDBAC.Net;
using DDBAC.Net.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;
using QuasaDex.Security.Core.Fingerprint;

namespace NormeTo.Core
{
	/// <summary>
	/// Base for the concrete security checks. IN is whatever input Init receives, and subclasses
	/// supply how that input becomes a BankContact and how orders are sent, continued, synchronised
	/// and persisted.
	/// </summary>
	public abstract class SecurityCheckViewModel<IN> : NMViewModel, INMCloseableViewModel
	{
		/// <summary>
		/// UpdateForSuccess multiplies this by 1000, so it waits 3000 ms before calling
		/// UpdateForSuccessImpl.
		/// </summary>
		protected const int DelayInSecondsToCloseView = 3;
		protected const string MvxTraceTag = "VIEWMODEL";

		public const string UpdatedSourceModelObjectKey = "SecurityCheckViewModel/UpdatedSourceModelObjectKey";
			
		protected readonly IDDBACContactProcessService _ddbacContactProcessService;
		protected readonly ICredentialsService _credentialsService;
		protected readonly IUserPreferencesService _userPreferencesService;
		protected readonly INMFingerprintService _fingerprintService;
		protected readonly IMasterKeyService _masterKeyService;
		protected readonly IAsyncAlertService _asyncAlertService;
		protected readonly INMDeviceInfoService _deviceInfoService;
		protected readonly IMvxMessenger _messenger;
		protected readonly IChallengeProcessService _challengeProcessService;
		protected readonly IAutomatedTasksService _automatedTasksService;

		protected BankContact _bankContact;
		protected Credentials _credentials;
		protected BACContact _bacContact;
		/// <summary>
		/// Set either by the return value of SendOrderImpl or inside TanChallengeCallback.
		/// ShowResponseForChallenge, IsChallengeResponseFormallyCorrect and SendChallengeResponse
		/// all read it.
		/// </summary>
		protected TanChallenge _challenge;
		/// <summary>
		/// Non-null only while RequestAndSendOrder awaits the fingerprint prompt.
		/// OnViewModelWillDisappear cancels it through this field.
		/// </summary>
		protected CancellationTokenSource _fingerprintAuthorizationCancellationTokenSource;
		protected string _descriptionFingerPrint;
		/// <summary>
		/// Non-null while TanChallengeCallback is waiting for a TAN inside a running order.
		/// SendChallengeResponse completes it with the response, or OnViewModelWillDisappear faults
		/// it.
		/// </summary>
		protected TaskCompletionSource<BACSecureString> _nestedChallengeCompletionSource;
		/// <summary>
		/// Holds the result of RestoreChallenge. While true, the next TAN is not applied to
		/// _challenge; the whole order is sent again with stored credentials instead.
		/// </summary>
		protected bool _continueWithSCA;
		
		/// <summary>
		/// A null token means not subscribed. SubscribeMessages runs from both the constructor and
		/// OnViewModelWillAppear, and this check keeps it from subscribing twice.
		/// </summary>
		private MvxSubscriptionToken _appDidEnterBackgroundSubscriptionToken;
		private MvxSubscriptionToken _appLockedSubscriptionToken;
		
		private SecurityCheckStatus _securityCheckState;
		private byte[] _challengeData;
		private BACSecureString _challengeResponseString;
		private string _hintText = string.Empty;
		private string _description = string.Empty;
		private string _message;
		private string _successMessage;


		public SecurityCheckViewModel(
			IDDBACContactProcessService ddbacContactProcessService,
			ICredentialsService credentialsService,
			IUserPreferencesService userPreferencesService,
			INMFingerprintService fingerprintService,
			IMasterKeyService masterKeyService,
			IAsyncAlertService asyncAlertService,
			INMDeviceInfoService deviceInfoService,
			IMvxMessenger messenger,
			IChallengeProcessService challengeProcessService,
			IAutomatedTasksService automatedTasksService)
		{
			_ddbacContactProcessService = ddbacContactProcessService;
			_credentialsService = credentialsService;
			_userPreferencesService = userPreferencesService;
			_fingerprintService = fingerprintService;
			_masterKeyService = masterKeyService;
			_asyncAlertService = asyncAlertService;
			_deviceInfoService = deviceInfoService;
			_messenger = messenger;
			_challengeProcessService = challengeProcessService;
			_automatedTasksService = automatedTasksService;

			// Prompt text handed to the fingerprint service on every RequestAndSendOrder call.
			_descriptionFingerPrint = NMResources.GetString("security_check_view_input_hint_fingerprint");
			SuccessMessage = NMResources.GetString("security_check_view_completed_description");

			// Subscribing here as well as in OnViewModelWillAppear means background or lock events
			// are recorded before the view first appears.
			SubscribeMessages();
		}


		protected abstract Task<BankContact> InitImpl(IN input);

		protected abstract bool IsInputEmpty(IN input);

		/// <summary>
		/// Declared async void, so every failure must be caught here; any exception ends in Failure
		/// with a generic message. There are three paths: resume a saved challenge, use the stored
		/// key password (RDH), or look up stored credentials.
		/// </summary>
		public async void Init(IN input)
		{
			try
			{
				if (IsInputEmpty(input) && _userPreferencesService.HasTanChallenge)
				{
					// CASE: Redo SCA
					string savedTanChallengeData = _userPreferencesService.GetAndClearSavedTanChallengeData();
					// GetAndClear consumes the saved data, so a second Init with empty input will
					// not restore the same challenge again.
					_continueWithSCA = await RestoreChallenge(savedTanChallengeData);
					// This state triggers ShowResponseForChallenge, which needs _challenge. If
					// RestoreChallenge left _challenge null, the state switches straight to
					// Failure.
					SecurityCheckState = SecurityCheckStatus.ReceivedChallenge;

					return;
				}

				// UpdateDescription has no case for Initialized, so this only raises the
				// notifications and refreshes NeedsFullKeyboard.
				SecurityCheckState = SecurityCheckStatus.Initialized;

				_bankContact = await InitImpl(input);
				// UseFingerprint reads _bankContact, so the binding has to be refreshed after the
				// assignment above.
				RaisePropertyChanged(() => UseFingerprint);

				// RDH contact with a non-empty stored key password: no credentials lookup is
				// needed, only either a fingerprint gate or a direct send.
				if (_bankContact.Characteristics.SecurityMethod.IsRdhSecurityMethod() &&
					(_bankContact.KeyPassword != null) &&
					(_bankContact.KeyPassword.Length > 0))
				{
					if (UseFingerprint)
					{
						// Through UpdateDescription, this assignment calls RequestAndSendOrder and
						// opens the fingerprint prompt.
						SecurityCheckState = SecurityCheckStatus.WaitingForFingerprint;
					}
					else
					{
						_credentials = new Credentials(_bankContact, _bankContact.KeyPassword);
						await SendOrder(_credentials, TanChallengeCallback);
					}

					return;
				}

				// Kept for NeedsFullKeyboard, which reads the contact's active TAN method.
				_bacContact = await _ddbacContactProcessService.GetBACContact(_bankContact, true, true).ConfigureAwait(false);

				_credentials = await _credentialsService.GetCredentialsForBankContact(_bankContact);

				if (_credentials == null)
				{
					// No stored credentials: the view closes without showing any error.
					Close(this);
					return;
				}

				await SendOrder(_credentials, TanChallengeCallback);
			}
			catch (Exception ex)
			{
				Mvx.TaggedError(MvxTraceTag, @"Exception on SecurityCheckViewModel::Init: {0}", ex);
				ErrorMessage = NMResources.GetString("security_check_view_unexpected_errror");
				SecurityCheckState = SecurityCheckStatus.Failure;
			}
		}

		public override void OnViewModelWillAppear()
		{
			base.OnViewModelWillAppear();

			SubscribeMessages();
		}

		/// <summary>
		/// If the fingerprint service reacts to the cancelled token with a TaskCanceledException,
		/// RequestAndSendOrder moves to WaitingForPassphrase.
		/// </summary>
		public override void OnViewModelWillDisappear()
		{
			base.OnViewModelWillDisappear();

			if (_fingerprintAuthorizationCancellationTokenSource != null)
			{
				_fingerprintAuthorizationCancellationTokenSource.Cancel();
				_fingerprintAuthorizationCancellationTokenSource = null;
			}

			// Persist only while a TAN is pending. The flag is true when the challenge was
			// restored or came through TanChallengeCallback, that is, when the order has to be
			// sent again rather than continued.
			if (SecurityCheckState == SecurityCheckStatus.ReceivedChallenge)
			{
				bool hasAlreadyBeenChallenged = (_nestedChallengeCompletionSource != null);
				// Must run before the completion source is cleared below, because
				// hasAlreadyBeenChallenged is read from it.
				SaveChallenge(_continueWithSCA || hasAlreadyBeenChallenged);
			}

			UnsubscribeMessages();

			if(_nestedChallengeCompletionSource != null)
			{
				// The await in TanChallengeCallback rethrows this, which unwinds the suspended
				// order. TrySetException does nothing if the source was already completed.
				_nestedChallengeCompletionSource.TrySetException(new ChallengeResponseSuspendedException());
				_nestedChallengeCompletionSource = null;
			}
		}

		/// <summary>
		/// Called if the app is sent to background. On Android this marks that the application has been left.
		/// </summary>
		/// <param name="obj"></param>
		private void AppDidEnterBackground(NMAppDidEnterBackgroundMessage obj)
		{
			if(_deviceInfoService.Platform == NMPlatform.Android)
			{
				_userPreferencesService.HasLeftApplicationOnTanChallenge = true;
			}
		}

		/// <summary>
		/// Called if the app is locked. On iOS this marks that the application has been left.
		/// </summary>
		/// <param name="obj">Object.</param>
		private void AppLocked(AppLockedMessage obj)
		{
			if (_deviceInfoService.Platform == NMPlatform.iOS)
			{
				_userPreferencesService.HasLeftApplicationOnTanChallenge = true;
			}
		}

		/// <summary>
		/// Subscribes the messages which handle app going to background or an app lock event
		/// </summary>
		private void SubscribeMessages()
		{
			if(_appDidEnterBackgroundSubscriptionToken == null)
			{
				_appDidEnterBackgroundSubscriptionToken = _messenger.Subscribe<NMAppDidEnterBackgroundMessage>(AppDidEnterBackground);
			}

			if(_appLockedSubscriptionToken == null)
			{
				_appLockedSubscriptionToken = _messenger.Subscribe<AppLockedMessage>(AppLocked);

			}
		}

		/// <summary>
		/// Unsubscribes from app-goes-to background or app locked messages
		/// </summary>
		private void UnsubscribeMessages()
		{
			if(_appDidEnterBackgroundSubscriptionToken != null)
			{
				_messenger.Unsubscribe<NMAppDidEnterBackgroundMessage>(_appDidEnterBackgroundSubscriptionToken);
				_appDidEnterBackgroundSubscriptionToken = null;
			}

			if(_appLockedSubscriptionToken != null)
			{
				_messenger.Unsubscribe<AppLockedMessage>(_appLockedSubscriptionToken);
				_appLockedSubscriptionToken = null;
			}
		}

		/// <summary>
		/// The setter has no equality check. Assigning the same value again reruns
		/// UpdateDescription, so setting WaitingForFingerprint twice opens a second fingerprint
		/// prompt.
		/// </summary>
		public SecurityCheckStatus SecurityCheckState
		{
			get
			{
				return _securityCheckState;
			}

			set
			{
				_securityCheckState = value;

				RaisePropertyChanged("SecurityCheckState");
				RaisePropertyChanged(() => IsSendingOrder);
				RaisePropertyChanged(() => HasSentOrder);
				RaisePropertyChanged(() => HasReceivedChallenge);
				RaisePropertyChanged(() => IsChallengeResponseCorrect);
				RaisePropertyChanged(() => IsFingerPrintVisible);

				UpdateDescription();
			}
		}

		/// <summary>
		/// Checks only the length. With RequiredResponseLength 6, "12345" gives false and "123456"
		/// gives true. With no challenge or a required length of 0 it is always true.
		/// </summary>
		public bool IsChallengeResponseFormallyCorrect
		{
			get
			{
				if ((_challenge != null) && (_challenge.RequiredResponseLength > 0))
				{
					return _challenge.RequiredResponseLength == ChallengeResponseString.Length;
				}

				return true;
			}
		}

		public string HintText
		{
			get
			{
				return _hintText;
			}

			set
			{
				_hintText = value;

				RaisePropertyChanged("HintText");
			}
		}

		public string Description
		{
			get
			{
				return _description;
			}

			set
			{
				_description = value;

				RaisePropertyChanged("Description");
			}
		}

		/// <summary>
		/// True only when usable fingerprint hardware exists, the user enabled fingerprint for
		/// remittances, and the contact is RDH with a non-empty key password.
		/// </summary>
		public bool UseFingerprint
		{
			get
			{
				if((_fingerprintService.FingerprintHardwareState != NMFingerprintHardwareState.AvailableAndUsable) ||
					(_userPreferencesService.ShouldUseFingerprintForRemittances == false))
				{
					return false;
				}

				if (_bankContact == null)
				{
					return false;
				}

				if(_bankContact.Characteristics.SecurityMethod.IsRdhSecurityMethod() == false)
				{
					return false;
				}

				if (_bankContact.KeyPassword == null)
				{
					return false;
				}

				return _bankContact.KeyPassword.Length > 0;
			}
		}

		public bool IsFingerPrintVisible
		{
			get
			{
				return (SecurityCheckState == SecurityCheckStatus.WaitingForFingerprint);
			}
		}

		public byte[] ChallengeData
		{
			get
			{
				return _challengeData;
			}

			set
			{
				_challengeData = value;

				RaisePropertyChanged(() => IsChallengeImageVisible);
				RaisePropertyChanged("ChallengeData");
			}
		}

		public bool IsChallengeImageVisible
		{
			get
			{
				return (ChallengeData != null);
			}
		}

		/// <summary>
		/// When a photoTAN image is shown the keyboard stays hidden. ShowResponseForChallenge
		/// raises this after setting ChallengeData.
		/// </summary>
		public bool ShouldShowKeyboardForChallenge
		{
			get
			{
				if(SecurityCheckState == SecurityCheckStatus.ReceivedChallenge)
				{
					return (IsChallengeImageVisible == false);
				}

				return false;
			}
		}

		public string ChallengeResponseString
		{
			get
			{
				// The response is held as a BACSecureString. This getter exposes it as plain text,
				// or as an empty string when none is set.
				return _challengeResponseString?.ToPlainString() ?? string.Empty;
			}

			set
			{
				_challengeResponseString = new BACSecureString(value);

				RaisePropertyChanged("ChallengeResponseString");
			}
		}

		/// <summary>
		/// False for FingerprintFailed, PassphraseFailed and Failure, and true for every other
		/// state, including Initialized.
		/// </summary>
		public bool IsChallengeResponseCorrect
		{
			get
			{
				if ((SecurityCheckState == SecurityCheckStatus.FingerprintFailed) ||
					(SecurityCheckState == SecurityCheckStatus.PassphraseFailed))
				{
					return false;
				}

				return (SecurityCheckState != SecurityCheckStatus.Failure);
			}
		}

		public bool IsSendingOrder
		{
			get
			{
				return (SecurityCheckState == SecurityCheckStatus.SendingOrder) ||
					(SecurityCheckState == SecurityCheckStatus.SendingChallengeResponse);
			}
		}

		public bool HasReceivedChallenge
		{
			get
			{
				return SecurityCheckState == SecurityCheckStatus.ReceivedChallenge;
			}
		}

		/// <summary>
		/// True in the terminal states, so Failure also counts as having sent.
		/// </summary>
		public bool HasSentOrder
		{
			get
			{
				return (SecurityCheckState == SecurityCheckStatus.Success) ||
						(SecurityCheckState == SecurityCheckStatus.SuccessDelayed) ||
						(SecurityCheckState == SecurityCheckStatus.Failure);
			}
		}

		public string ErrorMessage
		{
			get
			{
				return _message;
			}

			set
			{
				_message = value;

				RaisePropertyChanged("ErrorMessage");
			}
		}

		public string SuccessMessage
		{
			get
			{
				return _successMessage;
			}

			set
			{
				_successMessage = value;

				RaisePropertyChanged("SuccessMessage");
			}
		}


		/// <summary>
		/// Does more than set texts: WaitingForFingerprint starts the fingerprint request and
		/// Success starts the delayed success step. FingerprintFailed and PassphraseFailed leave
		/// the current texts unchanged.
		/// </summary>
		private void UpdateDescription()
		{
			switch (SecurityCheckState)
			{
				case SecurityCheckStatus.WaitingForFingerprint:
					RequestAndSendOrder();
					break;

				case SecurityCheckStatus.FingerprintFailed:
					break;

				case SecurityCheckStatus.WaitingForPassphrase:
					ShowPassphraseForm();
					break;

				case SecurityCheckStatus.PassphraseFailed:
					break;

				case SecurityCheckStatus.SendingOrder:
					ShowSendingForm();
					break;

				case SecurityCheckStatus.ReceivedChallenge:
					ShowResponseForChallenge();
					break;

				case SecurityCheckStatus.SendingChallengeResponse:
					ShowSendingForm();
					break;

				case SecurityCheckStatus.Success:
					UpdateForSuccess();
					break;

				case SecurityCheckStatus.SuccessDelayed:
					UpdateForSuccessWithDelayedExecution();
					break;

				case SecurityCheckStatus.Failure:
					ShowErrorForm();
					break;
			}

			// NeedsFullKeyboard depends on the state, so it is refreshed after every state change.
			RaisePropertyChanged(() => NeedsFullKeyboard);
		}

		protected abstract Task<TanChallenge> SendOrderImpl(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);

		protected abstract Task SynchronizeAfterSendingOrder();

		protected abstract Task UpdateForSuccessImpl();

		protected abstract void UpdateForSuccessWithDelayedExecution();

		protected abstract Task ContinueOrder(TanChallenge tanChallenge);

		private async Task SendOrder(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
		{
			SecurityCheckState = SecurityCheckStatus.SendingOrder;

			try
			{
				// If SendOrderImpl invokes the callback, this await stays suspended while the user
				// is shown the challenge, until SendChallengeResponse or OnViewModelWillDisappear
				// completes the nested source.
				_challenge = await SendOrderImpl(credentials, challengeResponseCallback);

				// A null challenge means the order finished without a further TAN.
				if(_challenge == null)
				{
					// Through UpdateDescription this starts UpdateForSuccess, whose 3000 ms delay
					// runs alongside the synchronisation below.
					SecurityCheckState = SecurityCheckStatus.Success;

					string asyncGuid = null;
					var asyncTaskId = Guid.NewGuid();
					asyncGuid = asyncTaskId.ToString();

					try
					{
						// Prevent and Allow are paired by the same GUID, and the finally releases
						// the block even if synchronisation throws. In that case the catches below
						// turn Success into Failure.
						_automatedTasksService.PreventContactUpdateTask(asyncGuid);

						await SynchronizeAfterSendingOrder();
					}
					finally
					{
						_automatedTasksService.AllowContactUpdateTask(asyncGuid);
					}

					return;
				}

				// The bank returned a challenge for the user to answer. SendChallengeResponse
				// passes it to ContinueOrder.
				SecurityCheckState = SecurityCheckStatus.ReceivedChallenge;
			}
			catch(InvalidPassphraseException invalidPassphraseException)
			{
				ErrorMessage = invalidPassphraseException.MessageForUser;
				SecurityCheckState = SecurityCheckStatus.Failure;
			}
			catch (ParallelUseOfBankContactException)
			{
				ErrorMessage = NMResources.GetString("alert_message_parallel_use_of_bankcontact_error");
				SecurityCheckState = SecurityCheckStatus.Failure;
			}
			catch (InternetConnectionNotAvailableException)
			{
				ErrorMessage = NMResources.GetString("alert_message_internet_connection_not_available_error");
				SecurityCheckState = SecurityCheckStatus.Failure;
			}
			catch(NoSuitableAccountException)
			{
				ErrorMessage = NMResources.GetString("alert_message_no_suitable_account_error");
				SecurityCheckState = SecurityCheckStatus.Failure;
			}
			catch (BackendErrorException backendErrorException)
			{
				ErrorMessage = backendErrorException.Message;
				SecurityCheckState = SecurityCheckStatus.Failure;
			}
			catch (SynchronizationException synchronizationException)
			{
				// Shows the inner exception's message when there is one, otherwise the wrapper's
				// own message.
				if ((synchronizationException.InnerException != null))
				{
					ErrorMessage = synchronizationException.InnerException.Message;
				}
				else
				{
					ErrorMessage = synchronizationException.Message;
				}

				SecurityCheckState = SecurityCheckStatus.Failure;
			}
			catch (Exception anyException)
			{
				ErrorMessage = anyException.Message;
				SecurityCheckState = SecurityCheckStatus.Failure;
			}
		}

		/// <summary>
		/// Async void, started from UpdateDescription, so all exceptions are handled here.
		/// </summary>
		private async void RequestAndSendOrder()
		{
			HintText = string.Empty;
			Description = NMResources.GetString("security_check_view_input_description_fingerprint");

			// A fresh source per prompt means a cancel from OnViewModelWillDisappear hits only
			// this request.
			_fingerprintAuthorizationCancellationTokenSource = new CancellationTokenSource();

			try
			{
				try
				{
					bool hasAuthorization = await _fingerprintService.RequestFingerprintAuthorization(_descriptionFingerPrint, _fingerprintAuthorizationCancellationTokenSource.Token);

					if (hasAuthorization)
					{
						await SendOrderWithKeyPassword();
					}
					else
					{
						// A denied fingerprint closes the view rather than falling back to the
						// passphrase.
						Close(this);
					}
				}
				catch (TaskCanceledException)
				{
					SecurityCheckState = SecurityCheckStatus.WaitingForPassphrase;
				}
				catch(System.Exception ex)
				{
					ErrorMessage = ex.Message;
					SecurityCheckState = SecurityCheckStatus.Failure;
				}
			}
			finally
			{
				// Runs in every outcome, so a later disappear does not cancel a source that has
				// already finished.
				_fingerprintAuthorizationCancellationTokenSource = null;
			}
		}

		private async Task SendOrderWithKeyPassword()
		{
			_credentials = new Credentials(_bankContact, _bankContact.KeyPassword);
			await SendOrder(_credentials, TanChallengeCallback);
		}

		/// <summary>
		/// If the contact uses the app password for its key and the typed text is the master-key
		/// passphrase, the master key is used as the key passphrase. Otherwise the typed text
		/// itself is used. A null master key sends nothing and leaves the state unchanged.
		/// </summary>
		private async Task SendOrderWithPassphrase()
		{
			BACSecureString passphrase = null;
			bool isCorrectMasterKeyPassphrase = _bankContact.Characteristics.IsAppPasswordUsedForKey;

			if (isCorrectMasterKeyPassphrase)
			{
				isCorrectMasterKeyPassphrase = await _masterKeyService.IsCorrectMasterKeyPassphrase(_challengeResponseString);
			}

			if (isCorrectMasterKeyPassphrase)
			{
				passphrase = await _masterKeyService.GetMasterKeyForUseAsKeyPassphrase();
			}
			else
			{
				passphrase = _challengeResponseString;
			}

			if (passphrase != null)
			{
				_credentials = new Credentials(_bankContact, passphrase);
				await SendOrder(_credentials, TanChallengeCallback);
			}
		}

		private async Task SendChallengeResponse()
		{
			// The state is left as ReceivedChallenge so the user can correct the entry. The
			// message is formatted with the required length, for example 6.
			if (IsChallengeResponseFormallyCorrect == false)
			{
				string title = NMResources.GetString("security_check_view_invalid_tan_title");
				string message = string.Format(NMResources.GetString("security_check_view_invalid_tan_message"), _challenge.RequiredResponseLength);
				string confirmation = NMResources.GetString("security_check_view_invalid_tan_confirmation");

				await _asyncAlertService.ShowInfoAlert(title, message, confirmation);
				return;
			}

			SecurityCheckState = SecurityCheckStatus.SendingChallengeResponse;

			// Restored challenge: the order is sent again instead of being continued.
			if (_continueWithSCA)
			{
				_continueWithSCA = false;
				_nestedChallengeCompletionSource = null;

				BACSecureString tanChallengeResponse = _challengeResponseString;
				// Clears the bound input while the local variable keeps the TAN.
				ChallengeResponseString = null;

				_credentials = await _credentialsService.GetCredentialsForBankContact(_bankContact);

				// The callback ignores its arguments and returns the restored TAN at once, so any
				// challenge raised during this resend is answered without showing the form.
				await SendOrder(_credentials, (c, i, d) => Task.FromResult(tanChallengeResponse));
				return;
			}

			// Answers a challenge raised through TanChallengeCallback.
			if (_nestedChallengeCompletionSource != null)
			{
				TaskCompletionSource<BACSecureString> nestedChallengeCompletionSource = _nestedChallengeCompletionSource;
				// Cleared before completing. If the resumed order asks for another TAN straight
				// away, TanChallengeCallback's new source is not wiped afterwards.
				_nestedChallengeCompletionSource = null;

				BACSecureString challengeResponse = _challengeResponseString;
				ChallengeResponseString = null;

				nestedChallengeCompletionSource.TrySetResult(challengeResponse);
				return;
			}

			// Challenge returned by SendOrderImpl: the response is attached to it and the order
			// continues.
			_challenge.Response = _challengeResponseString;

			try
			{
				await ContinueOrder(_challenge);

				SecurityCheckState = SecurityCheckStatus.Success;

				string asyncGuid = Guid.NewGuid().ToString();

				try
				{
					_automatedTasksService.PreventContactUpdateTask(asyncGuid);

					await SynchronizeAfterSendingOrder();
				}
				finally
				{
					_automatedTasksService.AllowContactUpdateTask(asyncGuid);
				}
			}
			catch (InternetConnectionNotAvailableException)
			{
				ErrorMessage = NMResources.GetString("alert_message_internet_connection_not_available_error");
				SecurityCheckState = SecurityCheckStatus.Failure;
			}
			catch (AppTerminatedDuringTanChallengeException)
			{
				ErrorMessage = NMResources.GetString("alert_message_tan_challenge_app_terminate");
				SecurityCheckState = SecurityCheckStatus.Failure;
			}
			catch (Exception anyException)
			{
				ErrorMessage = anyException.Message;
				SecurityCheckState = SecurityCheckStatus.Failure;
			}
		}

		/// <summary>
		/// Async void so UpdateDescription can start it without awaiting; it waits 3 × 1000 ms
		/// before UpdateForSuccessImpl.
		/// </summary>
		private async void UpdateForSuccess()
		{
			await Task.Delay(DelayInSecondsToCloseView * 1000);
			await UpdateForSuccessImpl();
		}

		/// <summary>
		/// Passed into SendOrderImpl and called while an order is running. It turns the library's
		/// challenge data into _challenge, shows it, and returns only once the user's TAN arrives.
		/// </summary>
		protected async Task<BACSecureString> TanChallengeCallback(BACContact bacContact, string contactInfo, BACChallengeResponseData bacChallengeData)
		{
			bool needsFullKeyboard;
			_challenge = _challengeProcessService.CreateChallenge(bacContact, bacChallengeData, out needsFullKeyboard);
			// Must exist before the state change, because OnViewModelWillDisappear checks it to
			// decide how the challenge is saved.
			_nestedChallengeCompletionSource = new TaskCompletionSource<BACSecureString>();
			SecurityCheckState = SecurityCheckStatus.ReceivedChallenge;

			return await _nestedChallengeCompletionSource.Task;
		}

		private void ShowPassphraseForm()
		{
			HintText = NMResources.GetString("security_check_view_password_hint");
			Description = NMResources.GetString("security_check_view_input_description_password");
		}

		private void ShowResponseForChallenge()
		{
			if (_challenge == null)
			{
				ErrorMessage = "Expected a challenge, but the challenge is empty";
				SecurityCheckState = SecurityCheckStatus.Failure;
				return;
			}

			HintText = NMResources.GetString("security_check_view_tan_hint");

			// Converts <br> tags to newlines and then removes the remaining HTML. A null
			// description stays null.
			string strippedDescription = _challenge.Description?.ReplaceBRTagsByNewLines().StripAllHTMLTags();
			Description = strippedDescription;

			if (_challenge.Type == TanChallenge.ChallengeType.PhotoTAN)
			{
				// The `as` cast yields null when Data is not a byte array, which hides the image.
				// Other challenge types leave ChallengeData unchanged.
				ChallengeData = _challenge.Data as byte[];
			}

			RaisePropertyChanged(() => ShouldShowKeyboardForChallenge);
		}

		private void ShowSendingForm()
		{
			HintText = string.Empty;
			Description = NMResources.GetString("security_check_view_sending_description");
		}

		private void ShowErrorForm()
		{
			Description = NMResources.GetString("security_check_view_error_description");
		}

		public bool NeedsFullKeyboard
		{
			get
			{
				// Passphrase entry always needs the full keyboard.
				if (SecurityCheckState == SecurityCheckStatus.WaitingForPassphrase)				
				{
					return true;
				}

				// Otherwise the choice depends on whether the active TAN method's TANFormat is 2.
				// Without a contact or an active method the answer is false.
				if (_bacContact?.GetActiveTanMethod() != null)
				{
					return _bacContact.GetActiveTanMethod().TANFormat == 2;
				}

				return false;
			}
		}


		public IMvxCommand SendOrderCommand
		{
			get
			{
				// A new command instance is created on each get. In states other than the two
				// below, or with an empty response, the command does nothing.
				return new MvxCommand(async () => 
				{
					if (SecurityCheckState == SecurityCheckStatus.WaitingForPassphrase)
					{
						await SendOrderWithPassphrase();
					}
					else if ((SecurityCheckState == SecurityCheckStatus.ReceivedChallenge) &&
						(string.IsNullOrEmpty(ChallengeResponseString) == false))
					{
						await SendChallengeResponse();
					}
				});
			}
		}

		public IMvxCommand SendOrderWithFingerprintCommand
		{
			get
			{
				// Sends with the stored key password directly, without a fingerprint prompt and
				// whatever the current state.
				return new MvxCommand(async () => await SendOrderWithKeyPassword());
			}
		}

		public IMvxCommand FallbackToPassphraseCommand
		{
			get
			{
				// Through UpdateDescription this shows the passphrase hint and description.
				return new MvxCommand(() => SecurityCheckState = SecurityCheckStatus.WaitingForPassphrase);
			}
		}

	
		public IMvxCommand CloseCommand
		{
			get
			{
				return new MvxCommand(() => Close(this));
			}
		}
		#region restore challenge

		/// <summary>
		/// Ensures that after serialization <see cref="TanChallenge"/> uses the actual type on its <see cref="TanChallenge.Data"/> property
		/// </summary>
		/// <remarks>
		/// i.e. that a <see cref="TanChallenge.ChallengeType.PhotoTAN"/> whose data was stored as a base64 <see cref="string"/> uses a byte array again
		/// </remarks>
		protected TanChallenge PostDeserialize(TanChallenge tanChallenge)
		{
			if(tanChallenge == null)
			{
				return tanChallenge;
			}

			if((tanChallenge.Data == null) || !(tanChallenge.Data is string))
			{
				return tanChallenge;
			}

			switch(tanChallenge.Type)
			{
				case TanChallenge.ChallengeType.PhotoTAN:
					// Convert.FromBase64String throws FormatException if the stored text is not
					// valid base64.
					tanChallenge.Data = Convert.FromBase64String(tanChallenge.Data as string);
					break;
			}

			return tanChallenge;
		}

		/// <summary>
		/// sca is true when the order must be sent again after restoring, rather than continued
		/// with ContinueOrder.
		/// </summary>
		protected abstract void SaveChallenge(bool sca);

		/// <summary>
		/// The result becomes _continueWithSCA. The implementation must set _challenge, or the
		/// restored view ends in Failure.
		/// </summary>
		protected abstract Task<bool> RestoreChallenge(string data);
		#endregion restore challenge
	}
}
