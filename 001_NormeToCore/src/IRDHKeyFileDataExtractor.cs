/*
 * Asynchronously extracts setup credentials from the raw bytes of an RDH key file.
 */
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public interface IRDHKeyFileDataExtractor
    {
        Task<RDHSetupCredentials> ExtractSetupCredentialsFromRDHKeyFile(byte[] rdhKeyFileData);
    }
}
