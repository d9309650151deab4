/*
 * Loads one bank contact by the id given to Init, exposes its fields as bindable text and builds
 * two sections of detail rows from them, with commands to rename, synchronize, change password
 * settings, save, open a service screen or remove the contact. Each time the view appears, the
 * contact is reloaded and the rows rebuilt, then any name chosen on the name screen is read from
 * the data container under the key EditNameCommand created. While the view is shown, a messenger
 * subscription reloads the contact after password settings change. Synchronization moves progress
 * from its current value to 0.75 and then to 1, which also switches IsProcessing on and off.
 */
using System.Collections.Generic;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Core.ViewModels;
using System;
using QuasaDex.Core.Core;
using System.Threading.Tasks;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using DDBAC.Net.Services;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
    public class BankContactKeyDataMethodDetailViewModel : NMViewModel
    {
        #region Constructor

        /// <summary>
        /// Services injected by the constructor; none is null-checked here, so a missing one fails
        /// only where it is first used.
        /// </summary>
        readonly IBankContactDataService _bankContactDataService;
        readonly IBankContactProcessService _bankContactProcessService;
        readonly ICredentialsService _credentialsService;
        readonly INMAlertService _alertService;
        readonly IExceptionReportingService _exceptionReportingService;
        readonly IDataContainerService _dataContainerService;
        readonly INMDeviceInfoService _deviceInfo;
        readonly IMvxMessenger _messenger;

        public BankContactKeyDataMethodDetailViewModel(IBankContactDataService bankContactDataService, IBankContactProcessService bankContactProcessService, ICredentialsService credentialsService, INMAlertService alertService, 
            IExceptionReportingService exceptionReportingService, IDataContainerService dataContainerService, INMDeviceInfoService deviceInfoService, IMvxMessenger messenger)
        {
            _bankContactDataService = bankContactDataService;
            _bankContactProcessService = bankContactProcessService;
            _credentialsService = credentialsService;
            _alertService = alertService;
            _exceptionReportingService = exceptionReportingService;
            _dataContainerService = dataContainerService;
            _deviceInfo = deviceInfoService;
            _messenger = messenger;
        }

        #endregion

        #region Init

        /// <summary>
        /// Resets both progress values to 0, which UpdateProgress would treat as not processing.
        /// </summary>
        public void Init(int bankContactId)
        {
            _bankContactId = bankContactId;
            PreviousPercentage = 0;
            SynchronizationProgress = 0;
        }

        #endregion

        #region NMViewModel lifecycle

        /// <summary>
        /// Non-null only while the view is shown; the null check on appear prevents a second
        /// subscription if the view appears again without disappearing.
        /// </summary>
        private MvxSubscriptionToken _updatePasswordSubscription;
		/// <summary>
		/// Key under which the name selection screen returns the chosen name; null when no rename
		/// is pending.
		/// </summary>
		private string _nameDataId;

        /// <summary>
        /// The contact is awaited before the sections are built because SetBankContactDetails reads
        /// the properties derived from BankContact; a failed load is reported inside
        /// UpdateBankContact and the rows are built from whatever BankContact then holds.
        /// </summary>
        public override async void OnViewModelWillAppear()
        {
            base.OnViewModelWillAppear();
            await UpdateBankContact();
            SetBankContactDetails();

            // Runs after the sections exist, since UpdateName writes into the first row of the
            // first section; clearing the key stops the same name being applied on the next
            // appearance.
            if (_nameDataId != null && _dataContainerService.TryGetData(_nameDataId, true, out string name))
            {
                UpdateName(name);
                _nameDataId = null;
            }

            if (_updatePasswordSubscription == null)
            {
                _updatePasswordSubscription = _messenger.Subscribe<UpdateKeyDataPasswordSettingsMessage>(OnUpdatePasswordSettingsCompleted);
            }
        }

        public override void OnViewModelWillDisappear()
        {
            base.OnViewModelWillDisappear();

            // Unsubscribing stops password-settings messages from reloading the contact while the
            // view is hidden.
            if (_updatePasswordSubscription != null)
            {
                _messenger.Unsubscribe<UpdateKeyDataPasswordSettingsMessage>(_updatePasswordSubscription);
                _updatePasswordSubscription = null;
            }
        }

        #endregion

        #region Properties

        private int _bankContactId;

        /// <summary>
        /// Raises change notifications for the properties derived from the contact, but
        /// BankContactDetails holds copied values and must be rebuilt separately with
        /// SetBankContactDetails.
        /// </summary>
        public BankContact BankContact
        {
            get { return _bankContact; }
            set
            {
                _bankContact = value;

                RaisePropertyChanged(() => BankContact);
                RaisePropertyChanged(() => DisplayName);
                RaisePropertyChanged(() => Name);
                RaisePropertyChanged(() => DateOfLastSyncDisplayString);
                RaisePropertyChanged(() => BankCode);
                RaisePropertyChanged(() => UserId);
                RaisePropertyChanged(() => HasCustomerId);
                RaisePropertyChanged(() => CustomerId);
                RaisePropertyChanged(() => HasSetPasswordString);
                RaisePropertyChanged(() => Password);
            }
        }
        private BankContact _bankContact;

        public IList<BankContactDetailSectionItem> BankContactDetails
        {
            get { return _bankContactDetails; }
            set
            {
                _bankContactDetails = value;
                RaisePropertyChanged(() => BankContactDetails);
            }
        }
        private IList<BankContactDetailSectionItem> _bankContactDetails;

        public string DisplayName
        {
            // Falls back to Name when DisplayName is null or empty, e.g. DisplayName "" and Name
            // "Main account" gives "Main account"; a null contact gives an empty string.
            get { return !string.IsNullOrEmpty(BankContact?.DisplayName) ? BankContact.DisplayName : BankContact != null ? BankContact.Name : string.Empty; }
            // Needs a loaded contact; only Name is re-raised, and the detail row is refreshed by
            // UpdateName, not by this setter.
            set
            {
                BankContact.DisplayName = value;
                RaisePropertyChanged(() => Name);
            }
        }

        public string Name
        {
            get { return BankContact != null ? BankContact.Name : string.Empty; }
        }

        public string DateOfLastSyncDisplayString
        {
            get { return BankContact != null ? BankContact.DateOfLastSync.ToNaturalGermanDateStringInLocalTime() : string.Empty; }
        }

        public string Password
        {
            // Returns null when no contact is loaded.
            get { return BankContact?.KeyPassword.GetPlainString(); }
            set
            {
                BankContact.Pin = new DDBAC.Net.BACSecureString(value);
                RaisePropertyChanged(() => Password);
            }
        }

        public string BankCode
        {
            get { return !string.IsNullOrEmpty(BankContact?.BankCode) ? BankContact.BankCode : string.Empty; }
        }

        public string UserId
        {
            get { return BankContact != null ? BankContact.UserId : string.Empty; }
        }

        public string CustomerId
        {
            get { return !string.IsNullOrEmpty(BankContact?.CustomerId) ? BankContact.CustomerId : string.Empty; }
        }

        public bool HasCustomerId
        {
            // False both when no contact is loaded and when the customer id is empty.
            get { return BankContact != null && !string.IsNullOrEmpty(BankContact.CustomerId); }
        }

        public string HasSetPasswordString
        {
            // Shows the set text only when KeyPassword exists with a length above 0; a missing
            // contact, a null KeyPassword or an empty one all show the not-set text.
            get { return BankContact?.KeyPassword != null ? BankContact.KeyPassword.Length > 0 ? NMResources.GetString("bank_contact_key_data_method_detail_view_password_set") : NMResources.GetString("bank_contact_key_data_method_detail_view_password_not_set") : NMResources.GetString("bank_contact_key_data_method_detail_view_password_not_set"); }
        }

        public bool IsProcessing
        {
            get { return _isProcessing; }
            set
            {
                _isProcessing = value;
                RaisePropertyChanged(() => IsProcessing);
            }
        }
        private bool _isProcessing;

        /// <summary>
        /// Holds the value SynchronizationProgress had before the latest SetProgress call.
        /// </summary>
        public float PreviousPercentage
        {
            get { return _previousPercentage; }
            set
            {
                _previousPercentage = value;
                RaisePropertyChanged(() => PreviousPercentage);
            }
        }
        private float _previousPercentage;

        public float SynchronizationProgress
        {
            get { return _synchronizationProgress; }
            set
            {
                _synchronizationProgress = value;
                RaisePropertyChanged(() => SynchronizationProgress);
            }
        }
        private float _synchronizationProgress;

        #endregion

        #region Commands

        /// <summary>
        /// Commands are expression-bodied, so each read creates a new MvxCommand. A fresh GUID key
        /// is stored before navigating so the result can be picked up in OnViewModelWillAppear when
        /// this view returns.
        /// </summary>
        public IMvxCommand EditNameCommand =>
            new MvxCommand(() =>
            {
                var dataId = Guid.NewGuid().ToString();
                // dataId is already a string, so this stores the same text.
                _nameDataId = dataId.ToString();
                ShowViewModel<AbstractNameSelectionViewModel>(new AbstractNameSelectionViewModel.Input { Title = NMResources.GetString("bank_contact_name_placeholder"), NameDataContainerKey = _nameDataId, DefaultName = BankContact.Name, CurrentName = BankContact.DisplayName });
            });


        public IMvxCommand ShowServiceViewModelCommand =>
            new MvxCommand(() =>
            {
                ShowViewModel<KeyDataServiceViewModel>(new KeyDataServiceViewModel.KeyDataServiceInput(BankCode, BankContact.Id.Value));
            });

        public IMvxCommand SynchronizeContactCommand =>
            new MvxCommand(async () =>
            {
                // Errors are caught inside SynchronizeBankContact, so none reach the command.
                await SynchronizeBankContact();
            });

        public IMvxCommand UpdateContactAndCloseViewModelCommand =>
            new MvxCommand(() =>
            {
                // Saves the in-memory contact, including an edited display name or Pin, before
                // closing.
                _bankContactDataService.UpdateBankContacts(new List<BankContact> { BankContact });
                Close(this);
            });

        public IMvxCommand ShowPasswordSettingsViewModelCommand =>
            new MvxCommand(() =>
            {
                // Completion comes back as an UpdateKeyDataPasswordSettingsMessage, which is
                // handled only while the subscription from OnViewModelWillAppear is active.
                ShowViewModel<KeyDataPasswordSettingsViewModel>(new { bankContactId = BankContact.Id.Value });
            });

        public IMvxCommand RemoveBankContactCommand =>
           new MvxCommand(() =>
           {
               // Removal happens only through the confirmation alert's OK action.
               ShowRemoveConfirmationAlert();
           });


        #endregion

        #region Functions

        private async Task UpdateBankContact()
        {
            try
            {
                // On failure the exception is reported and BankContact keeps its previous value,
                // which on a first load is null, so the derived properties fall back to empty
                // strings.
                BankContact = await _bankContactDataService.GetBankContact(_bankContactId);
            }
            catch (Exception e)
            {
                _exceptionReportingService.ReportException(e);
            }
        }

        private void UpdateName(string bankName)
        {
            DisplayName = bankName;
            // Relies on the layout from SetBankContactDetails: section 0, row 0 is the name row.
            var displayItem = BankContactDetails[0].BankContactDetailItems[0];

			// An empty name resets the row to the contact's original Name, matching the
			// DisplayName fallback.
			if (!string.IsNullOrEmpty(bankName))
            {
                displayItem.Value = bankName;
            }
            else
            {
                displayItem.Value = BankContact.Name;
            }
				// The row is changed in place and the list reference stays the same, so the change
				// has to be raised explicitly.
				RaisePropertyChanged(() => BankContactDetails);
        }

        private async Task RemoveBankContact()
        {
            try
            {
                // A failed removal is reported and swallowed; RemoveBankContactClicked still
                // closes the view.
                await _bankContactProcessService.RemoveBankContactAndRelatedData(BankContact.Id.Value);
            }
            catch (Exception e)
            {
                _exceptionReportingService.ReportException(e);
            }
        }

        /// <summary>
        /// Called from the alert callback; only Android phones publish UpdateFinancesMessage before
        /// closing, and other devices just close.
        /// </summary>
        private async void RemoveBankContactClicked()
        {
            await RemoveBankContact();
            if (_deviceInfo.Platform == NMPlatform.Android && _deviceInfo.FormFactor == NMFormFactor.Phone)
            {
                _messenger.Publish(new UpdateFinancesMessage(this));
            }
            Close(this);
        }

        private void SetBankContactDetails()
        {
            // Creates a new list on every call: a general section with name and last-sync rows,
            // and an access section with bank code, user id and password status. The order must
            // stay as it is for UpdateName's index lookup.
            BankContactDetails = new List<BankContactDetailSectionItem>
            {
                new BankContactDetailSectionItem
                {
                    Title = NMResources.GetString("bank_contact_key_data_method_detail_view_general_title"),
                    BankContactDetailItems = new List<BankContactDetailItem>
                    {
                        new BankContactDetailItem { Title = NMResources.GetString("bank_contact_key_data_method_detail_view_name_title"), Value = DisplayName, Command = EditNameCommand },
                        new BankContactDetailItem { Title = NMResources.GetString("bank_contact_key_data_method_detail_view_synchronized_title"), Value = DateOfLastSyncDisplayString }
                    }
                },
                new BankContactDetailSectionItem
                {
                    Title = NMResources.GetString("bank_contact_key_data_method_detail_view_access_security_title"),
                    BankContactDetailItems = new List<BankContactDetailItem>
                    {
                        new BankContactDetailItem {Title = NMResources.GetString("bank_contact_key_data_method_detail_view_bank_code_title"), Value = BankCode },
                        new BankContactDetailItem {Title = NMResources.GetString("bank_contact_key_data_method_detail_view_customer_title"), Value = UserId },
                        new BankContactDetailItem {Title = NMResources.GetString("bank_contact_key_data_method_detail_view_password_title"), Value = HasSetPasswordString, Command = ShowPasswordSettingsViewModelCommand },
                    }
                }
            };
        }

        private void ShowRemoveConfirmationAlert()
        {
            var alertTitle = NMResources.GetString("alert_title_remove_bank_contact");
            var alertMessage = NMResources.GetString("alert_message_remove_bank_contact");
            var okButtonTitle = NMResources.GetString("alert_button_ok");
            var cancelButtonTitle = NMResources.GetString("alert_button_cancel");

            // Cancel does nothing, leaving the contact untouched.
            _alertService.ShowConfirmationAlert(alertTitle, alertMessage, okButtonTitle, cancelButtonTitle, () => RemoveBankContactClicked(), () => { });
        }

        private async Task SynchronizeBankContact()
        {
            try
            {
                // A null result returns early; the finally block still runs, so progress jumps to
                // 1 and IsProcessing becomes false after the delay.
                var credentials = await _credentialsService.GetCredentialsForBankContact(BankContact, false);
                if (credentials == null)
                {
                    return;
                }

                // A value of 0.75 lies between the thresholds in UpdateProgress, so IsProcessing
                // turns true right away.
                SetProgress(.75f);
                UpdateProgress(.75f);

                // After synchronizing, the contact is reloaded and the rows rebuilt so the
                // last-sync date and other values show the new data.
                await _bankContactProcessService.SynchronizeBankContact(credentials);
                await UpdateBankContact();
                SetBankContactDetails();
            }
            catch (Exception e)
            {
                _exceptionReportingService.ReportException(e);
            }
            finally
            {
                // Runs on success, on error and on the early return, so the processing state is
                // always cleared.
                SetProgress(1);
                UpdateProgress(1);
            }
        }

        private void SetProgress(float syncProgress)
        {
            // Records the old value first, e.g. 0 then 0.75 gives PreviousPercentage 0 and
            // SynchronizationProgress 0.75.
            PreviousPercentage = SynchronizationProgress;
            SynchronizationProgress = syncProgress;
        }

        /// <summary>
        /// Fire-and-forget: for 1 it waits 500 ms and then sets IsProcessing false; for 0.75 it
        /// sets true immediately; for 0 it sets false.
        /// </summary>
        private async void UpdateProgress(float syncProgress)
        {
            if (syncProgress > 0.9999)
            {
                await Task.Delay(500);
            }
            IsProcessing = syncProgress > 0.0001 && syncProgress <= 0.9999;
        }

        /// <summary>
        /// Reloads and rebuilds so the password row reflects the changed settings.
        /// </summary>
        private async void OnUpdatePasswordSettingsCompleted(UpdateKeyDataPasswordSettingsMessage update)
        {
            await UpdateBankContact();
            SetBankContactDetails();
        }

        #endregion
    }
}
