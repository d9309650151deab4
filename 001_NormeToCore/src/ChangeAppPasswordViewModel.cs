/*
 * Holds the old, new and confirmation passwords as BACSecureString values and exposes them as
 * plain strings for binding. Each edit to the new or confirmation value re-raises the derived rule
 * properties, so the view refreshes the length, character-class, match and CanChangePassword
 * states together. ChangePasswordCommand changes the master key passphrase, turns off both
 * fingerprint preferences, removes the stored unlock password and shows a success alert that
 * closes the view. A wrong old password marks that field Invalid and shows an alert. Other
 * failures are reported.
 */
using System;
using DDBAC.Net;
using MvvmCross.Core.ViewModels;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Resources.Core;
using System.Runtime.CompilerServices;

namespace NormeTo.Core
{
	public class ChangeAppPasswordViewModel : NMViewModel
	{
		private readonly IMasterKeyService _masterKeyService;

		private readonly IUserPreferencesService _userPreferencesService;

		private readonly IKeychainService _keychainService;

		private readonly IExceptionReportingService _exceptionReportingService;

		private readonly INMAlertService _alertService;

		private BACSecureString _BACSecureStringOldPassword;

		private ValueValidationState _oldPasswordValidationState;

		private BACSecureString _BACSecureStringNewPassword;

		private BACSecureString _BACSecureStringNewPasswordValidation;

		private bool _isProcessing;

		#region Constructors

		public ChangeAppPasswordViewModel(IMasterKeyService masterKeyService, IUserPreferencesService userPreferencesService, IKeychainService keychainService, IExceptionReportingService exceptionReportingService, INMAlertService alertService)
		{
			_masterKeyService = masterKeyService;
			_userPreferencesService = userPreferencesService;
			_keychainService = keychainService;
			_exceptionReportingService = exceptionReportingService;
			_alertService = alertService;
		}

		#endregion

		#region Public methods

		public void Init()
		{
			// Sets the field directly, so no IsProcessing change notification is raised here.
			_isProcessing = false;
		}

		#endregion

		#region Public properties

		public string OldPassword
		{
			get
			{
				return _BACSecureStringOldPassword.ToPlainString();
			}

			set
			{
				this._BACSecureStringOldPassword = new BACSecureString(value);
				// Any edit clears an Invalid mark left by a failed attempt, so the error state
				// lasts only until the user retypes.
				OldPasswordIsValidState = ValueValidationState.Unchecked;
				RaisePropertyChanged("OldPassword");
			}
		}

		public ValueValidationState OldPasswordIsValidState
		{
			get
			{
				return _oldPasswordValidationState;
			}
			set
			{
				_oldPasswordValidationState = value;
				RaisePropertyChanged("OldPasswordIsValidState");
			}
		}

