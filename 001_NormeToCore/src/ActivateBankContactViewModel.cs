/*
 * Backs a screen for one bank contact, loaded by id, with actions to resend an INI letter, call
 * two hotlines, lock, synchronize or delete the contact. Init loads the contact through the data
 * service, and the BankContact setter then refreshes the hotline availability and both hotline
 * commands. Lock and synchronize follow the same path: they need a loaded contact, set
 * IsProcessing, fetch credentials, call the process service and close the view model. Failures go
 * to the exception reporting service, and a finally block clears IsProcessing.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using MvvmCross.Core.ViewModels;
using QuasaDex.Core.Core;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	public class ActivateBankContactViewModel : NMViewModel
	{

		#region Fields

		private readonly IBankContactDataService bankContactDataService;
		private readonly IBankContactProcessService bankContactProcessService;
		private readonly ICredentialsService credentialsService;
		private readonly IPhoneCallService phoneCallService;

		private readonly IExceptionReportingService exceptionReportingService;
		private readonly IAsyncAlertService alertService;

		private BankContact bankContact;
		/// <summary>
		/// True only while LockBankContact or SynchronizeBankContact runs; their finally blocks
		/// reset it on every exit path.
		/// </summary>
		private bool isProcessing;

		/// <summary>
		/// The hotline commands are cached so that RaiseCanExecuteChanged in the BankContact setter
		/// reaches the same instances the view is bound to.
		/// </summary>
		private IMvxCommand callHotlineCommand;
		private IMvxCommand callForeignCountriesHotlineCommand;

		#endregion

		public ActivateBankContactViewModel(IBankContactProcessService bankContactProcessService, IBankContactDataService bankContactDataService, IExceptionReportingService exceptionReportingService, IPhoneCallService phoneCallService, ICredentialsService credentialsService, IAsyncAlertService alertService)
		{
			this.bankContactProcessService = bankContactProcessService;

			this.bankContactDataService = bankContactDataService;

			this.exceptionReportingService = exceptionReportingService;
			this.phoneCallService = phoneCallService;

			this.credentialsService = credentialsService;
			this.alertService = alertService;
		}


		#region Init
		/// <summary>
		/// The loaded contact is assigned through the property, not the field, so that change
		/// notifications and can-execute refreshes fire once it arrives.
		/// </summary>
		public async void Init(int bankContactId)
		{
			BankContact = await bankContactDataService.GetBankContact(bankContactId);
		}
		#endregion

		#region Properties

		public BankContact BankContact
		{
			get
			{
				return bankContact;
			}
			set
			{
				bankContact = value;
				RaisePropertyChanged("BankContact");
				// IsHotlineAvailable is derived from the contact, so bindings and both hotline
				// commands must re-evaluate whenever it changes. Reading the command properties
				// here also creates them if they do not exist yet.
				RaisePropertyChanged(() => this.IsHotlineAvailable);
				this.CallHotlineCommand.RaiseCanExecuteChanged();
				this.CallForeignCountriesHotlineCommand.RaiseCanExecuteChanged();
			}
		}

		public string DescriptionTitle
		{
			get
			{
				return NMResources.GetString("activate_bank_contact_description_title");
			}
		}

		public string Description
		{
			get
			{
				return NMResources.GetString("activate_bank_contact_description");
			}
		}

		public string MoreOptionsTitle
		{
			get
			{
				return NMResources.GetString("activate_bank_contact_more_options");
			}
		}

		public string SendIniLetterAgainTitle
		{
			get
			{
				return NMResources.GetString("activate_bank_contact_send_ini_letter_again");
			}
		}

		public string DisableKeyTitle
		{
			get
			{
				return NMResources.GetString("activate_bank_contact_disable_key");
			}
		}

		public string SubmitKeyTitle
		{
			get
			{
				return NMResources.GetString("activate_bank_contact_submit_key");
			}
		}

		/// <summary>
		/// Read afresh from the current contact on each call; it serves both as a bindable flag and
		/// as the can-execute test of the two hotline commands.
		/// </summary>
		public bool IsHotlineAvailable
		{
			get
			{
				return bankContact.IsDravavanBankContact();
			}
		}

		public string HotlinePhoneNumberDisplayString
		{
			get
			{
				return NMResources.GetString("activate_bank_contact_call_hotline");
			}
		}

		public string ForeignCountriesHotlinePhoneNumberDisplayString
		{
			get
			{
				return NMResources.GetString("activate_bank_contact_foreign_countries_call_hotline");
			}
		}

		public string DeleteAccountDisplayString
		{
			get
			{
				return NMResources.GetString("activate_bank_contact_delete_account");
			}
		}

		public bool IsProcessing
		{
			get
			{
				return this.isProcessing;
			}

			set
			{
				this.isProcessing = value;
				this.RaisePropertyChanged("IsProcessing");
			}
		}

		#endregion

		#region Commands

		/// <summary>
		/// Builds a new command on every read. It takes Id.Value, so it relies on a contact with an
		/// id having been loaded.
		/// </summary>
		public IMvxCommand ProvideIniLetterCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					ShowViewModel<SendIniLetterAgainViewModel>(new SendIniLetterAgainInput(this.bankContact.Id.Value));
				});
			}
		}

		public IMvxCommand CallHotlineCommand
		{
			get
			{
				if (callHotlineCommand == null)
				{
					// The can-execute delegate re-reads IsHotlineAvailable each time the command
					// is queried, so it follows the contact set later.
					this.callHotlineCommand = new MvxCommand(() => this.phoneCallService.StartPhoneCallWithDravavanHotline(true), () => IsHotlineAvailable);
				}
				return this.callHotlineCommand;
			}
		}

		public IMvxCommand CallForeignCountriesHotlineCommand
		{
			get
			{
				if (callForeignCountriesHotlineCommand == null)
				{
					this.callForeignCountriesHotlineCommand = new MvxCommand(() => this.phoneCallService.StartPhoneCallWithForeignCountriesDravavanHotline(true), () => IsHotlineAvailable);
				}
				return this.callForeignCountriesHotlineCommand;
			}
		}

		public IMvxCommand LockBankContactCommand
		{
			get
			{
				return new MvxCommand(async () =>
				{
					string messageTitle = NMResources.GetString("common_caution");
					string messageText = NMResources.GetString("key_data_service_view_lock_key_alert_message");
					string confirmationTitle = NMResources.GetString("key_data_service_view_lock_key_alert_confirmation");
					string cancelTitle = NMResources.GetString("cancel");

					// Locking goes ahead only on an explicit confirmation. Any other result leaves
					// the contact unchanged.
					ConfirmationAlertResult result = await alertService.ShowConfirmationAlert(messageTitle, messageText, confirmationTitle, cancelTitle);

					if (result == ConfirmationAlertResult.Confirmed)
					{
						await LockBankContact();
					}
				});
			}
		}

		public IMvxCommand SynchronizeBankContactCommand
		{
			get
			{
				return new MvxCommand(async () =>
				{
					await SynchronizeBankContact();
				});
			}
		}

		public IMvxCommand DeleteBankContactCommand
		{
			get
			{
				return new MvxCommand(async () =>
				{
					try
					{
						// Close runs only after the removal completes. If removal throws, the
						// exception is reported and the view stays open.
						await bankContactProcessService.RemoveBankContactAndRelatedData(bankContact.Id.Value);
						this.Close(this);
					}
					catch (Exception e)
					{
						exceptionReportingService.ReportException(e);
					}
				});
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Returns without doing anything when no contact is loaded yet, for example if Init has
		/// not finished.
		/// </summary>
		private async Task LockBankContact()
		{
			if (BankContact == null)
			{
				return;
			}

			try
			{
				this.IsProcessing = true;
				Credentials credentials = await credentialsService.GetCredentialsForBankContact(BankContact);
				// With no credentials the method returns quietly without locking or closing, and
				// the finally block still resets IsProcessing.
				if (credentials == null)
				{
					return;
				}
				await bankContactProcessService.LockBankContact(credentials);
				// The success alert is awaited before Close, so the view closes only after the
				// alert task has completed.
				await LockKeyAlert();
				Close(this);
			}
			catch (Exception e)
			{
				exceptionReportingService.ReportException(e);
			}
			finally
			{
				this.IsProcessing = false;
			}
		}

		private async Task LockKeyAlert()
		{
			string messageTitle = NMResources.GetString("key_data_service_view_locking_successful_alert_title");
			string messageText = NMResources.GetString("key_data_service_view_locking_successful_alert_message");

			await alertService.ShowInfoAlert(messageTitle, messageText, "OK");

		}

		/// <summary>
		/// Mirrors LockBankContact, with the same guards and the same IsProcessing handling, but it
		/// shows no success alert before closing.
		/// </summary>
		private async Task SynchronizeBankContact()
		{
			if (BankContact == null)
			{
				return;
			}

			try
			{
				this.IsProcessing = true;
				Credentials credentials = await credentialsService.GetCredentialsForBankContact(BankContact);
				if (credentials == null)
				{
					return;
				}
				await bankContactProcessService.SynchronizeBankContact(credentials);
				Close(this);
			}
			catch (Exception e)
			{
				exceptionReportingService.ReportException(e);
			}
			finally
			{
				this.IsProcessing = false;
			}
		}

		#endregion
	}
}
