namespace QuasaDex.Security.Core.Hashes
{
    public interface INMCryptoHashService
    {
        /// <summary>
        /// Hashes the UTF-8 bytes of the data with SHA-1; answers the hash as lower-case hex.
        /// </summary>
        string GenerateSHA1Hash(string data);
    }
}
