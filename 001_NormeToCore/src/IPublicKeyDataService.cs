using System.Threading.Tasks;

namespace NormeTo.Core
{
    /// <summary>
    /// GetPublicKeyFingerPrint throws for an unknown bankCode, so UpdatePublicKeyFingerPrint must
    /// have stored one first.
    /// </summary>
    public interface IPublicKeyDataService
    {
        // initializes the cache, must be called after the database has been initialized
        void Initialize();

        // gets a public public key. if it does not exist an exception is thrown.
        Task<string> GetPublicKeyFingerPrint(string bankCode);

        // creates or updates public key.
        Task UpdatePublicKeyFingerPrint(string bankCode, string fingerprint);
    }
}