		public string NewPassword
		{
			get
			{
				// Yields an empty string before the first set, so the rule getters can call their
				// string extensions without a null check.
				return _BACSecureStringNewPassword?.ToPlainString() ?? string.Empty;
			}

			set
			{
				this._BACSecureStringNewPassword = new BACSecureString(value);
				RaisePropertyChanged("NewPassword");
				// The derived properties have no setters, so bindings refresh only through these
				// notifications. A new rule property needs its own line here.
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

		public int NewPasswordMinimumLength
		{
			get
			{
				// NewPasswordHasMinimumLength compares against this, so a 7-character value fails
				// and an 8-character one passes.
				return 8;
			}
		}

		public string NewPasswordValidation
		{
			get
			{
				return _BACSecureStringNewPasswordValidation?.ToPlainString() ?? string.Empty;
			}

			set
			{
				this._BACSecureStringNewPasswordValidation = new BACSecureString(value);
				RaisePropertyChanged("NewPasswordValidation");
				// Only the match check and the overall flag depend on the confirmation, so the
				// complexity rules are not re-raised here.
				RaisePropertyChanged(() => NewPasswordValidationIsEqual);
				RaisePropertyChanged(() => CanChangePassword);
			}
		}

		public bool NewPasswordHasMinimumLength
		{
			get
			{
				var newPassword = NewPassword;

				if (!string.IsNullOrEmpty(newPassword))
				{
					return newPassword.Length >= NewPasswordMinimumLength;
				}

				return false;
			}
		}

		public bool NewPasswordContainsUpperCaseLetters
		{
			get
			{
				return NewPassword.ContainsUpperCaseLetters();
			}
		}

		public bool NewPasswordContainsLowerCaseLetters
		{
			get
			{
				return NewPassword.ContainsLowerCaseLetters();
			}
		}

		public bool NewPasswordContainsNumbers
		{
			get
			{
				return NewPassword.ContainsNumbers();
			}
		}

		public bool NewPasswordContainsSpecialCharacters
		{
			get
			{
				return NewPassword.ContainsSpecialCharacters();
			}
		}

		public bool NewPasswordMeetsComplexityRequirements
		{
			get
			{
				// Length is mandatory and adds one point. With a threshold of 4, at least three of
				// the four character classes are also needed. For example, "abcdefg1A" scores
				// 1+1+1+1=4 and passes, while "abcdefgh1" scores 3 and fails.
				var score = 0;

				if (NewPasswordHasMinimumLength)
				{
					score += 1;
				}
				else
				{
					return false;
				}

				if (NewPasswordContainsUpperCaseLetters)
				{
					score += 1;
				}

				if (NewPasswordContainsLowerCaseLetters)
				{
					score += 1;
				}

				if (NewPasswordContainsNumbers)
				{
					score += 1;
				}

				if (NewPasswordContainsSpecialCharacters)
				{
					score += 1;
				}

				return score >= 4;
			}
		}

		public bool NewPasswordValidationIsEqual
		{
			get
			{
				var newPassword = NewPassword;
				var newPasswordValidation = NewPasswordValidation;

				// Two empty fields never count as matching. The comparison is ordinal and
				// case-sensitive.
				if (!string.IsNullOrEmpty(newPassword) && !string.IsNullOrEmpty(newPasswordValidation))
				{
					return newPasswordValidation.Equals(newPassword);
				}

				return false;
			}
		}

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

		public bool IsProcessing
		{
			get
			{
				return _isProcessing;
			}

			set
			{
				_isProcessing = value;
				RaisePropertyChanged("IsProcessing");
			}
		}

		#endregion

		#region Commands

		public IMvxCommand CloseCommand
		{
			get
			{
				// Each read of this property creates a new command object.
				return new MvxCommand(() =>
				{
					Close(this);
				});
			}
		}

		public IMvxCommand ChangePasswordCommand
		{
			get
			{
				return new MvxCommand(async () =>
				{
					// Repeats the can-execute condition because the action can run without
					// CanExecute being consulted. While an earlier run is still awaiting,
					// IsProcessing blocks a second one.
					if (CanChangePassword && IsProcessing == false)
					{
						try
						{
							IsProcessing = true;

							await _masterKeyService.ChangePassphraseForMasterKey(_BACSecureStringOldPassword, _BACSecureStringNewPassword);

							// These steps run only if the passphrase change returned without
							// throwing.
							_userPreferencesService.ShouldUseFingerprintForAppStart = false;
							_userPreferencesService.ShouldUseFingerprintForRemittances = false;
							await _keychainService.RemoveAppUnlockPassword();

							_alertService.ShowInfoAlert(NMResources.GetString("change_app_password_view_success_alert_title"), NMResources.GetString("change_app_password_view_success_alert_message"), NMResources.GetString("change_app_password_view_success_alert_confirmation"), () => Close(this));
						}
						catch (InvalidPassphraseException)
						{
							// This state stays Invalid until OldPassword is set again.
							OldPasswordIsValidState = ValueValidationState.Invalid;
							_alertService.ShowInfoAlert(NMResources.GetString("change_app_password_view_wrongpassphrase_alert_title"), NMResources.GetString("change_app_password_view_wrongpassphrase_alert_message"), "OK");
						}
						catch (Exception exception)
						{
							// Any other exception is reported, and the user sees no alert.
							_exceptionReportingService.ReportException(exception);
						}
						finally
						{
							// Resets on success and on both failure paths, so the command can run
							// again.
							IsProcessing = false;
						}
					}
				}, () =>
				{
					// Uses the same condition that the action re-checks before doing any work.
					return CanChangePassword && !IsProcessing;
				});
			}
		}

		#endregion
	}
}
