/*
 * Runs the onboarding screen where a user starts adding a bank contact in one of three ways:
 * typing a bank code (BLZ or BIC), typing a user id, or scanning an easy setup QR code. Each input
 * setter validates on every change, and the resulting validation states drive the CanContinue
 * flags that enable the continue commands. On continue, a backend lookup returns bank info, and
 * the next view model is chosen by which security methods the bank offers (PIN/TAN and/or RDH10
 * key file). A scan result arrives either through a messenger message while the screen is
 * subscribed, or through the pending token when the screen reappears; both paths meet in
 * ProcessQrCodeInput.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using DDBAC.Net.FinTS;
using DDBAC.Net.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	public class AddBankContactOnBoardingViewModel : NMViewModel
	{
		#region Fields

		private readonly IBankCodeCheckService bankCodeCheckService;
		private readonly IDataContainerService dataContainerService;
		private readonly IBankContactProcessService bankContactProcessService;
		private readonly IExceptionReportingService exceptionReportingService;
		private readonly INMAlertService alertService;
		private readonly IQrCodeParseService qrCodeSplitService;
		private readonly IBankInfoBackendService bankInfoBackendService;
		private readonly INMDeviceInfoService deviceInfoService;
		private readonly ICameraPermissionsService cameraPermissionsService;
		private readonly IMvxMessenger messenger;
		/// <summary>
		/// Key passed to the scanner screen for storing the scanned text in the data container;
		/// non-null means a scan result may still be waiting to be read when this screen reappears.
		/// </summary>
		private string scanQrCodeToken;
		private MvxSubscriptionToken subscriptionToken;
		/// <summary>
		/// Single-slot gate (count 1, max 1) so that the messenger path and the reappear path into
		/// ProcessQrCodeInput do not run at the same time.
		/// </summary>
		private System.Threading.SemaphoreSlim semaphoreSlim;
		private BankCodeValidation bankCodeValidationState;
		private string bankCode;
		private string dravavanUserId;
		private DravavanUserIdValidation dravavanUserIdValidationState;
		private bool isProcessing;
		private bool hasScannedEasySetupCode;

		#endregion

		#region Constructors

		public AddBankContactOnBoardingViewModel(
			IBankCodeCheckService bankCodeCheckService,
			IBankInfoBackendService bankInfoBackendService,
			INMAlertService alertService,
			IQrCodeParseService qrCodeSplitService,
			IBankContactProcessService bankContactProcessService,
			IExceptionReportingService exceptionReportingService,
			IDataContainerService dataContainerService,
			INMDeviceInfoService deviceInfoService,
			ICameraPermissionsService cameraPermissionsService,
			IMvxMessenger messenger)
		{
			this.bankCodeCheckService = bankCodeCheckService;
			this.bankInfoBackendService = bankInfoBackendService;
			this.dataContainerService = dataContainerService;
			this.bankContactProcessService = bankContactProcessService;
			this.exceptionReportingService = exceptionReportingService;
			this.alertService = alertService;
			this.qrCodeSplitService = qrCodeSplitService;
			this.deviceInfoService = deviceInfoService;
			this.cameraPermissionsService = cameraPermissionsService;
			this.messenger = messenger;

			// Assigned through the properties rather than the fields so that bindings and the
			// CanContinue flags get change notifications from the start.
			DravavanUserIdValidationState = DravavanUserIdValidation.Unchecked;
			BankCodeValidationState = BankCodeValidation.Unchecked;
			semaphoreSlim = new System.Threading.SemaphoreSlim(1, 1);
		}

		#endregion




		#region Commands

		/// <summary>
		/// Each getter builds a new command on every access; the can-execute delegates read the
		/// current flags, so they reflect the latest validation state.
		/// </summary>
		public IMvxCommand SwitchToDravavanUserIdEntryCommand
		{
			get
			{
				return new MvxCommand(SwitchToDravavanUserIdEntry);
			}
		}

		public IMvxCommand SwitchToCustomBankCodeEntryCommand
		{
			get
			{
				return new MvxCommand(SwitchToCustomBankCodeEntry);
			}
		}

		public IMvxCommand ShowDravavanUserIdCommand
		{
			get
			{
				return new MvxCommand(ShowDravavanUserId, () => CanContinueWithDravavanUserId);
			}
		}

		public IMvxCommand ShowCustomBankCodeCommand
		{
			get
			{
				return new MvxCommand(ShowCustomBankCode, () => CanContinueWithCustomBankCode);
			}
		}

		public IMvxCommand CloseCommand
		{
			get
			{
				return new MvxCommand(Close);
			}
		}

		public IMvxCommand ShowQrCodeScannerViewModelCommand
		{
			get
			{
				return new MvxCommand(ShowQrCodeScannerViewModel);
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// The three CanContinue flags all read this state, so each of them is re-raised whenever
		/// it changes.
		/// </summary>
		public BankCodeValidation BankCodeValidationState
		{
			get { return bankCodeValidationState; }
			set
			{
				bankCodeValidationState = value;
				RaisePropertyChanged(() => BankCodeValidationState);
				RaisePropertyChanged(() => CanContinue);
				RaisePropertyChanged(() => CanContinueWithCustomBankCode);
				RaisePropertyChanged(() => CanContinueWithDravavanUserId);
			}
		}

		public string BankCode
		{
			get { return bankCode; }
			set
			{
				// The field is stored before ValidateBankCode runs because validation reads the
				// field, and notifications follow so that bindings see the updated state.
				bankCode = value;
				ValidateBankCode();
				RaisePropertyChanged(() => BankCode);
				RaisePropertyChanged(() => CanContinue);
			}
		}

		public string DravavanUserId
		{
			get { return dravavanUserId; }
			set
			{
				// Stored first because ValidateDravavanUserId reads the property, which returns
				// this field.
				dravavanUserId = value;
				ValidateDravavanUserId();
				RaisePropertyChanged(() => DravavanUserId);
				RaisePropertyChanged(() => CanContinue);
			}
		}

		public DravavanUserIdValidation DravavanUserIdValidationState
		{
			get { return dravavanUserIdValidationState; }
			set
			{
				dravavanUserIdValidationState = value;
				RaisePropertyChanged(() => DravavanUserIdValidationState);
				RaisePropertyChanged(() => CanContinue);
				RaisePropertyChanged(() => CanContinueWithCustomBankCode);
				RaisePropertyChanged(() => CanContinueWithDravavanUserId);
			}
		}

		/// <summary>
		/// True when either route is open; the user id route is checked first, but the result is
		/// the same either way.
		/// </summary>
		public bool CanContinue
		{
			get
			{
				if (CanContinueWithDravavanUserId)
				{
					return true;
				}
				else
				{
					return CanContinueWithCustomBankCode;
				}
			}
		}

		/// <summary>
		/// The user id route stays open only while the bank code is Unchecked or still incomplete.
		/// For example, with BankCodeValidationState FormallyCorrect and a FormallyCorrect user id,
		/// this returns false, so a fully typed bank code blocks the user id route.
		/// </summary>
		public bool CanContinueWithDravavanUserId
		{
			get
			{
				switch (BankCodeValidationState)
				{
					case BankCodeValidation.Unchecked:
					case BankCodeValidation.CanBecomeFormallyCorrect:
						return DravavanUserIdValidationState == DravavanUserIdValidation.FormallyCorrect;
				}

				return false;
			}
		}

		/// <summary>
		/// The bank code route is open only while the user id field is Unchecked (empty).
		/// Incomplete (CanBecomeFormallyCorrect) codes are accepted here, and
		/// ValidateBankCodeFormally filters them out again at submit; Valid and Invalid fall
		/// through to false.
		/// </summary>
		public bool CanContinueWithCustomBankCode
		{
			get
			{
				if (DravavanUserIdValidationState != DravavanUserIdValidation.Unchecked)
				{
					return false;
				}

				switch (BankCodeValidationState)
				{
					case BankCodeValidation.Unchecked:
						return false;
					case BankCodeValidation.CanBecomeFormallyCorrect:
						return true;
					case BankCodeValidation.FormallyCorrect:
						return true;
					case BankCodeValidation.FormallyIncorrect:
						return false;
				}

				return false;
			}
		}

		public bool IsProcessing
		{
			get { return isProcessing; }
			set { isProcessing = value;
				RaisePropertyChanged(() => IsProcessing);
			}
		}

		public bool IsTablet
		{
			// Any form factor other than phone counts as a tablet.
			get { return deviceInfoService.FormFactor != QuasaDex.Misc.Core.NMFormFactor.Phone; }
		}

		public bool HasScannedEasySetupCode
		{
			get { return hasScannedEasySetupCode; }
			set { hasScannedEasySetupCode = value;
				RaisePropertyChanged(() => HasScannedEasySetupCode);
			}
		}

		public string ContinueWithDravavanButtonTitle
		{
			get
			{
				return NMResources.GetString("add_bank_contact_on_boarding_view_continue_with_dravavan_button_title");
			}
		}

		public string DravavanBankButtonTitle
		{
			get
			{
				return NMResources.GetString("add_bank_contact_on_boarding_view_dravavan_bank_button_title");
			}
		}

		public string OtherBankButtonTitle
		{
			get
			{
				return NMResources.GetString("add_bank_contact_on_boarding_view_other_bank_button_title");
			}
		}

		#endregion

		#region Public Functions

		/// <summary>
		/// Unchecked and the formal states come from local checks while typing; Valid and Invalid
		/// are set only after a backend lookup.
		/// </summary>
		public enum BankCodeValidation
		{
			Unchecked,
			CanBecomeFormallyCorrect,
			FormallyCorrect,
			FormallyIncorrect,
			Valid,
			Invalid
		}

		public enum DravavanUserIdValidation
		{
			Unchecked,
			FormallyCorrect,
			Valid,
			Invalid,
			AlreadyExists
		}

		/// <summary>
		/// Subscribes on every appearance, paired with the unsubscribe in OnViewModelWillDisappear,
		/// so scan messages are handled only while the screen is visible.
		/// </summary>
		public override async void OnViewModelWillAppear()
		{
			subscriptionToken = messenger.Subscribe<QrCodeScanCompletedMessage>(OnQrCodeScanCompleted);
			base.OnViewModelWillAppear();

			if (scanQrCodeToken != null)
			{
				// The token is cleared before the await so that a later appearance does not
				// process the same scan again.
				string token = scanQrCodeToken;
				scanQrCodeToken = null;
				await ProcessQrCodeInput(token);
			}
		}

		public override void OnViewModelWillDisappear()
		{
			base.OnViewModelWillDisappear();

			if (subscriptionToken != null)
			{
				messenger.Unsubscribe<QrCodeScanCompletedMessage>(subscriptionToken);
			}
		}

		#endregion

		#region Private Functions

		private void ClearInputs()
		{
			BankCodeValidationState = BankCodeValidation.Unchecked;
			bankCode = string.Empty;
			RaisePropertyChanged(() => BankCode);

			DravavanUserIdValidationState = DravavanUserIdValidation.Unchecked;
			dravavanUserId = string.Empty;
			RaisePropertyChanged(() => DravavanUserId);
		}

		/// <summary>
		/// async void because it is a messenger callback; the work itself is in ProcessQrCodeInput.
		/// </summary>
		private async void OnQrCodeScanCompleted(QrCodeScanCompletedMessage message)
		{
			await ProcessQrCodeInput(message.Token);
		}

		/// <summary>
		/// Reads the scanned text stored under the token, parses it, and puts its bank code into
		/// BankCode, which runs validation through the setter. It then looks up the bank and goes
		/// to the key data screen with the code's user id and version, or shows an alert if the
		/// bank lacks that method. If no text is stored under the token, nothing happens. Any
		/// failure resets HasScannedEasySetupCode.
		/// </summary>
		private async Task ProcessQrCodeInput(string token)
		{
			bool hasEnteredSemaphore = false;
			try
			{
				string qrCodeText;
				EasySetupQrCode easySetupQrCode;

				// Waits at most 100 ms; the result records whether a slot was taken, so the
				// finally block releases only a slot this call holds.
				hasEnteredSemaphore = await semaphoreSlim.WaitAsync(100);

				if (dataContainerService.TryGetData<string>(token, true, out qrCodeText))
				{
					easySetupQrCode = await qrCodeSplitService.ParseEasySetupQrCode(qrCodeText);
					BankCode = easySetupQrCode.BankCode;
					HasScannedEasySetupCode = true;

					try
					{
						BankInfo bankInfo = await bankInfoBackendService.GetBankInfoForBankWithBankCode(BankCode);

						if (BankInfoExtensionMethods.IsKeyDataMethodSupported(bankInfo))
						{
							ShowViewModel<AddBankContactKeyDataMethodViewModel>(new AddBankContactKeyDataMethodViewModel.Input(BankCode, bankInfo.Name, bankInfo.Bic, easySetupQrCode.UserId, easySetupQrCode.Version));
						}
						else
						{
							alertService.ShowInfoAlert(
								NMResources.GetString("add_bank_contact_on_boarding_view_bank_dont_support_key_data_method_title"),
								NMResources.GetString("add_bank_contact_on_boarding_view_bank_dont_support_key_data_method_message"),
								"OK");
						}

						// Cleared after either the navigation or the alert, which also reruns bank
						// code validation on an empty string; on failure the scanned code stays in
						// the field.
						BankCode = String.Empty;
					}
					catch (InternetConnectionNotAvailableException exception)
					{
						HasScannedEasySetupCode = false;
						exceptionReportingService.ReportInternetConnectionNotAvailableException(exception, true);
					}
					catch (Exception exception)
					{
						HasScannedEasySetupCode = false;
						exceptionReportingService.ReportException(exception, true);
					}
				}
			}
			catch (InvalidQrCodeException exception)
			{
				HasScannedEasySetupCode = false;
				exceptionReportingService.ReportInvalidQrCodeException(exception, true);
			}
			catch (WebserviceChangedByQrCodeException exception)
			{
				HasScannedEasySetupCode = false;
				// The alert text is built from a resource format string with the new URL from the
				// exception.
				string description = String.Format(NMResources.GetString("scan_qr_code_view_webservice_change_description"), exception.NewUrl);
				alertService.ShowInfoAlert(NMResources.GetString("scan_qr_code_view_webservice_change_title"), description, "OK");
			}
			finally
			{
				if (hasEnteredSemaphore)
				{
					semaphoreSlim.Release();
				}
			}
		}

		/// <summary>
		/// Three-way check on the code with its whitespace removed, so "1234 5678" is tested as
		/// "12345678". A complete BLZ or BIC gives FormallyCorrect. A partly typed code for which
		/// either CanBecome check returns true gives CanBecomeFormallyCorrect. Anything else gives
		/// FormallyIncorrect.
		/// </summary>
		private void ValidateBankCode()
		{
			string blz;
			bool validBankCode;
			bool canBecomeValidBankCode;

			blz = bankCode.StripWhitespace();

			validBankCode = bankCodeCheckService.IsFormallyCorrectBlz(blz) || bankCodeCheckService.IsFormallyCorrectBic(blz);
			canBecomeValidBankCode = bankCodeCheckService.CanBecomeFormallyCorrectBlz(blz) || bankCodeCheckService.CanBecomeFormallyCorrectBic(blz);

			if (validBankCode)
			{
				BankCodeValidationState = BankCodeValidation.FormallyCorrect;
			}
			else
			{
				if (canBecomeValidBankCode)
				{
					BankCodeValidationState = BankCodeValidation.CanBecomeFormallyCorrect;
				}
				else
				{
					BankCodeValidationState = BankCodeValidation.FormallyIncorrect;
				}
			}
		}

		/// <summary>
		/// Stricter two-state check used at submit: an incomplete code that was
		/// CanBecomeFormallyCorrect while typing becomes FormallyIncorrect here.
		/// </summary>
		private void ValidateBankCodeFormally()
		{
			string blz = BankCode.StripWhitespace();
			bool validBankCode = bankCodeCheckService.IsFormallyCorrectBlz(blz) || bankCodeCheckService.IsFormallyCorrectBic(blz);

			BankCodeValidationState = validBankCode ? BankCodeValidation.FormallyCorrect : BankCodeValidation.FormallyIncorrect;
		}

		/// <summary>
		/// Checks only for emptiness, so the result is either Unchecked (null or empty) or
		/// FormallyCorrect (any other text).
		/// </summary>
		private void ValidateDravavanUserId()
		{
			if (string.IsNullOrEmpty(DravavanUserId))
			{
				DravavanUserIdValidationState = DravavanUserIdValidation.Unchecked;
				return;
			}

			DravavanUserIdValidationState = DravavanUserIdValidation.FormallyCorrect;
		}

		/// <summary>
		/// Runs the formal check, then the backend lookup, then picks the next screen from the
		/// bank's security methods. An incomplete or malformed code returns silently with state
		/// FormallyIncorrect, before IsProcessing is set.
		/// </summary>
		private async Task GetSecurityMethodsForBankCodeAndShowAddBankContactChooseMethodViewModel(string bankCode)
		{
			bool pinAndTan = false;
			bool keyData = false;

			ValidateBankCodeFormally();
			if (BankCodeValidationState == BankCodeValidation.FormallyIncorrect)
			{
				return;
			}

			try
			{
				IsProcessing = true;
				var bankInfo = await bankContactProcessService.GetBankInfoForBankWithBankCode(bankCode.StripWhitespace());
				// Reaching this line means the backend knew the code, so the state is upgraded to
				// Valid before the method checks.
				BankCodeValidationState = BankCodeValidation.Valid;

				pinAndTan = bankInfo.SecurityMethods.Contains(SecurityMethod.Pin);
				keyData = bankInfo.SecurityMethods.Contains(SecurityMethod.RDH10KeyFile);

				// Key file only goes to the key data screen, PIN only to the PIN/TAN screen, and
				// both to the chooser. With neither method, no screen is shown but BankCode is
				// still cleared.
				if (pinAndTan == false)
				{
					if (keyData == true)
					{
						ShowViewModel<AddBankContactKeyDataMethodViewModel>(new AddBankContactKeyDataMethodViewModel.Input(bankInfo.BankCode, bankInfo.Name, bankInfo.Bic));
					}
				}
				else if (pinAndTan == true && keyData == false)
				{
					ShowViewModel<AddBankContactPinTanMethodViewModel>(new AddBankContactPinTanMethodViewModel.Input(bankInfo.BankCode, bankInfo.Name, bankInfo.Bic, bankInfo.UserIdHintText, bankInfo.CustomerIdHintText));
				}
				else
				{
					ShowViewModel<AddBankContactChooseMethodViewModel>(new AddBankContactChooseMethodViewModel.Input(bankInfo.BankCode, bankInfo.Name, bankInfo.Bic, pinAndTan, keyData, bankInfo.UserIdHintText, bankInfo.CustomerIdHintText));
				}
				// Clearing goes through the setter, so validation reruns on the empty string and
				// replaces the Valid state.
				BankCode = String.Empty;
			}
			catch (InternetConnectionNotAvailableException exception)
			{
				exceptionReportingService.ReportInternetConnectionNotAvailableException(exception, true);
			}
			catch (InvalidBankCodeException)
			{
				// The alert quotes BankCode as entered, whitespace included, while the lookup used
				// the stripped value.
				string alertMessage = String.Format(NMResources.GetString("add_bank_contact_on_boarding_view_bankcode_invalid_alert_message"), BankCode);
				alertService.ShowInfoAlert(NMResources.GetString("add_bank_contact_on_boarding_view_bankcode_invalid_alert_title"), alertMessage, "OK");
				BankCodeValidationState = BankCodeValidation.Invalid;
			}
			catch (UnexpectedBackendException exception)
			{
				exceptionReportingService.ReportUnexpectedBackendException(exception, true);
				BankCodeValidationState = BankCodeValidation.Invalid;
			}
			catch (Exception exception)
			{
				// Other failures are reported, but the validation state is left unchanged.
				exceptionReportingService.ReportException(exception, true);
			}
			finally
			{
				// Runs on every path after the try starts, so the busy indicator never stays on
				// after an exception.
				IsProcessing = false;
			}
		}

		/// <summary>
		/// Looks up bank info for the user id, refuses the id if a matching bank contact already
		/// exists, then picks the next screen from the security methods. With neither method
		/// offered, no screen is shown but ClearInputs still runs.
		/// </summary>
		private async Task GetSecurityMethodsForDravavanUserIdAndAppropriateViewModel()
		{
			bool pinAndTan = false;
			bool keyData = false;

			ValidateDravavanUserId();
			if (DravavanUserIdValidationState == DravavanUserIdValidation.Invalid)
			{
				return;
			}

			try
			{
				IsProcessing = true;
				var bankInfo = await bankContactProcessService.GetBankInfoForDravavanUserId(DravavanUserId);
				// Runs before the state becomes Valid and before any navigation, so an existing
				// contact ends in the DatabaseObjectExistsException handler with state
				// AlreadyExists.
				await CheckForExistingBankContactAndShowBankContactOrScanQrCodeViewModel(bankInfo);
				DravavanUserIdValidationState = DravavanUserIdValidation.Valid;

				pinAndTan = bankInfo.SecurityMethods.Contains(SecurityMethod.Pin);
				keyData = bankInfo.SecurityMethods.Contains(SecurityMethod.RDH10KeyFile);

				if (pinAndTan == true && keyData == false)
				{
					ShowViewModel<AddBankContactPinTanMethodViewModel>(new AddBankContactPinTanMethodViewModel.Input(bankInfo.BankCode, bankInfo.Name, bankInfo.Bic, DravavanUserId, bankInfo.UserIdHintText, bankInfo.CustomerIdHintText));
				}
				else if (pinAndTan == false && keyData == true)
				{
					ShowViewModel<AddBankContactKeyDataMethodViewModel>(new AddBankContactKeyDataMethodViewModel.Input(bankInfo.BankCode, bankInfo.Name, bankInfo.Bic, DravavanUserId, true));
				}
				else if (pinAndTan == true && keyData == true)
				{
					ShowViewModel<AddBankContactChooseMethodViewModel>(new AddBankContactChooseMethodViewModel.Input(bankInfo.BankCode, bankInfo.Name, bankInfo.Bic, DravavanUserId, pinAndTan, keyData, bankInfo.UserIdHintText, bankInfo.CustomerIdHintText));
				}

				// Resets both fields and both states after a successful lookup, so the screen is
				// empty when the user comes back.
				ClearInputs();
			}
			catch (InternetConnectionNotAvailableException exception)
			{
				exceptionReportingService.ReportInternetConnectionNotAvailableException(exception, true);
			}
			catch (InvalidBankCodeException)
			{
				DravavanUserIdValidationState = DravavanUserIdValidation.Invalid;
				string title = NMResources.GetString("add_bank_contact_on_boarding_view_userId_invalid_alert_title");
				string description = String.Format(NMResources.GetString("add_bank_contact_on_boarding_view_userId_invalid_alert_message"), DravavanUserId);
				alertService.ShowInfoAlert(title, description, "OK");
			}
			catch (UnexpectedBackendException exception)
			{
				exceptionReportingService.ReportUnexpectedBackendException(exception, true);
				DravavanUserIdValidationState = DravavanUserIdValidation.Invalid;
			}
			catch (DatabaseObjectExistsException)
			{
				string title = NMResources.GetString("alert_title_error");
				string description = NMResources.GetString("alert_message_bankcontact_already_exists");
				alertService.ShowInfoAlert(title, description, "OK");
				DravavanUserIdValidationState = DravavanUserIdValidation.AlreadyExists;
			}
			catch (Exception exception)
			{
				exceptionReportingService.ReportException(exception, true);
			}
			finally
			{
				IsProcessing = false;
			}
		}

		/// <summary>
		/// Turns a positive existence check into a DatabaseObjectExistsException so that the
		/// caller's catch chain handles it; null is passed as the third argument.
		/// </summary>
		private async Task CheckForExistingBankContactAndShowBankContactOrScanQrCodeViewModel(BankInfo bankInfo)
		{
			bool bankContactExists = await bankContactProcessService.CheckForExistingBankContact(bankInfo.BankCode, DravavanUserId, null);
			if (bankContactExists)
			{
				throw new DatabaseObjectExistsException(String.Format("A bank-contact with the given credentials already exists: bankCode={0}, DravavanUserId={1}", bankInfo.BankCode, DravavanUserId));
			}
		}

		/// <summary>
		/// Switching to either entry mode clears both inputs, so the states of one route cannot
		/// block the other through the CanContinue rules.
		/// </summary>
		private void SwitchToDravavanUserIdEntry()
		{
			ClearInputs();
		}

		private void SwitchToCustomBankCodeEntry()
		{
			ClearInputs();
		}

		/// <summary>
		/// async void because it is a command target; errors are handled inside the awaited method.
		/// </summary>
		private async void ShowDravavanUserId()
		{
			await GetSecurityMethodsForDravavanUserIdAndAppropriateViewModel();
		}

		private async void ShowCustomBankCode()
		{
			await GetSecurityMethodsForBankCodeAndShowAddBankContactChooseMethodViewModel(BankCode);
		}

		/// <summary>
		/// Asks the framework to close this view model.
		/// </summary>
		private void Close()
		{
			Close(this);
		}

		private void ShowQrCodeScannerViewModel()
		{
			if (cameraPermissionsService.HasCameraPermissions())
			{
				// The token is stored before navigation, so that when this screen reappears
				// OnViewModelWillAppear can read the scanned text under it.
				scanQrCodeToken = Guid.NewGuid().ToString();
				//Show the ScanQrCodeViewModel with the token
				ShowViewModel <ScanQrCodeViewModel>(new { dataContainerQrCodeTextReferenceKey = scanQrCodeToken });
			}
			else
			{
				// Without camera permission only an alert is shown and no token is stored.
				alertService.ShowInfoAlert(NMResources.GetString("scan_qr_code_view_alert_title"), NMResources.GetString("scan_qr_code_view_permission_denied"), "OK");
			}
		}

		#endregion
	}
}
