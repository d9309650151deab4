/*
 * Lets the user choose whether a bank contact's PIN is kept, shown as a single toggle item. Init
 * loads the contact, works out the starting toggle state from whether a PIN is stored, and builds
 * the item list. Only after that does a change to ShouldSavePin start the confirm-and-apply flow.
 * Turning the toggle on asks for confirmation, then requests credentials, checks them and saves
 * them; turning it off clears the stored PIN and writes the contact back. IsProcessing is raised
 * while credentials are being checked and saved.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using QuasaDex.Core.Core;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
    public class BankContactPinTanPasswordSettingsViewModel : NMViewModel, INMCloseableViewModel
    {
        // Properties
        private readonly IBankContactDataService bankContactDataService;
        private readonly ICredentialsService credentialsService;
        private readonly IAsyncAlertService asyncAlertService;
        private readonly IBankContactProcessService bankContactProcessService;
        private readonly IExceptionReportingService exceptionReportingService;
        /// <summary>
        /// Stays false while Init sets the starting ShouldSavePin, so loading the contact never
        /// opens the confirmation alert or saves anything; it becomes true only once the items have
        /// been built.
        /// </summary>
        private bool isInitialized;

        // Constructors
        public BankContactPinTanPasswordSettingsViewModel(IBankContactDataService bankContactDataService, ICredentialsService credentialsService, IAsyncAlertService asyncAlertService, IBankContactProcessService bankContactProcessService, IExceptionReportingService exceptionReportingService)
        {
            this.bankContactDataService = bankContactDataService;
            this.credentialsService = credentialsService;
            this.asyncAlertService = asyncAlertService;
            this.bankContactProcessService = bankContactProcessService;
            this.exceptionReportingService = exceptionReportingService;
            this.isInitialized = false;
        }

        // Methods
        public async void Init(int bankContactId)
        {
            this.BankContact = await this.bankContactDataService.GetBankContact(bankContactId);
            // A stored PIN of "1234" gives true; a null or empty PIN gives false.
            this.ShouldSavePin = (this.BankContact.Pin != null) ? this.BankContact.Pin.Length > 0 : false;
            this.CreateItems();
            this.isInitialized = true;
        }

        public override void Start()
        {
            base.Start();
            // Builds the items from the current ShouldSavePin; Init builds them again once the
            // contact is loaded, replacing this list.
            this.CreateItems();
        }

        private void CreateItems()
        {
            List<PinTanMethodPasswordSettingsViewItem> viewItems = new List<PinTanMethodPasswordSettingsViewItem>();
            // Exactly one item is created, and UpdateItemValue relies on it sitting at index 0.
            viewItems.Add(new PinTanMethodPasswordSettingsViewItem {
                Title = NMResources.GetString("pin_tan_password_settings_view_save_pin_button_text"),
                Value = this.ShouldSavePin,
                Command = this.ToggleSavePinCommand
            });

            // Assigning through the property raises the change notification for the whole list.
            this.Items = viewItems;
        }

        // Properties
        private BankContact bankContact;
        public BankContact BankContact
        {
            get
            {
                return this.bankContact;
            }
            set
            {
                this.bankContact = value;
                base.RaisePropertyChanged("BankContact");
            }
        }

        private IList<PinTanMethodPasswordSettingsViewItem> items;
        public IList<PinTanMethodPasswordSettingsViewItem> Items
        {
            get
            {
                return this.items;
            }
            set
            {
                this.items = value;
                base.RaisePropertyChanged<IList<PinTanMethodPasswordSettingsViewItem>>(() => this.Items);
            }
        }

        private bool shouldSavePin;
        public bool ShouldSavePin
        {
            get
            {
                return this.shouldSavePin;
            }
            set
            {
                this.shouldSavePin = value;
                base.RaisePropertyChanged("ShouldSavePin");

                // A change made before Init completes is only stored and announced, not confirmed
                // or applied.
                if (this.isInitialized)
                {
                    this.ConfirmSavePin();
                }
            }
        }

        private bool isProcessing;
        public bool IsProcessing
        {
            get
            {
                return this.isProcessing;
            }
            set
            {
                this.isProcessing = value;
                base.RaisePropertyChanged("IsProcessing");
            }
        }

        public IMvxCommand CloseCommand
        {
            get
            {
                // Each read of the property returns a new command instance.
                return new MvxCommand(() =>
                {
                    base.Close(this);
                });
            }
        }

        public IMvxCommand ToggleSavePinCommand
        {
            get
            {
                // Receives the toggle's new value from the item and routes it through the
                // ShouldSavePin setter, so the confirm-and-apply flow runs.
                return new MvxCommand<bool>(value =>
                {
                    this.ShouldSavePin = value;
                });
            }
        }

        // Others
        private async void ConfirmSavePin()
        {
            // Only switching on asks for confirmation; switching off goes straight to the item
            // update and apply steps.
            if (this.ShouldSavePin)
            {
                ConfirmationAlertResult confirmationAlertResult = await this.asyncAlertService.ShowConfirmationAlert(NMResources.GetString("pin_tan_password_settings_view_save_pin_alert_title"), NMResources.GetString("pin_tan_password_settings_view_save_pin_alert_message"), NMResources.GetString("pin_tan_password_settings_view_save_pin_alert_confirm_button_text"), NMResources.GetString("pin_tan_password_settings_view_save_pin_alert_decline_button_text"));
                if (confirmationAlertResult == ConfirmationAlertResult.Declined)
                {
                    // Setting false goes through the setter again, which re-enters this method
                    // with the alert skipped, before this call continues with its own update and
                    // apply.
                    this.ShouldSavePin = false;
                }
            }

            this.UpdateItemValue();
            this.ApplySavePinSetting();
        }

        private void UpdateItemValue()
        {
            // Updates the existing item's Value in place rather than rebuilding the list.
            this.Items[0].Value = this.ShouldSavePin;
        }

        private async void ApplySavePinSetting()
        {
            // Saving is attempted only when the toggle is on and no PIN is stored yet; if a PIN
            // already exists, nothing is done.
            if (this.ShouldSavePin && (this.BankContact.Pin == null || this.BankContact.Pin.Length == 0))
            {
                if (!(await this.SavePin()))
                {
                    // A failed or cancelled save turns the toggle back off through the setter.
                    this.ShouldSavePin = false;
                }
            }
            else if (!this.ShouldSavePin && this.BankContact.Pin != null && this.BankContact.Pin.Length > 0)
            {
                // Clearing the PIN and persisting the contact is how switching the toggle off
                // takes effect.
                this.BankContact.Pin = null;
                await this.bankContactDataService.UpdateBankContacts(new List<BankContact> { this.BankContact });
            }
        }

        private async Task<bool> SavePin()
        {
            Credentials credentials = await this.credentialsService.GetCredentialsForBankContact(this.BankContact, true);
            // No credentials returned counts as a failure, and IsProcessing is never set in this
            // case.
            if (credentials == null)
            {
                return false;
            }

            try
            {
                this.IsProcessing = true;
                // Credentials are checked before they are stored, so an
                // InvalidCredentialsException stops the save.
                await this.bankContactProcessService.EnsureCorrectCredentials(credentials);
                await this.bankContactProcessService.SaveCredentials(credentials);
                
                return true;
            }
            catch (InvalidCredentialsException invalidCredentialsException)
            {
                this.exceptionReportingService.ReportInvalidCredentialsException(invalidCredentialsException, true, "", "", 0);
            }
            catch (Exception exception)
            {
                // Any other failure is reported too and also ends in a false result.
                this.exceptionReportingService.ReportException(exception, true, null, "SavePin", "/Users/build_user/Desktop/normeto-v3.6.3.0/NormeTo.Core/Classes/ViewModels/Shared/BankContactPinTanPasswordSettingsViewModel.cs", 237);
            }
            finally
            {
                // Clears the busy flag on success and on both failure paths.
                this.IsProcessing = false;
            }

            return false;
        }

    }

}
