/*
 * Gathers a PIN or passphrase for each bank contact, taking a value saved on the contact when
 * there is one and otherwise asking the user through a text input alert. The public batch method
 * walks the contacts in order and passes a shared list to a private per-contact helper that
 * appends to it; the single-contact method wraps the batch method. Entered text can be swapped for
 * the master key when the contact uses the app password for its key. Choosing the alternate
 * confirmation means the credentials are checked and saved before they are returned, and any
 * failure there is reported and yields no credential.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DDBAC.Net;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;
using QuasaDex.Security.Core;

namespace NormeTo.Core
{
	public class CredentialsService : ICredentialsService
	{
		private readonly ITextInputAlertService _textInputAlertService;
		private readonly IMasterKeyService _masterKeyService;
		private readonly INMDeviceInfoService _deviceInfoService;
		private readonly IBankContactProcessService _bankContactProcessService;
		private readonly IExceptionReportingService _exceptionReportingService;

		public CredentialsService
			(ITextInputAlertService textInputAlertService,
			IMasterKeyService masterKeyService,
			INMDeviceInfoService deviceInfoService,
			IBankContactProcessService bankContactProcessService,
			IExceptionReportingService exceptionReportingService)
		{
			_textInputAlertService = textInputAlertService;
			_masterKeyService = masterKeyService;
			_deviceInfoService = deviceInfoService;
			_bankContactProcessService = bankContactProcessService;
			_exceptionReportingService = exceptionReportingService;
		}

		/// <summary>
		/// Contacts that yield no credential (cancelled or empty input, failed save) are skipped,
		/// so the result can be shorter than the input and its indexes need not match it. Each
		/// contact is awaited before the next, so at most one alert is shown at a time.
		/// </summary>
		public async Task<IList<Credentials>> GetCredentialsForBankContacts(IList<BankContact> bankContacts, bool ommitSavingEnteredCredentialsOption = false)
		{
			var credentials = new List<Credentials>();
			foreach (var bankContact in bankContacts)
			{
				await GetCredentialsForBankContact(bankContact, credentials, ommitSavingEnteredCredentialsOption);
			}

			return credentials;
		}

		/// <summary>
		/// Returns null when the contact yields nothing, for example when the user cancels the
		/// prompt or the save step fails.
		/// </summary>
		public async Task<Credentials> GetCredentialsForBankContact(BankContact bankContact, bool ommitSavingEnteredCredentialsOption = false)
		{
			var credentials = await GetCredentialsForBankContacts(new List<BankContact> { bankContact }, ommitSavingEnteredCredentialsOption);
			if (credentials?.Count > 0)
			{
				return credentials.First();
			}

			return null;
		}

		/// <summary>
		/// A null alert result counts as cancel and gives Aborted. Any other text, even an empty
		/// string, is checked against the master key passphrase and gives Authenticated or
		/// NotAuthenticated.
		/// </summary>
		public async Task<AppPasswordAuthenticationResult> AskUserToAuthenticateByAppPassword(string hintText)
		{
			var appPassword = await _textInputAlertService.ShowTextInputAlertOnMainThread(
				NMResources.GetString("alert_title_credentials_app_password"),
				hintText,
				string.Empty,
				NMResources.GetString("alert_button_ok"),
				NMResources.GetString("alert_button_cancel"));
			if (appPassword != null)
			{
				var passwordIsCorrect = await _masterKeyService.IsCorrectMasterKeyPassphrase(new BACSecureString(appPassword));
				if (passwordIsCorrect)
				{
					return AppPasswordAuthenticationResult.Authenticated;
				}

				return AppPasswordAuthenticationResult.NotAuthenticated;
			}

			return AppPasswordAuthenticationResult.Aborted;
		}

		/// <summary>
		/// A saved PIN or passphrase takes precedence, and the user is asked only when none is
		/// stored. The flag chooses between the plain prompt and the prompt that offers saving. A
		/// null credential is not added, which is how cancelled contacts drop out of the batch
		/// result.
		/// </summary>
		private async Task GetCredentialsForBankContact(BankContact bankContact, IList<Credentials> credentials, bool ommitSavingEnteredCredentialsOption)
		{
			Credentials credential;
			if (bankContact.TryGetSavedPinOrPassphrase(out BACSecureString passphrase))
			{
				credential = new Credentials(bankContact, passphrase);
			}
			else
			{
				if (ommitSavingEnteredCredentialsOption)
				{
					credential = await GetCredentialsForBankContactInputtedWithoutSavingOption(bankContact);
				}
				else
				{
					credential = await GetCredentialsForBankContactInputted(bankContact);
				}
			}

			if (credential != null)
			{
				credentials.Add(credential);
			}
		}

		private async Task<Credentials> GetCredentialsForBankContactInputtedWithoutSavingOption(BankContact bankContact)
		{
			var credentialsAlertAssets = GetAlertAssetsForCredentialsTypeOf(bankContact);
			var alertResult = await _textInputAlertService.ShowTextInputAlertOnMainThread(
				credentialsAlertAssets.TitleText,
				credentialsAlertAssets.MessageText,
				string.Empty,
				credentialsAlertAssets.OkayButtonLabelText,
				credentialsAlertAssets.AbortButtonLabelText);

			// Null or empty input is treated as cancel, which also keeps the non-empty assertion
			// in CreateCredentialsForBankContactWithPassword from failing.
			if (!string.IsNullOrEmpty(alertResult))
			{
				return await CreateCredentialsForBankContactWithPassword(bankContact, alertResult);
			}
			return null;
		}

		private async Task<Credentials> GetCredentialsForBankContactInputted(BankContact bankContact)
		{
			var credentialsAlertAssets = GetAlertAssetsForCredentialsTypeOf(bankContact);
			// The alternative okay button is the "confirm and save" choice. Its label comes from
			// the platform-specific assets.
			var alertResult = await _textInputAlertService.ShowTextInputAlertWithAlternateConfirmationOnMainThread(
				credentialsAlertAssets.TitleText,
				credentialsAlertAssets.MessageText,
				string.Empty,
				credentialsAlertAssets.OkayButtonLabelText,
				credentialsAlertAssets.AlternativeOkayButtonLabelText,
				credentialsAlertAssets.AbortButtonLabelText);

			// A null result or an explicit abort returns null. Empty text falls through to the
			// final null as well.
			if (alertResult != null && alertResult.Confirmation != TextInputWithAlternateConfirmationResult.ConfirmationState.Aborted)
			{
				string inputtedString = alertResult.TextInputValue;
				if (!string.IsNullOrEmpty(inputtedString))
				{
					var credential = await CreateCredentialsForBankContactWithPassword(bankContact, inputtedString);
					// When the user asked to save, the credential is returned only if checking and
					// saving succeed. A failed save discards the credential instead of using it
					// unsaved.
					if (alertResult.Confirmation == TextInputWithAlternateConfirmationResult.ConfirmationState.AlternativelyConfirmed)
					{
						var shouldSaveCredentials = await TrySaveCredentials(credential);
						if (shouldSaveCredentials)
						{
							return credential;
						}
					}
					else
					{
						return credential;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Callers filter out empty input first, so these assertions hold on the normal paths.
		/// </summary>
		private async Task<Credentials> CreateCredentialsForBankContactWithPassword(BankContact bankContact, string password)
		{
			ArgAssertion.AssertArgumentIsNotNull(bankContact, nameof(bankContact));
			ArgAssertion.AssertArgumentIsValid(password,
				content => content?.Length > 0,
				nameof(password));

			var passwordSecure = new BACSecureString(password);
			// For contacts whose key uses the app password, a correct entry is replaced by the
			// master key in its key-passphrase form. An incorrect entry is kept exactly as typed
			// and still becomes a credential.
			if (bankContact.Characteristics.IsAppPasswordUsedForKey)
			{
				var passwordIsCorrect = await _masterKeyService.IsCorrectMasterKeyPassphrase(passwordSecure);
				if (passwordIsCorrect)
				{
					passwordSecure = await _masterKeyService.GetMasterKeyForUseAsKeyPassphrase();
				}
			}

			return new Credentials(bankContact, passwordSecure);
		}

		/// <summary>
		/// Chooses the alert texts from the contact's security method and the device platform. The
		/// name shown is DisplayName, or Name when DisplayName is null or empty. A method that is
		/// neither PIN nor RDH leaves the title and message null.
		/// </summary>
		private AlertAssets GetAlertAssetsForCredentialsTypeOf(BankContact bankContact)
		{			
			var assets = new AlertAssets
			{
				OkayButtonLabelText = NMResources.GetString("alert_button_ok"),
				AbortButtonLabelText = NMResources.GetString("alert_button_cancel")
			};
						
			string name = string.IsNullOrEmpty(bankContact.DisplayName) ? bankContact.Name : bankContact.DisplayName;
			if (SecurityMethodExtensionMethods.IsPinSecurityMethod(bankContact.Characteristics.SecurityMethod))
			{
				assets.TitleText = NMResources.GetString("alert_title_credentials_pin");
				assets.MessageText = string.Format(NMResources.GetString("alert_message_credentials_pin"), name);
			}
			else if (SecurityMethodExtensionMethods.IsRdhSecurityMethod(bankContact.Characteristics.SecurityMethod))
			{
				assets.TitleText = NMResources.GetString("alert_title_credentials_passphrase");
				if (bankContact.Characteristics.IsAppPasswordUsedForKey)
				{
					assets.MessageText = string.Format(NMResources.GetString("alert_message_credentials_app_password"), name);
				}
				else
				{
					assets.MessageText = string.Format(NMResources.GetString("alert_message_credentials_passphrase"), name);
				}
			}

			// Android and iOS read different resource keys (button versus checkbox) for the save
			// label. Any other platform leaves AlternativeOkayButtonLabelText null.
			if (_deviceInfoService.Platform == NMPlatform.Android)
			{
				if (SecurityMethodExtensionMethods.IsPinSecurityMethod(bankContact.Characteristics.SecurityMethod))
				{
					assets.AlternativeOkayButtonLabelText = NMResources.GetString("alert_message_credentials_save_pin_button");
				}
				else if (SecurityMethodExtensionMethods.IsRdhSecurityMethod(bankContact.Characteristics.SecurityMethod))
				{
					if (bankContact.Characteristics.IsAppPasswordUsedForKey)
					{
						assets.AlternativeOkayButtonLabelText = NMResources.GetString("alert_message_credentials_save_app_password_button");
					}
					else
					{
						assets.AlternativeOkayButtonLabelText = NMResources.GetString("alert_message_credentials_save_passphrase_button");
					}
				}
			}
			else if (_deviceInfoService.Platform == NMPlatform.iOS)
			{
				if (SecurityMethodExtensionMethods.IsPinSecurityMethod(bankContact.Characteristics.SecurityMethod))
				{
					assets.AlternativeOkayButtonLabelText = NMResources.GetString("alert_message_credentials_save_pin_checkbox");
				}
				else if (SecurityMethodExtensionMethods.IsRdhSecurityMethod(bankContact.Characteristics.SecurityMethod))
				{
					if (bankContact.Characteristics.IsAppPasswordUsedForKey)
					{
						assets.AlternativeOkayButtonLabelText = NMResources.GetString("alert_message_credentials_save_app_password_checkbox");
					}
					else
					{
						assets.AlternativeOkayButtonLabelText = NMResources.GetString("alert_message_credentials_save_passphrase_checkbox");
					}
				}
			}

			return assets;
		}

		/// <summary>
		/// The credentials are checked before they are saved, so a failed check skips
		/// SaveCredentials. The two specific exception types are caught before the general
		/// Exception, so each one reaches its own reporting method. Every failure is reported and
		/// turned into false rather than rethrown.
		/// </summary>
		private async Task<bool> TrySaveCredentials(Credentials credentials)
		{
			try
			{
				await _bankContactProcessService.EnsureCorrectCredentials(credentials);
				await _bankContactProcessService.SaveCredentials(credentials);
				return true;
			}
			catch (InvalidCredentialsException invCredsException)
			{
				_exceptionReportingService.ReportInvalidCredentialsException(invCredsException);
				return false;
			}
			catch (InvalidPassphraseException invPassphraseException)
			{
				_exceptionReportingService.ReportInvalidPassphraseException(invPassphraseException);
				return false;
			}
			catch (Exception ex)
			{
				_exceptionReportingService.ReportException(ex);
				return false;
			}
		}

		/// <summary>
		/// Holds the texts for one input alert. Fields the chosen branch does not set stay null.
		/// </summary>
		private class AlertAssets
		{
			public string TitleText { get; set; }
			public string MessageText { get; set; }
			public string OkayButtonLabelText { get; set; }
			public string AlternativeOkayButtonLabelText { get; set; }
			public string AbortButtonLabelText { get; set; }
		}
	}	
}
