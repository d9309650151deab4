using System.Threading.Tasks;

namespace NormeTo.Core
{
	/// <summary>
	/// A service that interacts with the iOS Keychain and Android SharedPreferences to save data for the app.
	/// </summary>
	public interface IKeychainService
	{
		/// <summary>
		/// Only load and save accept a CancellationToken; remove and reset cannot be cancelled.
		/// </summary>
		bool CanAccessKeychain { get; }

		/// <summary>
		/// Loads app unlock password with passphrase from Keychain.
		/// </summary>
		/// <returns>The app unlock password.</returns>
		Task<string> LoadAppUnlockPassword(System.Threading.CancellationToken cancellationToken);

		/// <summary>
		/// Saves the app unlock password with a passphrase to Keychain.
		/// </summary>
		/// <param name="appUnlockPassword">App unlock password.</param>
		Task SaveAppUnlockPassword(string appUnlockPassword, System.Threading.CancellationToken cancellationToken);

		/// <summary>
		/// Removes the app unlock password from Keychain.
		/// </summary>
		Task RemoveAppUnlockPassword();

		/// <summary>
		/// Resets the Keychain.
		/// </summary>
		Task ResetAllData();
	}
}
