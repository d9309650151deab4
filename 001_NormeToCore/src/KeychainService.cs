using System.Threading;
using System.Threading.Tasks;
using QuasaDex.Security.Core.Fingerprint;

namespace NormeTo.Core
{
	/// <summary>
	/// Keeps the app password in the fingerprint-protected keychain of QuasaDex, so that the app can be unlocked
	/// and orders can be confirmed with a fingerprint.
	/// </summary>
	public class KeychainService : IKeychainService
	{
		/// <summary>
		/// Entry name in the fingerprint keychain; changing it leaves an already saved password
		/// unreachable.
		/// </summary>
		private const string AppUnlockPasswordKey = "AppUnlockPassword";

		private readonly INMFingerprintKeychainService _fingerprintKeychainService;

		public KeychainService(INMFingerprintKeychainService fingerprintKeychainService)
		{
			_fingerprintKeychainService = fingerprintKeychainService;
		}

		public bool CanAccessKeychain
		{
			// Forwarded on every read and never cached, so the answer follows the current keychain
			// state.
			get { return _fingerprintKeychainService.CanAccessKeychain; }
		}

		public async Task<string> LoadAppUnlockPassword(CancellationToken cancellationToken)
		{
			try
			{
				return await _fingerprintKeychainService.LoadPassword(AppUnlockPasswordKey, cancellationToken).ConfigureAwait(false);
			}
			catch (QuasaDex.Security.Core.Keychain.NMKeychainValueDecryptionNotPossibleException ex)
			{
				// The key protecting the password was invalidated (e.g. a fingerprint was added): the app reacts to its own type.
				throw new NMKeychainValueDecryptionNotPossibleException(ex.Message, ex);
			}
		}

		public Task SaveAppUnlockPassword(string appUnlockPassword, CancellationToken cancellationToken)
		{
			return _fingerprintKeychainService.SavePassword(AppUnlockPasswordKey, appUnlockPassword, cancellationToken);
		}

		public Task RemoveAppUnlockPassword()
		{
			return _fingerprintKeychainService.RemovePassword(AppUnlockPasswordKey);
		}

		public Task ResetAllData()
		{
			// Clears only the app unlock password entry, exactly as RemoveAppUnlockPassword does.
			return _fingerprintKeychainService.RemovePassword(AppUnlockPasswordKey);
		}
	}
}
