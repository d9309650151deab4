/*
 * Coordinates bank-contact workflows by combining backend calls, local bank-contact storage, RDH
 * key-file passphrase handling and the app master key. Methods that contact a server first await
 * the base class's reachability check; methods that only read or write local data skip it. Contact
 * changes are saved by passing the changed contact objects in a list to the data service's
 * UpdateBankContacts. Synchronization can stop at a TAN challenge, so the caller must later pass
 * the answered challenge to the matching Finish method. Removal clears security state, related
 * data and the contact, then publishes a permissions-changed message.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DDBAC.Net;
using DDBAC.Net.FinTS;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Misc.Core;
using QuasaDex.Resources.Core;
using QuasaDex.Security.Core;

namespace NormeTo.Core
{
	/// <summary>
	/// Most members hand work to injected services; the fields below are set once in the
	/// constructor, except the post-process service.
	/// </summary>
	public class BankContactProcessService : AbstractProcessService, IBankContactProcessService
	{
		#region Fields

		private readonly IBankInfoBackendService _bankInfoBackendService;

		private readonly IBankContactBackendService _bankContactBackendService;

		private readonly IRdhKeyDataService _rdhKeyDataService;

		private readonly IMasterKeyService _masterKeyService;

		private readonly ISharingService _mailService;

		private readonly IBankContactDataService _bankContactDataService;

		private readonly IBankContactRelatedDataService _bankContactRelatedDataService;

		private readonly IDDBACContactProcessService _ddbacContactProcessService;

		private readonly IDDBACIniLetterBackendService _iniLetterBackendService;

		private readonly IMvxMessenger _messenger;

		private readonly ISecurityFunctionService _securityFunctionService;

		private readonly IDDBACSecurityService _ddbacSecurityService;

		/// <summary>
		/// Not readonly and not injected, so it can be filled lazily by the property below or
		/// replaced through its setter.
		/// </summary>
		private IPostProcessService _postProcessService;

		#endregion

		#region Constructor

		public BankContactProcessService(
		                                 IBankInfoBackendService bankInfoBackendService,
		                                 IBankContactBackendService bankContactBackendService,
		                                 IRdhKeyDataService rdhKeyDataService,
		                                 IMasterKeyService masterKeyService,
		                                 ISharingService mailService,
		                                 IBankContactDataService bankContactDataService,
		                                 IBankContactRelatedDataService bankContactRelatedDataService,
		                                 IDDBACIniLetterBackendService iniLetterBackendService,
		                                 IDDBACContactProcessService ddbacContactProcessService,
		                                 IReachabilityService reachabilityService,
		                                 IMvxMessenger messenger,
		                                 ISecurityFunctionService securityFunctionService,
		                                 IDDBACSecurityService ddbacSecurityService)
			: base(reachabilityService)
		{
			_bankInfoBackendService = bankInfoBackendService;
			_bankContactBackendService = bankContactBackendService;
			_rdhKeyDataService = rdhKeyDataService;
			_masterKeyService = masterKeyService;
			_mailService = mailService;
			_bankContactDataService = bankContactDataService;
			_bankContactRelatedDataService = bankContactRelatedDataService;
			_ddbacContactProcessService = ddbacContactProcessService;
			_iniLetterBackendService = iniLetterBackendService;
			_messenger = messenger;
			_securityFunctionService = securityFunctionService;
			_ddbacSecurityService = ddbacSecurityService;
		}

		#endregion

		#region Properties

		public IPostProcessService PostProcessService
		{
			get
			{
				// The first read resolves the service from the MvvmCross IoC container and caches
				// it; a value assigned through the setter earlier is returned instead.
				if (_postProcessService == null)
				{
					_postProcessService = Mvx.Resolve<IPostProcessService>();
				}

				return _postProcessService;
			}
			set
			{
				_postProcessService = value;
			}
		}

		#endregion

		#region IBankContactProcessService

		public async Task<BankInfo> GetBankInfoForBankWithBankCode(string bankCode)
		{
			await EnsureReachability().ConfigureAwait(false);
			return await _bankInfoBackendService.GetBankInfoForBankWithBankCode(bankCode).ConfigureAwait(false);
		}

		public async Task<BankInfo> GetBankInfoForDravavanUserId(String dravavanUserId)
		{
			await EnsureReachability().ConfigureAwait(false);
			return await _bankInfoBackendService.GetBankInfoForDravavanUserId(dravavanUserId).ConfigureAwait(false);
		}

		public async Task<bool> CheckForExistingBankContact(string bankCode, string userId, string customerId)
		{
			// Reads only local storage, so no reachability check is needed; any matching contact
			// counts as existing.
			var bankContacts = await _bankContactDataService.GetBankContacts(bankCode, userId, customerId, true).ConfigureAwait(false);

			return (bankContacts.Count > 0);
		}

		public async Task<ChallengeOrResult<BankContact>> ValidatePinTanCredentials(Credentials credentials)
		{
			await EnsureReachability().ConfigureAwait(false);

			// The result holds either a synchronized contact or a TAN challenge that must be
			// answered and passed to FinishValidatePinTanCredentials.
			var result = await _bankContactBackendService.SynchronizeBankContactWithCredentials(credentials).ConfigureAwait(false);

			return result;
		}

		public async Task<BankContact> FinishValidatePinTanCredentials(TanChallenge challengeWithResponse)
		{
			await EnsureReachability().ConfigureAwait(false);

			var result = await _bankContactBackendService.FinishSynchronization(challengeWithResponse).ConfigureAwait(false);
			return result;
		}

		public async Task<bool> ValidateKeyFileForCredentialsWithBackend(Credentials credentials)
		{
			await EnsureReachability().ConfigureAwait(false);

			// Success is signalled only by the backend call returning; any failure reaches the
			// caller as an exception, so the method never returns false.
			await _bankContactBackendService.CreateAndSubmitRdhKeyFile(credentials).ConfigureAwait(false);

			return true;
		}

		public async Task EnsureCorrectCredentials(Credentials credentials)
		{
			// Id must have a value because the RDH branch reads Id.Value, and Characteristics is
			// read on every path.
			ArgAssertion.AssertArgumentIsValid(credentials, c => c != null && c.BankContact != null && c.BankContact.Id.HasValue && c.BankContact.Characteristics != null, "credentials");

			if (credentials.BankContact.Characteristics.SecurityMethod.IsPinSecurityMethod())
			{
				// The returned contact or challenge is discarded, so a wrong PIN is reported only
				// by an exception from the backend call. Security methods that are neither PIN nor
				// RDH pass without any check.
				await ValidatePinTanCredentials(credentials);
			}
			else if (credentials.BankContact.Characteristics.SecurityMethod.IsRdhSecurityMethod())
			{
				// With the app password in use, the entered password is compared with the master
				// key rather than with the key file's passphrase.
				if (credentials.BankContact.Characteristics.IsAppPasswordUsedForKey)
				{
					var isCorrectPassphrase = await _masterKeyService.IsCorrectMasterKeyForUseAsKeyPassphrase(credentials.Password);

					if (!isCorrectPassphrase)
					{
						throw new InvalidCredentialsException(NMResources.GetString("security_view_alert_wrong_app_password_message"));
					}
				}
				else
				{
					var isCorrectPassphrase = await _rdhKeyDataService.IsCorrectRdhKeyPassphrase(credentials.Password, credentials.BankContact.Id.Value);

					if (!isCorrectPassphrase)
					{
						throw new InvalidPassphraseException(String.Format("The passphrase for the bank-contact '{0}' is invalid", credentials.BankContact.DisplayName));
					}
				}
			}
		}

		public async Task<TanChallenge> SynchronizeBankContact(Credentials credentials)
		{
			var result = await _bankContactBackendService.SynchronizeBankContactWithCredentials(credentials);

			TanChallenge tanChallenge = null;

			// With no result, the challenge is returned and nothing is stored until
			// FinishSynchronizeBankContact gets the answered challenge; a direct result is saved
			// at once and null is returned.
			if (!result.HasResult)
			{
				tanChallenge = result.Challenge;
			}
			else
			{
				await _bankContactDataService.UpdateBankContacts(new List<BankContact> { result.Result });
			}

			return tanChallenge;
		}

		public async Task FinishSynchronizeBankContact(TanChallenge challengeWithResponse)
		{
			var bankContact = await _bankContactBackendService.FinishSynchronization(challengeWithResponse);
			await _bankContactDataService.UpdateBankContacts(new List<BankContact> { bankContact });
		}

		public async Task ChangeRdhKeyPassphraseForBankContact(BankContact bankContact, BACSecureString newPassphrase)
		{
			var oldPassphrase = bankContact.KeyPassword;

			// The key file is re-encrypted before the contact is changed, so if this call throws,
			// the stored contact still holds the old passphrase that matches the key file.
			await _rdhKeyDataService.ChangePassphraseOfRdhKeyForBankContact(bankContact.Id.Value, oldPassphrase, newPassphrase).ConfigureAwait(false);
			bankContact.KeyPassword = newPassphrase;
			await _bankContactDataService.UpdateBankContacts(new List<BankContact> { bankContact }).ConfigureAwait(false);
		}

		public async Task UpdateRdhKeyPassphraseForBankContactsUsingAppPassword()
		{
			var bankContactsWithAppPassword = await _bankContactDataService.GetRdhBankContactsWithSavedAppPasswordAsPassphrase().ConfigureAwait(false);
			// Named old, this is the current master key; each contact's key file is re-encrypted
			// from its stored KeyPassword to this value.
			var oldPassphrase = await _masterKeyService.GetMasterKeyForUseAsKeyPassphrase().ConfigureAwait(false);

			var inlineClassLockObject = new
			{
				OldPassphrase = oldPassphrase
			};

			// Each contact's work runs on its own thread-pool task, so several key files and
			// contact updates can be in progress at the same time.
			var changeBankContactPasswordTask = new Func<BankContact, Task>(async bankContact =>
			{
				await _rdhKeyDataService.ChangePassphraseOfRdhKeyForBankContact(bankContact.Id.Value, bankContact.KeyPassword, inlineClassLockObject.OldPassphrase);
				bankContact.KeyPassword = inlineClassLockObject.OldPassphrase;
				await _bankContactDataService.UpdateBankContacts(new List<BankContact> { bankContact });
			});

			var updateTasks = new List<Task>();
			foreach (var bankContact in bankContactsWithAppPassword)
			{
				var bankContactTask = Task.Run(() => changeBankContactPasswordTask(bankContact));
				updateTasks.Add(bankContactTask);
			}

			try
			{
				// WhenAll rethrows only one failure, so the catch walks every task to collect all
				// of them.
				await Task.WhenAll(updateTasks);
			}
			catch (Exception)
			{
				var numberOfErrorMessages = 0;
				var errorMessageSummary = "";
				foreach (var task in updateTasks)
				{
					if (task.Exception != null)
					{
						numberOfErrorMessages++;
						// For example, with three contacts of which two fail, the thrown message
						// reports two errors and lists both task exception messages, each on a new
						// line.
						errorMessageSummary += String.Format("\n{0}", task.Exception.Message);
					}
				}

				throw new Exception(String.Format("Failed to update RDH-bank-contacts using app-password. Number of errors: {0}, messages:\n{1}", numberOfErrorMessages, errorMessageSummary));
			}
		}

		public async Task<bool> ProvideIniLetterForBankContactViaEmail(Credentials credentials, String recipient)
		{
			// The letter is built before the backend is tried, so a failure while building it is
			// not caught below and reaches the caller.
			var htmlString = await _ddbacContactProcessService.GetIniLetterHTMLStringWithCredentials(credentials).ConfigureAwait(false);

			var wasSent = false;
			// Any failure of the reachability check or the backend send is swallowed and leads to
			// the mail-service fallback below.
			try
			{
				await EnsureReachability().ConfigureAwait(false);
				await _iniLetterBackendService.SendIniLetter(recipient, htmlString).ConfigureAwait(false);
				wasSent = true;
			}
			catch
			{

			}

			if (wasSent)
			{
				return true;
			}
			else
			{
				// The fallback builds the letter again and sends it with a localized subject; its
				// result becomes the return value.
				htmlString = await _ddbacContactProcessService.GetIniLetterHTMLStringWithCredentials(credentials).ConfigureAwait(false);

				var subject = NMResources.GetString("ini_letter_email_subject");
				var result = await _mailService.SendEmail(recipient, subject, htmlString).ConfigureAwait(false);

				return result;
			}
		}

		public async Task LockBankContact(Credentials credentials)
		{
			await EnsureReachability().ConfigureAwait(false);

			await _bankContactBackendService.LockBankContact(credentials).ConfigureAwait(false);

			// Only RDH contacts are marked blocked and saved locally; for other security methods
			// only the backend lock is done.
			if (credentials.BankContact.Characteristics.SecurityMethod.IsRdhSecurityMethod())
			{
				credentials.BankContact.Characteristics.IsBlocked = true;
				await _bankContactDataService.UpdateBankContacts(new List<BankContact> {
					credentials.BankContact
				}).ConfigureAwait(false);
			}
		}

		public async Task SaveCredentials(Credentials credentials)
		{
			ArgAssertion.AssertArgumentIsNotNull(credentials, "credentials");
			// The password must be non-empty, and it is stored as the PIN or as the key passphrase
			// depending on the security method.
			ArgAssertion.AssertArgumentIsValid(credentials, c => c.Password != null && c.Password.Length > 0 && c.BankContact != null, "credentials");

			if (credentials.BankContact.Characteristics.SecurityMethod.IsPinSecurityMethod())
			{
				credentials.BankContact.Pin = credentials.Password;
			}
			else if (credentials.BankContact.Characteristics.SecurityMethod.IsRdhSecurityMethod())
			{
				if (credentials.BankContact.Characteristics.IsAppPasswordUsedForKey)
				{
					var bankContact = credentials.BankContact;

					// When the app password protects the key, the stored passphrase is the master
					// key rather than the entered password.
					var rdhPassphraseTask = _masterKeyService.GetMasterKeyForUseAsKeyPassphrase();
					var rdhPassphrase = await rdhPassphraseTask;

					bankContact.KeyPassword = rdhPassphrase;
				}
				else
				{
					credentials.BankContact.KeyPassword = credentials.Password;
				}
			}

			// The contact is saved even when the security method is neither PIN nor RDH, in which
			// case no credential is copied.
			await _bankContactDataService.UpdateBankContacts(new List<BankContact>
				{
					credentials.BankContact
				});
		}

		public async Task RemoveBankContactAndRelatedData(int bankContactId)
		{
			// Security state is cleared and related data removed before the contact itself, and
			// the message is published last so listeners see the final state.
			_ddbacSecurityService.ClearBACSecurity(bankContactId);
			await _bankContactRelatedDataService.RemoveDataRelatedToBankContact(bankContactId).ConfigureAwait(false);
			await _bankContactDataService.RemoveBankContact(bankContactId).ConfigureAwait(false);

			_messenger.Publish(new CashAccountPermissionsChangedMessage(this));
		}

		public void VerifyTanMethod(string bankCode, string tanMethod)
		{
			// The TAN method is lowercased before the check; when blocking is required an
			// exception is thrown, and otherwise the method returns without effect.
			while (_securityFunctionService.ShouldBlockSecurityFunction(bankCode, tanMethod.ToLowerInvariant()))
			{
				throw new InvalidTanMethodException("Mobile/SMS-TAN is not supported.");
			}
		}

		public async Task UpdateObsoleteDravavanBankCodes()
		{
			var bankContacts = await _bankContactDataService.GetBankContacts(true);
			var updateBankContacts = new List<BankContact>();
			foreach (var bankContact in bankContacts)
			{
				if (bankContact.HasObsoleteDravavanBankCode())
				{
					// Every contact with an obsolete code is switched to the updated constant, and
					// all of them are saved in one batch.
					bankContact.BankCode = BankCodeConstants.UpdatedDravavanBankCode;
					updateBankContacts.Add(bankContact);
				}
			}

			// Storage is written only when at least one contact changed, so with no obsolete codes
			// nothing is saved.
			if (updateBankContacts.Count > 0)
			{
				await _bankContactDataService.UpdateBankContacts(updateBankContacts);
			}
		}

		#endregion
	}
}
