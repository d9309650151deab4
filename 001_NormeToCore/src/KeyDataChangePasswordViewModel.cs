/*
 * A view model that changes the passphrase protecting a bank contact's key. Init stores the
 * contact id, and the contact itself is fetched when the view is about to appear, so the change
 * command relies on that fetch having finished. The three password fields are kept as
 * BACSecureString and exposed as plain strings, and setting the new password or its confirmation
 * raises notifications for the derived rule properties that end in CanChangePassword, which also
 * gates the command. On success the command changes the key passphrase through the key data
 * service, saves the contact, publishes a message on the web platform and closes once the user
 * confirms an alert.
 */
using System;
using System.Collections.Generic;
using DDBAC.Net;
using DDBAC.Net.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	public class KeyDataChangePasswordViewModel : NMViewModel
	{
		#region Private

		private readonly IBankContactDataService _bankContactDataService;
        private readonly IMasterKeyService _masterKeyService;
        private readonly IRdhKeyDataService _rdhKeyDataService;
        private readonly IExceptionReportingService _exceptionReportingService;
        private readonly INMAlertService _alertService;
		private readonly INMDeviceInfoService _deviceInfoService;
		private readonly IMvxMessenger _messenger;

		private int _bankContactId;
		/// <summary>
		/// Stays unset until the fetch in OnViewModelWillAppear returns; OnChangePasswordCommand
		/// reads it without waiting for that fetch.
		/// </summary>
		private BankContact _bankContact;

		/// <summary>
		/// Each setter replaces the whole instance with a new BACSecureString built from the bound
		/// text, and each getter converts it back with ToPlainString.
		/// </summary>
		private BACSecureString _oldPassword;
		private BACSecureString _newPassword;
		private BACSecureString _newPasswordValidation;

		#endregion

		public KeyDataChangePasswordViewModel(IBankContactDataService bankContactDataService,
            IMasterKeyService masterKeyService,
            IRdhKeyDataService rdhKeyDataService,
            IExceptionReportingService exceptionReportingService,
            INMAlertService alertService,
            INMDeviceInfoService deviceInfoService,
            IMvxMessenger messenger)
		{
			_bankContactDataService = bankContactDataService;
            _masterKeyService = masterKeyService;
            _rdhKeyDataService = rdhKeyDataService;
            _exceptionReportingService = exceptionReportingService;
            _alertService = alertService;
			_deviceInfoService = deviceInfoService;
			_messenger = messenger;
		}

		public void Init(int bankContactId)
		{
			_bankContactId = bankContactId;
		}

		/// <summary>
		/// The method is async void, so the view does not wait for the fetch; the base call runs
		/// first, then the contact is stored when the awaited load completes.
		/// </summary>
		public override async void OnViewModelWillAppear ()
		{
			base.OnViewModelWillAppear ();
			_bankContact = await _bankContactDataService.GetBankContact (_bankContactId);
		}

		public string OldPassword
        {
            get { return _oldPassword.ToPlainString(); }
            set
            {
                _oldPassword = new BACSecureString(value);
                RaisePropertyChanged("OldPassword");
            }
        }
        public string NewPassword
		{
            get { return _newPassword.ToPlainString(); }
            set
            {
                _newPassword = new BACSecureString(value);
                RaisePropertyChanged("NewPassword");
				// Every rule property below reads NewPassword, so all of them and the overall gate
				// must be re-announced whenever it changes.
				RaisePropertyChanged(() => NewPasswordHasMinimumLength);
				RaisePropertyChanged(() => NewPasswordContainsUpperCaseLetters);
				RaisePropertyChanged(() => NewPasswordContainsLowerCaseLetters);
				RaisePropertyChanged(() => NewPasswordContainsNumbers);
				RaisePropertyChanged(() => NewPasswordContainsSpecialCharacters);
                RaisePropertyChanged(() => NewPasswordMeetsComplexityRequirements);
                RaisePropertyChanged(() => NewPasswordValidationIsEqual);
                RaisePropertyChanged(() => CanChangePassword);
            }
		}
		public string NewPasswordValidation
        {
            get { return _newPasswordValidation.ToPlainString(); }
            set
            {
                _newPasswordValidation = new BACSecureString(value);
                // The confirmation only affects equality and the overall gate, so the character
                // rule properties are not re-announced here.
                RaisePropertyChanged("NewPasswordValidation");
                RaisePropertyChanged(() => NewPasswordValidationIsEqual);
                RaisePropertyChanged(() => CanChangePassword);
            }
		}

		/// <summary>
		/// Null or empty counts as too short; for example "abc" gives 3, below the minimum of 8, so
		/// false.
		/// </summary>
		public bool NewPasswordHasMinimumLength
		{
			get 
			{
				var newPassword = this.NewPassword;
				if (!String.IsNullOrEmpty (newPassword)) 
				{
					return newPassword.Length >= NewPasswordMinimumLength;
				}
				return false;
			}
		}
		public int NewPasswordMinimumLength
		{
			get { return 8; }
		}
		public bool NewPasswordContainsUpperCaseLetters
		{
			get
			{
				return this.NewPassword.ContainsUpperCaseLetters ();
			}
		}
		public bool NewPasswordContainsLowerCaseLetters
		{
			get
			{	
				return this.NewPassword.ContainsLowerCaseLetters ();
			}
		}
		public bool NewPasswordContainsNumbers
		{
			get
			{
				return this.NewPassword.ContainsNumbers ();
			}
		}
		public bool NewPasswordContainsSpecialCharacters
		{
			get
			{
				return this.NewPassword.ContainsSpecialCharacters ();
			}
		}

		public string OldPasswordHint
		{
			get { return NMResources.GetString("key_data_change_password_view_old_password_hint"); }
		}
		public string NewPasswordHint
		{
			get { return NMResources.GetString("key_data_change_password_view_new_password_hint"); }
		}
		public string NewPasswordValidationHint
		{
			get { return NMResources.GetString("key_data_change_password_view_new_password_confirm_hint"); }
		}

		public string PasswordInstruction
		{
			get { return NMResources.GetString("key_data_change_password_view_password_complexity_info_text"); }
		}

        /// <summary>
        /// Counts how many of the four character classes occur, then demands the minimum length and
        /// at least three classes. For example "Passwort1" has lower, upper and digit for 3 and
        /// length 9, so true; "password" has only lower for 1, so false whatever its length.
        /// </summary>
        public bool NewPasswordMeetsComplexityRequirements
		{
			get
			{
				var complexity = 0;
                if (NewPasswordContainsLowerCaseLetters)
					complexity += 1;
                if (NewPasswordContainsUpperCaseLetters)
					complexity += 1;
                if (NewPasswordContainsNumbers)
					complexity += 1;
                if (NewPasswordContainsSpecialCharacters)
                    complexity += 1;

                if (!NewPasswordHasMinimumLength)
                    return false;
				return complexity >= 3;
            }
		}
        /// <summary>
        /// Equals is an ordinal, case-sensitive comparison, so "Abc" and "abc" differ; an empty new
        /// password is never treated as matching even when the confirmation is empty too.
        /// </summary>
        public bool NewPasswordValidationIsEqual
        {
            get
            {
                var newPassword = NewPassword;
                var newPasswordValidation = NewPasswordValidation;
                if (!String.IsNullOrEmpty(newPassword))
                {
                    return newPasswordValidation.Equals(newPassword);
                }
                return false;
            }
        }

        /// <summary>
        /// The single condition bound by the UI and used as the command's can-execute check:
        /// complexity first, then equality with the confirmation.
        /// </summary>
        public bool CanChangePassword
        {
            get
            {
                if (NewPasswordMeetsComplexityRequirements)
                {
                    return NewPasswordValidationIsEqual;
                }
                return false;
            }
        }

        /// <summary>
        /// A new MvxCommand is built on every read of the property, with CanChangePasswordCommand
        /// as its can-execute check.
        /// </summary>
        public IMvxCommand ChangePasswordCommand
        {
            get { return new MvxCommand(OnChangePasswordCommand, CanChangePasswordCommand); }
        }

        private async void OnChangePasswordCommand()
        {
            try
            {
                // By default the typed old password is passed straight to the key data service as
                // the current passphrase.
                var oldPassphrase = _oldPassword;
                
                // When the key is protected by the app password, the typed text is checked against
                // the master key and, only if correct, swapped for the master key passphrase; if
                // it is wrong the typed text is passed on unchanged.
                if (_bankContact.Characteristics.IsAppPasswordUsedForKey == true)
                {
                    var isValid = await _masterKeyService.IsCorrectMasterKeyPassphrase(oldPassphrase);
                    if (isValid == true)
                    {
                        var masterKeyPassphrase = await _masterKeyService.GetMasterKeyForUseAsKeyPassphrase();
                        oldPassphrase = masterKeyPassphrase;
                    }
                }

                await _rdhKeyDataService.ChangePassphraseOfRdhKeyForBankContact(_bankContact.Id.Value, oldPassphrase, _newPassword);
                // After the change the key is protected by the new password, so the contact no
                // longer marks the app password as its key passphrase.
                _bankContact.Characteristics.IsAppPasswordUsedForKey = false;
                // A stored key password is replaced only when one already exists, so a contact
                // without a saved password stays without one.
                if (_bankContact.KeyPassword != null && _bankContact.KeyPassword.Length > 0)
                {
                    _bankContact.KeyPassword = _newPassword;
                }
                await _bankContactDataService.UpdateBankContacts(new List<BankContact>(){_bankContact});

                // Other views are told of the new settings through the messenger only on the web
                // platform.
                if (_deviceInfoService.Platform == NMPlatform.Web)
                {
                    _messenger.Publish(new UpdateKeyDataPasswordSettingsMessage(this));
                }

                var title = NMResources.GetString("key_data_change_password_view_alert_success_title");
                var message = NMResources.GetString("key_data_change_password_view_alert_success_message");
                var confirmation = NMResources.GetString("key_data_change_password_view_alert_success_confirmation");

                _alertService.ShowInfoAlert(title, message, confirmation, OnSuccessAlertConfirmed, null);
            }
            catch (DecryptionException ex)
            {
                _exceptionReportingService.ReportException(ex, false);

                _alertService.ShowInfoAlert(NMResources.GetString("key_data_change_password_view_alert_old_password_incorrect_title"),
					NMResources.GetString("key_data_change_password_view_alert_old_password_incorrect_message"), "OK", null, null);
            }
            catch (EncryptionException ex)
            {
                _exceptionReportingService.ReportException(ex, true);
            }
            catch (Exception ex)
            {
                _exceptionReportingService.ReportException(ex, true);
            }
        }

        private bool CanChangePasswordCommand()
        {
            return CanChangePassword;
        }

        public IMvxCommand CloseCommand
		{
			get { return new MvxCommand(OnCloseCommand); }
		}

		private void OnCloseCommand()
		{
			Close(this);
		}

		/// <summary>
		/// Runs only after the user confirms the success alert, so the view closes after the
		/// contact has been saved.
		/// </summary>
		void OnSuccessAlertConfirmed()
		{
			Close(this);
		}
	}
}
