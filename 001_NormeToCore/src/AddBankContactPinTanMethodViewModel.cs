/*
 * Drives the screen for adding a bank contact that uses PIN/TAN. Init builds a new contact from
 * the Input and fills the display strings. The user then edits UserID, CustomerId and Pin, and
 * every edit resets the validation state. SendUserData checks for duplicates and validates the
 * credentials; when the bank asks for a TAN, it hands the challenge to a separate view model and
 * waits on a TaskCompletionSource. Process then reports any failure, or saves the contact,
 * publishes update messages and starts a sync, while contact update tasks stay blocked under a
 * GUID lock.
 */
using System;
using System.Threading.Tasks;
using QuasaDex.Misc.Core;
using QuasaDex.Resources.Core;
using QuasaDex.Security.Core;
using DDBAC.Net;
using DDBAC.Net.FinTS;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	public class AddBankContactPinTanMethodViewModel : BaseTanChallengeViewModel
	{
		#region Input

		/// <summary>
		/// Carries the bank data for Init; the second constructor also takes a user id, which Init
		/// uses to prefill UserID.
		/// </summary>
		public class Input
		{
			public Input()
			{
			}

			public Input(string bankCode, string name, string bic, string userIdHintText, string customerIdHintText)
			{
				BankCode = bankCode;
				BankName = name;
				BankBic = bic;
				UserIdHintText = userIdHintText;
				CustomerIdHintText = customerIdHintText;
			}

			public Input(string bankCode, string name, string bic, string userId, string userIdHintText, string customerIdHintText)
			{
				BankCode = bankCode;
				BankName = name;
				BankBic = bic;
				UserId = userId;
				UserIdHintText = userIdHintText;
				CustomerIdHintText = customerIdHintText;
			}

			public string BankCode { 
				get;
				private set;
			}

			public string BankName { 
				get;
				private set;
			}

			public string BankBic { 
				get;
				private set;
			}

			public string UserId { 
				get;
				private set;
			}

			public string UserIdHintText { 
				get;
				private set;
			}

			public string CustomerIdHintText { 
				get;
				private set;
			}
		}

		#endregion

		#region PasswordValidation

		/// <summary>
		/// Unchecked is restored on every edit of the user id, customer id or PIN. Valid is set
		/// only after a successful validation, and Invalid only when Process sees an
		/// InvalidCredentialsException.
		/// </summary>
		public enum PasswordValidation
		{
			Unchecked = 0,
			Valid = 1,
			Invalid = 2
		}

		#endregion

		#region private variables

		readonly IBankContactDataService bankContactDataService;
		readonly IBankContactProcessService bankContactProcessService;
		readonly ISynchronizationProcessService synchronizationProcessService;
		readonly IExceptionReportingService exceptionReportingService;
		readonly INMAlertService alertService;
		readonly INMDeviceInfoService deviceInfoService;
		readonly IChallengeTempDataService challengeTempDataService;
		readonly IAutomatedTasksService automatedTasksService;
		readonly IDDBACContactProcessService ddbacContactProcessService;
		readonly IMvxMessenger messenger;

		/// <summary>
		/// Set when the user closes the screen; Process checks it and skips all follow-up work, so
		/// a closed screen shows no errors and saves nothing.
		/// </summary>
		private bool shouldGoBackToSecurityFunctionsList = false;

		/// <summary>
		/// Starts as an empty instance so the hint properties have a contact to read before Init's
		/// asynchronous creation finishes.
		/// </summary>
		private BankContact bankContact = new BankContact();

		private string bankInfoDisplayString;

		private string bankBicDisplayString;

		/// <summary>
		/// Starts empty rather than null because IsUserIdInputTooLong and CanSendUserData read
		/// UserID.Length directly.
		/// </summary>
		private string userID = string.Empty;

		private string customerId;

		/// <summary>
		/// Held as a BACSecureString; the plain text is produced only on demand through the Pin
		/// getter.
		/// </summary>
		private BACSecureString pin;

		private PasswordValidation pinValidationState = PasswordValidation.Unchecked;

		private bool shouldSavePin = false;

		private bool isSendingUserData = false;

		private bool hasProcessedUserData = false;

		private bool hasFinishAddBankContactProcess = false;

		#endregion

		#region constructor

		public AddBankContactPinTanMethodViewModel(INMAlertService alertService, IBankContactDataService bankContactDataService, IBankContactProcessService bankContactProcessService, ISynchronizationProcessService synchronizationProcessService, IExceptionReportingService exceptionReportingService, INMDeviceInfoService deviceInfoService, IChallengeTempDataService challengeTempDataService, IChallengeProcessService challengeProcessService, IAutomatedTasksService automatedTasksService, IDDBACContactProcessService ddbacContactProcessService, IMvxMessenger messenger)
			: base(challengeProcessService)
		{
			this.bankContactDataService = bankContactDataService;
			this.bankContactProcessService = bankContactProcessService;
			this.synchronizationProcessService = synchronizationProcessService;
			this.exceptionReportingService = exceptionReportingService;
			this.alertService = alertService;
			this.deviceInfoService = deviceInfoService;
			this.challengeTempDataService = challengeTempDataService;
			this.automatedTasksService = automatedTasksService;
			this.ddbacContactProcessService = ddbacContactProcessService;
			this.messenger = messenger;
		}

		/// <summary>
		/// Runs as async void, so its failures are reported here and never reach the caller. The
		/// display strings are set after the try block, so they appear even when creating the
		/// contact failed.
		/// </summary>
		public async void Init(Input input)
		{
			try
			{
				var newBankContact = await bankContactDataService.CreateBankContact();

				newBankContact.Characteristics.SecurityMethod = SecurityMethod.Pin;
				newBankContact.BankCode = input.BankCode;
				newBankContact.Name = input.BankName;
				newBankContact.UserIdName = input.UserIdHintText;
				newBankContact.CustomerIdName = input.CustomerIdHintText;
				// The new contact is marked approved before any validation; SendUserData sets the
				// flag again once validation succeeds.
				newBankContact.Characteristics.IsApproved = true;

				// Only a non-empty preset user id is copied, so the field keeps its empty default
				// otherwise.
				if (!string.IsNullOrEmpty(input.UserId))
				{
					newBankContact.UserId = input.UserId;
					UserID = input.UserId;
				}

				// Assigned through the property so the bound hint texts and the customer-id field
				// visibility refresh.
				BankContact = newBankContact;
			}
			catch (UnexpectedDatabaseException E)
			{
				exceptionReportingService.ReportUnexpectedDatabaseException(E);
			}
			catch (Exception E)
			{
				exceptionReportingService.ReportException(E);
			}

			BankInfoDisplayString = input.BankName;
			BankBicDisplayString = input.BankBic;
		}

		#endregion

		#region properties

		public BankContact BankContact 
		{ 
			get
			{ 
				return bankContact; 
			}
			private set
			{ 
				bankContact = value; 
				RaisePropertyChanged(() => UserIdHintText);
				RaisePropertyChanged(() => HasCustomerIdInputField);
				RaisePropertyChanged(() => CustomerIdHintText);
			}
		}
        
		public string BankInfoDisplayString
		{ 
			get 
			{ 
				return bankInfoDisplayString; 
			}
			set
			{ 
				bankInfoDisplayString = value;
				RaisePropertyChanged("BankInfoDisplayString");
			}
		}

		public string BankBicDisplayString
		{ 
			get 
			{ 
				return bankBicDisplayString; 
			}
			set
			{ 
				// Stores the value with the "BIC: " prefix, so setting "X" makes the getter return
				// "BIC: X"; a later read does not return the raw BIC.
				bankBicDisplayString = "BIC: " + value;
				RaisePropertyChanged("BankBicDisplayString");
			}
		}

		public string UserID
		{
			get
			{ 
				return userID; 
			}
			set
			{ 
				userID = value;
				// Any edit makes the earlier validation result stale, so the state goes back to
				// Unchecked.
				PinValidationState = PasswordValidation.Unchecked;			

				RaisePropertyChanged(() => CanSendUserData);
				RaisePropertyChanged(() => IsUserIdInputTooLong);
				RaisePropertyChanged("UserID");
			}
		}

		public string UserIdHintText
		{
			get
			{
				if (BankContact == null)
					return string.Empty;

				return BankContact.UserIdName;
			}
		}

		public bool IsUserIdInputTooLong
		{
			get
			{
				// Allows at most 30 characters: a 31-character id gives true. This relies on
				// UserID never being null.
				return UserID.Length > 30;
			}
		}

		public bool HasCustomerIdInputField
		{
			get
			{
				// A null or empty customer-id label hides the customer-id field.
				if (BankContact == null || BankContact.CustomerIdName == null)
					return false;

				return BankContact.CustomerIdName.Length > 0;
			}
		}

		public string CustomerIdHintText
		{
			get
			{
				if (BankContact == null)
					return string.Empty;

				return BankContact.CustomerIdName;
			}
		}

		public string CustomerId
		{
			get
			{ 
				return customerId; 
			}
			set
			{ 
				customerId = value;
				PinValidationState = PasswordValidation.Unchecked;

				RaisePropertyChanged(() => IsCustomerIdInputTextTooLong);
				RaisePropertyChanged("CustomerId");
			}
		}

		public bool IsCustomerIdInputTextTooLong
		{
			get
			{
				// CustomerId has no initial value, so null is treated as not too long.
				if (CustomerId != null)
					return CustomerId.Length > 30;
				else
					return false;
			}
		}

		public string Pin
		{
			get
			{ 
				// Returns an empty string when no PIN has been entered yet, so CanSendUserData can
				// check its length safely.
				return pin?.ToPlainString() ?? string.Empty; 
			}
			set
			{ 
				pin = new BACSecureString(value);
				PinValidationState = PasswordValidation.Unchecked;

				RaisePropertyChanged(() => CanSendUserData);
				RaisePropertyChanged("Pin");
			}

		}

		public PasswordValidation PinValidationState
		{ 
			get
			{ 
				return pinValidationState; 
			}
			set
			{ 
				pinValidationState = value;
				RaisePropertyChanged("PinValidationState");
			}
		}

		public bool ShouldSavePin
		{ 
			get
			{ 
				return shouldSavePin; 
			}
			set
			{
				// Setting true does not change the field directly; a confirmation alert is shown,
				// and the field is updated only in its confirm or decline callback.
				if (value == true)
				{
					alertService.ShowConfirmationAlert(NMResources.GetString("add_bank_contact_pin_tan_method_view_save_pin_alert_title") , 
					                                   NMResources.GetString("add_bank_contact_pin_tan_method_view_save_pin_alert_message"), 
					                                   NMResources.GetString("add_bank_contact_pin_tan_method_view_save_pin_alert_decline_title"), 
					                                   NMResources.GetString("add_bank_contact_pin_tan_method_view_save_pin_alert_confirm_title"),
					                                   () => SaveUserPinAttributesAlertConfirmTapped(),
					                                   () => SaveUserPinAttributesAlertDeclineTapped());
				}
				else
				{					
					shouldSavePin = value;
					RaisePropertyChanged("ShouldSavePin");
				}
			}
		}


		public bool IsSendingUserData
		{ 
			get
			{ 
				return isSendingUserData; 
			}
			set
			{ 
				isSendingUserData = value;
				RaisePropertyChanged("IsSendingUserData");
			}
		}

		public bool HasProcessedUserData
		{ 
			get
			{ 
				return hasProcessedUserData; 
			}
			set
			{ 
				hasProcessedUserData = value;
				RaisePropertyChanged("HasProcessedUserData");
			}
		}

		public bool HasFinishAddBankContactProcess
		{ 
			get
			{ 
				return hasFinishAddBankContactProcess; 
			}
			set
			{ 
				hasFinishAddBankContactProcess = value;
				RaisePropertyChanged("HasFinishAddBankContactProcess");
			}
		}

		public bool CanSendUserData
		{ 
			get
			{ 
				// Only the user id and PIN are required; the customer id is optional.
				return UserID.Length > 0 && Pin.Length > 0; 
			}
		}

		public IMvxCommand CloseCommand 
		{
			get
			{
				// Each read creates a new command object; the command holds no state of its own.
				return new MvxCommand(() => CloseCommandTapped());
			}
		}

		public IMvxCommand ShowFinancesViewModelCommand 
		{
			get 
			{ 
				return new MvxCommand(() => ShowBankOverviewCommandTapped());
			}
		}

		public IMvxCommand SendUserDataCommand 
		{
			get 
			{ 
				return new MvxCommand(() => SendUserDataCommandTapped());
			}
		}
		#endregion

		#region commands

		void CloseCommandTapped()
		{	
			shouldGoBackToSecurityFunctionsList = true;
			ChangePresentation(new CloseNavigatedModalViewModelHint());
		}

		void ShowBankOverviewCommandTapped()
		{
			// Navigation is ignored while a validation is running.
			if (IsSendingUserData)
			{
				return;
			}

			// On Android the root view model is shown; every other platform closes the modal
			// instead.
			switch (deviceInfoService.Platform)
			{
				case NMPlatform.Android:
					ShowViewModel<RootViewModel>();
					break;
				default:
					ChangePresentation(new CloseNavigatedModalViewModelHint());
					break;
			}
		}

		void SaveUserPinAttributesAlertConfirmTapped()
		{
			shouldSavePin = false;			
			RaisePropertyChanged("ShouldSavePin");
		}

		void SaveUserPinAttributesAlertDeclineTapped()
		{
			shouldSavePin = true;            
			RaisePropertyChanged("ShouldSavePin");
		}

		void SendUserDataCommandTapped()
		{
			SendUserData();
		}

		/// <summary>
		/// Runs as async void from the command. The flow is: duplicate check, copy the inputs into
		/// the contact, validate (possibly with a TAN challenge), then Process under the update
		/// lock.
		/// </summary>
		async void SendUserData()
		{
			// The duplicate check runs before any state changes, so a duplicate only shows an
			// alert and leaves the form as it was.
			bool bankContactWithTheSameBankCodeUserIdAndCustomerIdExists = await bankContactProcessService.CheckForExistingBankContact(BankContact.BankCode, UserID, CustomerId);

			if (bankContactWithTheSameBankCodeUserIdAndCustomerIdExists)
			{
				string alertTitle = NMResources.GetString("alert_title_error");
				string alertMessage = NMResources.GetString("alert_message_bankcontact_already_exists");

				alertService.ShowInfoAlert(alertTitle, alertMessage, "OK");

				return;
			}

			IsSendingUserData = true;
			BankContact.UserId = UserID;

			// An empty customer id is stored as null, not as an empty string.
			if (!string.IsNullOrEmpty (CustomerId))
			{
				BankContact.CustomerId = CustomerId;
			}
			else
			{
				BankContact.CustomerId = null;
			}

			// The PIN is attached to the stored contact only when saving was chosen; validation
			// always uses the PIN through Credentials.
			if (ShouldSavePin)
			{
				BankContact.Pin = pin;
			}

			// The failure is captured rather than rethrown, so IsSendingUserData is reset first
			// and Process can handle success and failure on one path.
			Exception processException = null;

			try
			{
				var challengeOrResult = await bankContactProcessService.ValidatePinTanCredentials(new Credentials(BankContact, pin));

				if (challengeOrResult.HasChallenge)
				{
					var tanChallengeCompletionSource = new TaskCompletionSource<TanChallengeResult>();

					// Reads the active TAN method of the contact; a method whose TANFormat is 2
					// marks the contact as approved for the security function passed to
					// StoreChallenge.
					var activeTanMethod = (await ddbacContactProcessService.GetBACContact(BankContact, true, true, false)).GetActiveTanMethod();

					bool bankContactIsApprovedForSecurityFunction = activeTanMethod != null && activeTanMethod.TANFormat == 2;

					// The challenge is stored under an id that the SCA screen uses to find it.
					// That screen completes the TaskCompletionSource that is awaited below.
					string challengeId = challengeTempDataService.StoreChallenge(challengeOrResult.Challenge, BankContact?.GetBankContactDisplayString(), tanChallengeCompletionSource, bankContactIsApprovedForSecurityFunction);

					ShowViewModel<SCASecurityCheckViewModel>(new SCASecurityCheckViewModel.Input(challengeId));

					// Only Success finishes the validation; Cancelled, Suspended, Error and any
					// other value become exceptions, which the catch below captures.
					switch (await tanChallengeCompletionSource.Task)
					{
						case TanChallengeResult.Success:
							await bankContactProcessService.FinishValidatePinTanCredentials(challengeOrResult.Challenge);
							break;
						case TanChallengeResult.Cancelled:
							throw new ChallengeResponseCancelledException();
						case TanChallengeResult.Suspended:
							throw new ChallengeResponseSuspendedException();
						case TanChallengeResult.Error:
						default:
							throw new System.Exception("Error in TAN-Challenge result.");
					}
				}

				// Reached either when no challenge was needed or after a successful challenge; the
				// Valid state is what lets Process save the contact.
				BankContact.Characteristics.IsApproved = true;
				BankContact.Characteristics.IsSetupFinished = true;
				PinValidationState = PasswordValidation.Valid;
			}
			catch (Exception E)
			{
				processException = E;
			}
			finally
			{
				IsSendingUserData = false;
			}

			// A fresh GUID acts as the lock key, so this call releases only its own hold on
			// contact update tasks.
			var guid = System.Guid.NewGuid();
			string lockGuid = guid.ToString();

			try
			{
				automatedTasksService.PreventContactUpdateTask(lockGuid);

				await Process(BankContact, processException);
			}
			finally
			{
				// Released in finally, so update tasks are allowed again even if Process throws.
				automatedTasksService.AllowContactUpdateTask(lockGuid);
			}
		}

		async Task Process(BankContact processedBankContact, Exception exception)
		{
			// If the screen was closed while sending, nothing is reported, saved or synchronized.
			if (shouldGoBackToSecurityFunctionsList)
			{
				return;
			}

			// Each known exception type goes to its own reporting method. Only invalid credentials
			// also mark the PIN as Invalid.
			if (exception is InternetConnectionNotAvailableException)
			{
				exceptionReportingService.ReportInternetConnectionNotAvailableException(exception as InternetConnectionNotAvailableException);
			}
			else if (exception is InvalidCredentialsException)
			{
				PinValidationState = PasswordValidation.Invalid;
				exceptionReportingService.ReportInvalidCredentialsException(exception as InvalidCredentialsException);
			}
			else if (exception is BackendWarningException)
			{
				exceptionReportingService.ReportBackendWarningException(exception as BackendWarningException);
			}
			else if (exception is BackendErrorException)
			{
				exceptionReportingService.ReportBackendErrorException(exception as BackendErrorException);
			}
			else if (exception is UnexpectedBackendException)
			{
				exceptionReportingService.ReportUnexpectedBackendException(exception as UnexpectedBackendException);
			}
			else
			{
				var bacException = exception as DDBAC.Net.BACException;

				// A BACException with error code -1 and exactly this customer text is wrapped as
				// an InvalidTanMethodException before it is reported; other BACExceptions are
				// reported as they are.
				if (bacException != null && bacException.ErrorCode == -1 && bacException.ErrorCustomerText == "MobileTan is not allowed for this contact and no other security function exists.")
				{
					exceptionReportingService.ReportException(new InvalidTanMethodException(bacException.Message, bacException));
				}
				else if (exception != null)
				{
					exceptionReportingService.ReportException(exception);
				}
			}

			// Continues only after a successful validation. Every failure path leaves the state
			// Unchecked or Invalid and stops here.
			if (PinValidationState != PasswordValidation.Valid)
			{
				return;
			}

			try
			{					
				// The contact is saved as a one-element list through the bulk update call.
				await bankContactDataService.UpdateBankContacts(new System.Collections.Generic.List<BankContact>(){ processedBankContact });

				HasProcessedUserData = true;
			}
			catch (UnexpectedDatabaseException E)
			{
				HasProcessedUserData = false;
				exceptionReportingService.ReportUnexpectedDatabaseException(E);
			}
			catch (Exception E)
			{
				HasProcessedUserData = false;
				exceptionReportingService.ReportException(E);
			}

			// Published even if saving failed, since the catches above do not return.
			messenger.Publish(new UpdateFinancesMessage(this));

			var userData = new Credentials(BankContact, pin);

			// On iOS the credentials are handed off by message instead of syncing here; other
			// platforms synchronize directly and pass TanChallengeCallback for any further TAN
			// prompts.
			if (deviceInfoService.Platform == NMPlatform.iOS)
			{
				messenger.Publish(new UpdateBankContactWithCredentialsMessage(this, userData));
				return;
			}

			try
			{
				await synchronizationProcessService.SynchronizeDataForBankContact(userData, TanChallengeCallback);
			}
			catch (Exception E)
			{
				// Sync failures are only reported; HasProcessedUserData keeps the value set by the
				// save step.
				exceptionReportingService.ReportException(E);
			}
		}

		#endregion
	}
}
