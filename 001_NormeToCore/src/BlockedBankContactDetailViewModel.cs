/*
 * A view model for a screen about one blocked bank contact: it loads the contact by id, shows its
 * name and user id with localized labels, and offers two hotline call commands and a delete
 * command. Init fetches the contact asynchronously. Setting BankContact refreshes the dependent
 * bindings and re-checks whether both call commands can run. Deleting asks for confirmation,
 * removes the contact and its related data through the process service, reports any exception, and
 * then closes the view model.
 */
using System;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Core;
using QuasaDex.Resources.Core;
using QuasaDex.Core.Core;

namespace NormeTo.Core
{
	public class BlockedBankContactDetailViewModel : NMViewModel
	{
		private readonly IBankContactDataService bankContactDataService;
		private readonly IBankContactProcessService bankContactProcessService;
		private readonly IPhoneCallService phoneCallService;
		private readonly IAsyncAlertService asyncAlertService;
		private readonly IExceptionReportingService exceptionReportingService;

		private BankContact bankContact;

		private IMvxCommand callHotlineCommand;
		private IMvxCommand callForeignCountriesHotlineCommand;

		public BlockedBankContactDetailViewModel(IBankContactDataService bankContactDataService, IBankContactProcessService bankContactProcessService, 
			                                     IPhoneCallService phoneCallService, IAsyncAlertService asyncAlertService, 
			                                     IExceptionReportingService exceptionReportingService)
		{
			this.bankContactDataService = bankContactDataService;
			this.bankContactProcessService = bankContactProcessService;
			this.phoneCallService = phoneCallService;
			this.asyncAlertService = asyncAlertService;
			this.exceptionReportingService = exceptionReportingService;
		}

		/// <summary>
		/// Because this is async void, the caller cannot await it. The screen can bind before the
		/// contact arrives, and BankContact stays null until the fetch completes.
		/// </summary>
		public async void Init(int bankContactId)
		{
			BankContact = await bankContactDataService.GetBankContact(bankContactId);
		}

		public BankContact BankContact
		{
			get
			{
				return this.bankContact;
			}
			set
			{
				// Title, UserIdDisplayString and IsHotlineAvailable are computed from the contact
				// rather than stored, so each needs its own change notification here. The commands
				// cache their can-execute result, so they must be told to re-check it.
				this.bankContact = value;
				RaisePropertyChanged("BankContact");
				RaisePropertyChanged(() => Title);
				RaisePropertyChanged(() => UserIdDisplayString);
				RaisePropertyChanged(() => IsHotlineAvailable);
				// The command getters create the commands on first access, so these calls never
				// hit a null command.
				CallHotlineCommand.RaiseCanExecuteChanged();
				CallForeignCountriesHotlineCommand.RaiseCanExecuteChanged();
			}
		}

		public string Title
		{
			get
			{
				// Before Init completes the contact is null, and the title is an empty string
				// instead.
				return this.bankContact != null ? this.bankContact.Name : string.Empty;
			}
		}

		public string DescriptionTitle
		{
			get
			{
				return NMResources.GetString("blocked_bank_contact_description_title");
			}
		}

		public string DescriptionText
		{
			get
			{
				return NMResources.GetString("blocked_bank_contact_description");
			}
		}

		public bool IsHotlineAvailable
		{
			get
			{
				return this.BankContact.IsDravavanBankContact();
			}
		}

		public string CallHotlineTitle
		{
			get
			{
				return NMResources.GetString("blocked_bank_contact_call_hotline");
			}
		}

		public string HotlinePhoneNumberDisplayString
		{
			get
			{
				return NMResources.GetString("phone_number_for_dravavan_hotline");
			}
		}

		public string CallForeignHotlineTitle
		{
			get
			{
				return NMResources.GetString("blocked_bank_contact_call_foreign_hotline");
			}
		}

		public string ForeignCountriesHotlinePhoneNumberDisplayString
		{
			get
			{
				return NMResources.GetString("phone_number_for_dravavan_foreign_countries_hotline");
			}
		}

		public string InformationTitle
		{
			get
			{
				return NMResources.GetString("blocked_bank_contact_information_title");
			}
		}

		public string UserIdTitle
		{
			get
			{
				return NMResources.GetString("blocked_bank_contact_userid");
			}
		}

		public string UserIdDisplayString
		{
			get
			{
				return this.BankContact != null ? this.BankContact.UserId : string.Empty;
			}
		}

		public string OptionsTitle
		{
			get
			{
				return NMResources.GetString("blocked_bank_contact_options_title");
			}
		}

		public string DeleteBankContactTitle
		{
			get
			{
				return NMResources.GetString("blocked_bank_contact_delete_menu_item_title");
			}
		}

		public IMvxCommand CallHotlineCommand
		{
			get
			{
				if (this.callHotlineCommand == null)
				{
					// The command is created once and reused. The can-execute check reads
					// IsHotlineAvailable each time, so it follows the current contact.
					this.callHotlineCommand = new MvxCommand(() => this.phoneCallService.StartPhoneCallWithDravavanHotline(true), () => this.IsHotlineAvailable);
				}

				return this.callHotlineCommand;
			}
		}

		public IMvxCommand CallForeignCountriesHotlineCommand
		{
			get
			{
				if (this.callForeignCountriesHotlineCommand == null)
				{
					this.callForeignCountriesHotlineCommand = new MvxCommand(() => this.phoneCallService.StartPhoneCallWithForeignCountriesDravavanHotline(true), () => this.IsHotlineAvailable);
				}

				return this.callForeignCountriesHotlineCommand;
			}
		}

		public IMvxCommand DeleteBankContactCommand
		{
			get
			{
				// This returns a new command on every access. Because no can-execute is given, it
				// is always enabled.
				return new MvxCommand(RemoveBankContactAsync);
			}
		}

		/// <summary>
		/// The database-specific handler must come before the general one. Id is nullable, and if
		/// it is unset .Value throws, which the general catch reports. No exception reaches the
		/// caller.
		/// </summary>
		private async Task RemoveBankContact()
		{
			try
			{
				await this.bankContactProcessService.RemoveBankContactAndRelatedData(this.bankContact.Id.Value);
			}
			catch (UnexpectedDatabaseException e)
			{
				this.exceptionReportingService.ReportUnexpectedDatabaseException(e, true);
			}
			catch (Exception e)
			{
				this.exceptionReportingService.ReportException(e, true);
			}
		}

		/// <summary>
		/// This is async void because MvxCommand takes a plain Action. Confirmation happens here,
		/// and the removal itself is delegated.
		/// </summary>
		private async void RemoveBankContactAsync()
		{
			ConfirmationAlertResult confirmationAlertResult = await this.asyncAlertService.ShowConfirmationAlert
				(NMResources.GetString("alert_title_remove_bank_contact"),
					NMResources.GetString("alert_message_remove_bank_contact"),
					NMResources.GetString("alert_button_ok"),
					NMResources.GetString("alert_button_cancel"));

			// Any result other than Confirmed leaves both the contact and the screen unchanged.
			if (confirmationAlertResult == ConfirmationAlertResult.Confirmed)
			{
				await RemoveBankContact();
				// Failures are reported and swallowed, so the view model closes whether or not the
				// removal succeeded.
				Close(this);
			}
		}
	}
}
