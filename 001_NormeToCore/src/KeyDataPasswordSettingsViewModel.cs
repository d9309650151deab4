/*
 * A settings screen for one bank contact's key password, holding a change-password entry and a
 * save-password switch. Init stores the contact id, Start builds the two list items, and each
 * appearance reloads the contact and derives the switch state from whether a key password is
 * stored. Turning the switch on asks for confirmation, then fetches, checks and saves credentials;
 * turning it off clears the stored password. On iOS a message tells other instances to reload, and
 * instances ignore messages they sent themselves.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace NormeTo.Core
{
	public class KeyDataPasswordSettingsViewModel : NMViewModel, INMCloseableViewModel
	{
		#region private fields

		private readonly IBankContactDataService bankContactDataService;
		private readonly IBankContactProcessService bankContactProcessService;
		private readonly ICredentialsService credentialsService;
		private readonly INMDeviceInfoService deviceInfoService;
		private readonly INMAlertService alertService;
		private readonly IExceptionReportingService exceptionReportingService;
		private readonly IMvxMessenger messenger;

		/// <summary>
		/// Set once by Init and used for every reload of the contact, so Init must run before the
		/// view appears.
		/// </summary>
		private int bankContactId;
		/// <summary>
		/// Non-null exactly while subscribed; it keeps repeated appearances from adding a second
		/// subscription.
		/// </summary>
		private MvxSubscriptionToken updateKeyDataPasswordSettingsMessageToken;

		private BankContact bankContact;
		/// <summary>
		/// Kept separately from Items so the switch row's Value can follow ShouldSavePassword after
		/// the list has been built.
		/// </summary>
		private KeyDataPasswordSettingsViewItem shouldSavePasswordViewItem;
		private IList<KeyDataPasswordSettingsViewItem> items;
		private bool shouldSavePassword;

		#endregion

		#region public properties

		public BankContact BankContact
		{
			get
			{
				return bankContact;
			}
			set
            {
				bankContact = value;
				RaisePropertyChanged(nameof(BankContact));
            }
		}
        KeyDataPasswordSettingsViewItem ShouldSavePasswordViewItem
		{
			get
			{
				return shouldSavePasswordViewItem;
			}
			set
			{
				shouldSavePasswordViewItem = value;
			}
		}
		public IList<KeyDataPasswordSettingsViewItem> Items
        {
			get
			{
				return this.items;
			}
			set
			{
				items = value;
				RaisePropertyChanged(() => Items);
			}
        }
		public bool ShouldSavePassword
        {
			get
			{
				return shouldSavePassword;
			}
			// Every assignment flows into UpdateCredentials. Assigning the state already implied
			// by KeyPassword does nothing there: true with a stored password and false with none
			// both skip both branches. This is why loading the contact does not trigger a save.
			set
			{
				shouldSavePassword = value;
				RaisePropertyChanged(nameof(ShouldSavePassword));
				UpdateShouldSavePasswordViewItemValue(value);
				UpdateCredentials(value);
			}
        }

        #endregion

		#region public commands

		public IMvxCommand CloseCommand
		{
			get
			{
				// Each get returns a new command instance.
				return new MvxCommand(Close);
			}
		}
		public IMvxCommand ShowChangePasswordViewModelCommand
		{
			get
			{
				return new MvxCommand(ShowChangePasswordViewModel);
			}
		}
		public IMvxCommand ToggleSavePasswordCommand
		{
			get
			{
				return new MvxCommand<bool>(ToggleSavePassword);
			}
        }

        #endregion

        #region constructors

        public KeyDataPasswordSettingsViewModel(IBankContactDataService bankContactDataService, IBankContactProcessService bankContactProcessService, ICredentialsService credentialsService, INMDeviceInfoService deviceInfoService, INMAlertService alertService, IExceptionReportingService exceptionReportingService, IMvxMessenger messenger)
		{
			this.bankContactDataService = bankContactDataService;
			this.bankContactProcessService = bankContactProcessService;
			this.credentialsService = credentialsService;
			this.deviceInfoService = deviceInfoService;
			this.alertService = alertService;
			this.exceptionReportingService = exceptionReportingService;
			this.messenger = messenger;
		}

		#endregion

		#region public methods

		public void Init(int bankContactId)
        {
			this.bankContactId = bankContactId;
        }
        public override void Start()
        {
            base.Start();
			// The switch row takes ShouldSavePassword as it is now; later changes reach it through
			// UpdateShouldSavePasswordViewItemValue.
			GenerateItems();
        }
        public override async void OnViewModelWillAppear()
        {
			base.OnViewModelWillAppear();
			BankContact = await bankContactDataService.GetBankContact(this.bankContactId);
			// A null or empty KeyPassword yields false and any non-empty one yields true. For
			// example, "" gives false.
			ShouldSavePassword = BankContact.KeyPassword != null ? BankContact.KeyPassword.Length > 0 : false;
			// Subscribing on appear and unsubscribing on disappear limits reload messages to the
			// time the screen is visible.
			if (updateKeyDataPasswordSettingsMessageToken == null)
			{
				updateKeyDataPasswordSettingsMessageToken = messenger.Subscribe<UpdateKeyDataPasswordSettingsMessage>(HandleUpdateKeyDataPasswordSettingsMessage);
			}
        }
        public override void OnViewModelWillDisappear()
		{
			base.OnViewModelWillDisappear();
			if (this.updateKeyDataPasswordSettingsMessageToken != null)
			{
				this.messenger.Unsubscribe<UpdateKeyDataPasswordSettingsMessage>(this.updateKeyDataPasswordSettingsMessageToken);
				this.updateKeyDataPasswordSettingsMessageToken = null;
			}
        }

        #endregion

        #region private methods

        void GenerateItems()
        {
			ObservableCollection<KeyDataPasswordSettingsViewItem> items = new ObservableCollection<KeyDataPasswordSettingsViewItem>();
			items.Add(new KeyDataPasswordSettingsViewItem{ Title = NMResources.GetString("key_data_password_settings_view_change_password_button_text"), Command = ShowChangePasswordViewModelCommand });
			ShouldSavePasswordViewItem = new KeyDataPasswordSettingsViewItem{ Title = NMResources.GetString("key_data_password_settings_view_save_password_button_text"), Value = ShouldSavePassword, Command = ToggleSavePasswordCommand };
			items.Add(ShouldSavePasswordViewItem);
			Items = items;
        }
        void UpdateShouldSavePasswordViewItemValue(bool value)
        {
			// The setter can run before GenerateItems has created the row, so a null row is
			// skipped.
			if (ShouldSavePasswordViewItem != null)
			{
				ShouldSavePasswordViewItem.Value = value;
			}
		}

		void Close()
        {
			base.Close(this);
		}

		#endregion

		#region navigation methods

		void ShowChangePasswordViewModel()
        {
			// Needs BankContact loaded with a non-null Id, because Id.Value is read directly.
			var bankContactIdParameter = new
			{
				bankContactId = this.BankContact.Id.Value
			};
			ShowViewModel<KeyDataChangePasswordViewModel>(bankContactIdParameter);
        }

		#endregion

		#region click handlers

		void ToggleSavePassword(bool value)
        {
			// Only enabling asks for confirmation. Declining writes false back so the switch
			// reverts, and disabling applies at once.
			if (value)
			{
				alertService.ShowConfirmationAlert(NMResources.GetString("key_data_password_settings_view_save_password_alert_title"), NMResources.GetString("key_data_password_settings_view_save_password_alert_message"), NMResources.GetString("key_data_password_settings_view_save_password_alert_decline_button_text"), NMResources.GetString("key_data_password_settings_view_save_password_alert_confirm_button_text"),
				declineAction: () => ShouldSavePassword = false,
				confirmAction: () => ShouldSavePassword = true);
			}
			else
            {
				ShouldSavePassword = false;
			}
		}

        #endregion

        #region message handlers

        async void HandleUpdateKeyDataPasswordSettingsMessage(UpdateKeyDataPasswordSettingsMessage message)
        {
            // Messages published by this instance are skipped, because its own state is already
            // current.
            if (message.Sender != this)
            {
				BankContact = await bankContactDataService.GetBankContact(bankContactId);
				ShouldSavePassword = BankContact.KeyPassword != null ? BankContact.KeyPassword.Length > 0 : false;
			}
		}

        #endregion

        #region helpers

        /// <summary>
        /// Runs as async void from the ShouldSavePassword setter, so the caller does not wait for
        /// it and it must handle its own exceptions. Assigning false inside it re-enters through
        /// the setter, but with no stored password that call matches neither branch, so it stops
        /// there.
        /// </summary>
        async void UpdateCredentials(bool shouldSave)
        {
            // Saving is attempted only when no password is stored yet.
            if (shouldSave && (BankContact.KeyPassword == null || BankContact.KeyPassword.Length == 0))
            {
                Credentials credentials = await credentialsService.GetCredentialsForBankContact(BankContact, true);
                // A null result means no credentials were obtained, so the switch is turned back
                // off and nothing is saved.
                if (credentials == null)
                {
                    ShouldSavePassword = false;
                    return;
                }
                try
                {
                    // Credentials are checked before they are saved, so a failed check throws
                    // before anything is persisted.
                    await bankContactProcessService.EnsureCorrectCredentials(credentials);
                    await bankContactProcessService.SaveCredentials(credentials);
                    // The reload message is published only on iOS.
                    if (deviceInfoService.Platform == NMPlatform.iOS)
					{
                        messenger.Publish(new UpdateKeyDataPasswordSettingsMessage(this));
                    }

                    string passwordSavedAlertTitle = NMResources.GetString("key_data_password_settings_view_password_saved_alert_title");
                    string passwordSavedAlertMessage = NMResources.GetString("key_data_password_settings_view_password_saved_message");
                    alertService.ShowInfoAlert(passwordSavedAlertTitle, passwordSavedAlertMessage, "OK");
                }
                catch (InvalidCredentialsException exception)
                {
                    ShouldSavePassword = false;
                    exceptionReportingService.ReportInvalidCredentialsException(exception, showAsAlert: true);
                }
                catch (InvalidPassphraseException exception)
                {
				    exceptionReportingService.ReportInvalidPassphraseException(exception, showAsAlert: true);
				    ShouldSavePassword = false;
			    }
                catch (Exception exception)
			    {
				    exceptionReportingService.ReportException(exception, showAsAlert: true);
				    ShouldSavePassword = false;
			    }
            }
            else if (!shouldSave && BankContact.KeyPassword != null && BankContact.KeyPassword.Length > 0)
            {
                // The password is cleared in memory and then persisted through the update call,
                // which takes a list, here holding just this contact.
                BankContact.KeyPassword = null;
                await bankContactDataService.UpdateBankContacts(new List<BankContact>{ BankContact });
                if (deviceInfoService.Platform == NMPlatform.iOS)
                {
                    messenger.Publish(new UpdateKeyDataPasswordSettingsMessage(this));
                }
            }
        }

		#endregion
	}
}
