/*
 * Reports whether a fingerprint is usable, tracks a fingerprint decryption failure flag, and
 * offers app password authentication.
 */
namespace NormeTo.Core
{
	using System.Threading.Tasks;

	public interface IBiometricsHelperService
	{
		string GetFingerprintConfiguredButNotUsableDescription();

		bool IsFingerprintConfiguredAndUsable();

		bool IsFingerprintConfiguredButNotUsable();

		bool IsFingerPrintDecryptionFailed();

		void SetFingerPrintDecryptionFailed(bool value);

		Task<bool> AskUserToAuthenticateByAppPassword(string hintText);
	}
}
