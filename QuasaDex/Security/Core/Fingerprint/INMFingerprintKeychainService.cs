using System.Threading;
using System.Threading.Tasks;

namespace QuasaDex.Security.Core.Fingerprint
{
    /// <summary>
    /// A keychain whose passwords are released only after a fingerprint was accepted (implemented by the platform).
    /// </summary>
    public interface INMFingerprintKeychainService
    {
        bool CanAccessKeychain { get; }

        Task SavePassword(string key, string password, CancellationToken cancellationToken = default(CancellationToken));

        Task<string> LoadPassword(string key, CancellationToken cancellationToken = default(CancellationToken));

        Task RemovePassword(string key);
    }
}
