/*
 * Synchronizes a bank contact in two steps: the first returns a challenge or the result, and
 * FinishSynchronization completes it from the answered TanChallenge; it also submits RDH key files
 * and locks contacts.
 */
namespace NormeTo.Core
{
	using System.Threading.Tasks;

	public interface IBankContactBackendService
	{
		// Exceptions: BackendConnectionException, TanChallengeNeededException, RdhBankContactSynchronizationNeededException
		Task<ChallengeOrResult<BankContact>> SynchronizeBankContactWithCredentials(Credentials credentials);

		// Exceptions: BackendConnectionException, RdhBankContactSynchronizationNeededException
		Task<BankContact> FinishSynchronization(TanChallenge challengeWithResponse);

		Task CreateAndSubmitRdhKeyFile(Credentials credentials);

		Task LockBankContact(Credentials credentials);
	}
}
