namespace NormeTo.Core
{
	using System.Threading.Tasks;
	using DDBAC.Net;

	/// <summary>
	/// Validation and synchronization are two-step: the first call may yield a TanChallenge, and
	/// the matching Finish method takes it back with the response filled in.
	/// </summary>
	public interface IBankContactProcessService
	{
		/// <exception cref="BankContactBankNotFoundWithBankCodeException">Thrown if no bank information for the specified bank code exist.</exception>
		Task<BankInfo> GetBankInfoForBankWithBankCode(string bankCode);

		/// <exception cref="BankContactBankNotFoundWithDravavanUserIdException">Thrown if no bank information for the specified online banking user id exist.</exception>
		Task<BankInfo> GetBankInfoForDravavanUserId(string dravavanUserId);

		/// <exception cref="BankContactBackendConnectionException"></exception>
		Task<bool> CheckForExistingBankContact(string bankCode, string userId, string customerId);

		/// <exception cref="BankContactBackendConnectionException"></exception>
		/// <exception cref="BankContactCredentialsInvalidException"></exception>
		Task<ChallengeOrResult<BankContact>> ValidatePinTanCredentials(Credentials credentials);

		/// <exception cref="BankContactBackendConnectionException"></exception>
		/// <exception cref="BankContactCredentialsInvalidException"></exception>
		Task<BankContact> FinishValidatePinTanCredentials(TanChallenge challengeWithResponse);

		/// <exception cref="BankContactBackendConnectionException"></exception>
		/// <exception cref="BankContactCredentialsInvalidException"></exception>
		Task<bool> ValidateKeyFileForCredentialsWithBackend(Credentials credentials);

		/// <exception cref="BankContactBackendConnectionException"></exception>
		Task EnsureCorrectCredentials(Credentials credentials);

		/// <exception cref="BankContactBackendConnectionException, BankContactBankTanMethodNotAvailableException, BankContactRetrieveTanMethodsException"></exception>
		Task<TanChallenge> SynchronizeBankContact(Credentials credentials);

		/// <exception cref="BankContactBackendConnectionException"></exception>
		Task FinishSynchronizeBankContact(TanChallenge challengeWithResponse);

		/// <exception cref="BankContactBackendConnectionException, BankContactKeyFileCreationFailedException, BankContactResetKeyFileFailedException"></exception>
		Task ChangeRdhKeyPassphraseForBankContact(BankContact bankContact, BACSecureString newPassphrase);

		Task UpdateRdhKeyPassphraseForBankContactsUsingAppPassword();

		Task SaveCredentials(Credentials credentials);

		/// <exception cref="System.Exception"></exception>
		Task<bool> ProvideIniLetterForBankContactViaEmail(Credentials credentials, string recipient);

		/// <summary>
		/// Same signature as IBankContactBackendService.LockBankContact.
		/// </summary>
		Task LockBankContact(Credentials credentials);

		Task RemoveBankContactAndRelatedData(int bankContactId);

		/// <summary>
		/// Synchronous and returns nothing, so a rejected TAN method cannot be reported as a return
		/// value.
		/// </summary>
		void VerifyTanMethod(string bankCode, string tanMethod);

		Task UpdateObsoleteDravavanBankCodes();
	}
}
