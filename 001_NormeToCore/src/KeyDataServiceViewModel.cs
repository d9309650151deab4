/*
 * Loads one bank contact by id and lets the user act on its key data: show RDH key information,
 * call a hotline, lock or synchronize the contact, resend an INI letter, or close the screen. Init
 * stores the bank code and contact id, then loads the contact asynchronously into BankContact.
 * Lock and synchronize work the same way: they get credentials for the contact, call the process
 * service, and close the screen on success. Exceptions are reported instead of rethrown, and
 * IsProcessing is cleared in a finally block. The lock and synchronize commands are cached so that
 * the BankContact setter can refresh their can-execute state.
 */
using MvvmCross.Core.ViewModels;
using System;
using System.Threading.Tasks;
using QuasaDex.Core.Core;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	public class KeyDataServiceViewModel : NMViewModel, INMCloseableViewModel
	{
		private readonly IPhoneCallService _bankPhoneCallService;
		private readonly IBankContactDataService _bankContactDataService;
		private readonly IBankContactProcessService _bankContactProcessService;
		private readonly ICredentialsService _credentialsService;
		private readonly IRdhKeyInfoProcessService _rdhKeyInfoProcessService;
		private readonly IExceptionReportingService _exceptionReportingService;
		private readonly IAsyncAlertService _asyncAlertService;

		/// <summary>
		/// Used only to decide whether the hotline is available.
		/// </summary>
		private string _bankCode;
		/// <summary>
		/// Kept so the INI letter screen can be opened without the loaded contact.
		/// </summary>
		private int _bankContactId;
		private BankContact _bankContact;
		private bool _isProcessing;
		private IMvxCommand _synchronizeBankContactCommand;
		private IMvxCommand _lockBankContactCommand;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="phoneCallService">PhoneCallService</param>
		/// <param name="bankContactDataService">BankContactDataService</param>
		/// <param name="bankContactProcessService">BankContactProcessService</param>
		/// <param name="rdhKeyInfoProcessService">RdhKeyInfoProcessService</param>
		/// <param name="credentialsService">CredentialsService</param>
		/// <param name="exceptionReportingService">ExceptionReportingService</param>
		/// <param name="asyncAlertService">AsyncAlertService</param>
		public KeyDataServiceViewModel(IPhoneCallService phoneCallService, IBankContactDataService bankContactDataService,
			IBankContactProcessService bankContactProcessService, ICredentialsService credentialsService, IRdhKeyInfoProcessService rdhKeyInfoProcessService,
			IExceptionReportingService exceptionReportingService, IAsyncAlertService asyncAlertService)
		{
			_bankPhoneCallService = phoneCallService;
			_bankContactDataService = bankContactDataService;
			_credentialsService = credentialsService;
			_bankContactProcessService = bankContactProcessService;
			_rdhKeyInfoProcessService = rdhKeyInfoProcessService;
			_exceptionReportingService = exceptionReportingService;
			_asyncAlertService = asyncAlertService;
		}

		/// <summary>
		/// Initialize process
		/// </summary>
		/// <param name="input">KeyDataInput</param>
		public async void Init(KeyDataServiceInput input)
		{
			// The bank code and id are stored before the await, so the hotline check and the INI
			// letter command work while the contact is still loading.
			_bankCode = input.BankCode;
			_bankContactId = input.BankContactId;
			// Until this await completes, BankContact stays null and both lock and synchronize
			// stay disabled through CanLockKey.
			BankContact = await _bankContactDataService.GetBankContact (input.BankContactId);
		}

		public BankContact BankContact
		{
			get { return _bankContact; }
			set
			{
				_bankContact = value;
				RaisePropertyChanged("BankContact");
				// Reading the command properties here creates the cached commands if needed, so
				// notification works even before the view has bound them.
				SynchronizeBankContactCommand.RaiseCanExecuteChanged();
				LockBankContactCommand.RaiseCanExecuteChanged();
			}
		}

		public string HintText
		{
			get { return NMResources.GetString("key_data_service_view_call_hotline_hint"); }
		}

		public bool IsHotlineAvailable
		{
			get { return BankCodeConstants.IsDravavanBankCode(_bankCode); }
		}

		public string HotlinePhoneNumberDisplayString
		{
			get { return NMResources.GetString ("phone_number_for_dravavan_hotline"); }
		}

		public bool IsProcessing
		{
			get { return _isProcessing; }
			set
			{
				_isProcessing = value;
				RaisePropertyChanged("IsProcessing");
			}
		}

		public IMvxCommand ShowKeyInfoCommand
		{
			get
			{
				// This command has no can-execute check, so it can run before the contact has
				// loaded.
				return new MvxCommand(async () => await ShowKeyInfo());
			}
		}

		/// <summary>
		/// Show service telephone number
		/// </summary>
		public IMvxCommand CallHotlineCommand
		{
			get
			{
				// A new command is built on each get; its can-execute result depends only on the
				// bank code set in Init.
				return new MvxCommand(
					() => CallHotline(), 
					() => CanCallHotline());
			}
		}

		/// <summary>
		/// Shows alert to confirm locking key. Then try to lock bank contact.
		/// </summary>
		public IMvxCommand LockBankContactCommand
		{
			get
			{
				if (_lockBankContactCommand == null)
				{
					_lockBankContactCommand = new MvxCommand(
						() => LockBankContact(),
						() => CanLockKey());
				}
				return _lockBankContactCommand;
			}
		}

		/// <summary>
		/// Try to synchronize bank contact.
		/// </summary>
		public IMvxCommand SynchronizeBankContactCommand
		{
			get
			{
				if (_synchronizeBankContactCommand == null)
				{
					_synchronizeBankContactCommand = new MvxCommand(
						async () => await SynchronizeBankContact(),
						() => CanLockKey());
				}
				return _synchronizeBankContactCommand;
			}
		}

		/// <summary>
		/// Closes the view model
		/// </summary>
		public IMvxCommand CloseCommand
		{
			get
			{
				return new MvxCommand(() => Close(this));
			}
		}

		/// <summary>
		/// Shows SendIniLetterAgainView
		/// </summary>
		public IMvxCommand ShowSendIniLetterAgainViewModelCommand
		{
			get
			{
				return new MvxCommand(() => ShowSendIniLetterAgainViewModel());
			}
		}

		private async Task ShowKeyInfo()
		{
			try
			{
				var credentials = await _credentialsService.GetCredentialsForBankContact(BankContact, ommitSavingEnteredCredentialsOption: false);
				// A null result means no credentials were obtained, and nothing is shown.
				if (credentials != null)
				{
					var rdhKeyInfo = await _rdhKeyInfoProcessService.GetRdhKeyInfoForBankContact(credentials);
					var title = NMResources.GetString("key_data_service_view_information_title");
					// The localized format receives the security procedure, key number and key
					// version as placeholders 0, 1 and 2.
					var message = string.Format(NMResources.GetString("key_data_service_view_information_message"), rdhKeyInfo.SecurityProcedure, rdhKeyInfo.KeyNumber, rdhKeyInfo.KeyVersion);
					await _asyncAlertService.ShowInfoAlert(title, message, "OK");
				}
			}
			catch (Exception ex)
			{
				_exceptionReportingService.ReportException(ex);
			}
		}

		private void CallHotline()
		{
			_bankPhoneCallService.StartPhoneCallWithDravavanHotline(askForUserConfirmation: true);
		}

		private bool CanCallHotline()
		{
			return this.IsHotlineAvailable;
		}

		private void ShowSendIniLetterAgainViewModel()
		{
			ShowViewModel<SendIniLetterAgainViewModel>(new SendIniLetterAgainInput(_bankContactId));
		}

		/// <summary>
		/// This is async void because the command takes a plain action. The confirmation is awaited
		/// first, and any result other than Confirmed leaves the contact untouched.
		/// </summary>
		private async void LockBankContact()
		{
			var alertResult = await _asyncAlertService.ShowConfirmationAlert(
				title: NMResources.GetString("common_caution"), 
				message: NMResources.GetString("key_data_service_view_lock_key_alert_message"), 
				buttonTextConfirm: NMResources.GetString("key_data_service_view_lock_key_alert_confirmation"),
				buttonTextDecline: NMResources.GetString("cancel"));
			if (alertResult == ConfirmationAlertResult.Confirmed)
			{
				await LockKey();
			}
		}

		private async Task LockKey()
		{
			// Guards against the command running before Init has loaded the contact.
			if (_bankContact == null)
			{
				return;
			}

			try
			{
				// IsProcessing is set inside the try, so the finally block clears it on every
				// path: success, null credentials, or an exception.
				IsProcessing = true;
				var credentials = await _credentialsService.GetCredentialsForBankContact(_bankContact, ommitSavingEnteredCredentialsOption: false);
				if (credentials != null)
				{
					await _bankContactProcessService.LockBankContact(credentials);
					// The success alert is awaited before Close, so the screen stays open until
					// the user dismisses the alert.
					await ShowKeyLockedAlert();
					Close(this);
				}
			}
			catch (Exception ex)
			{
				_exceptionReportingService.ReportException(ex);
			}
			finally
			{
				IsProcessing = false;
			}
		}

		private async Task ShowKeyLockedAlert()
		{
			var title = NMResources.GetString("key_data_service_view_locking_successful_alert_title");
			var message = NMResources.GetString("key_data_service_view_locking_successful_alert_message");
			await _asyncAlertService.ShowInfoAlert(title, message, "OK");
		}

		private bool CanLockKey()
		{
			// Can-execute check shared by the lock and synchronize commands.
			return this.BankContact != null;
		}

		/// <summary>
		/// Follows the same credentials, process call and close sequence as LockKey, but shows no
		/// success alert.
		/// </summary>
		private async Task SynchronizeBankContact()
		{
			if (_bankContact == null)
			{
				return;
			}

			try
			{
				IsProcessing = true;
				var credentials = await _credentialsService.GetCredentialsForBankContact(_bankContact, ommitSavingEnteredCredentialsOption: false);
				if (credentials != null)
				{
					await _bankContactProcessService.SynchronizeBankContact(credentials);
					// The screen closes only after a successful synchronization. With null
					// credentials it stays open with IsProcessing cleared.
					Close(this);
				}
			}
			catch (Exception ex)
			{
				_exceptionReportingService.ReportException(ex);
			}
			finally
			{
				IsProcessing = false;
			}
		}

		/// <summary>
		/// Navigation parameter for Init. It carries the bank code and the contact id.
		/// </summary>
		public class KeyDataServiceInput
		{
			public KeyDataServiceInput()
			{
				// parameterless constructor for serialization
			}

			public KeyDataServiceInput(string bankCode, int bankContactId)
			{
				this.BankCode = bankCode;
				this.BankContactId = bankContactId;
			}

			/// <summary>
			/// The setters are private, so values can only be set through the two-argument
			/// constructor or by the serializer.
			/// </summary>
			public string BankCode { get; private set; }

			public int BankContactId { get; private set; }
		}
	}
}
