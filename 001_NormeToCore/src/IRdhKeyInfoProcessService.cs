/*
 * Looks up RDH key information for a bank contact from its credentials.
 */
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public interface IRdhKeyInfoProcessService
    {
        Task<RdhKeyInfo> GetRdhKeyInfoForBankContact(Credentials credentials);
    }
}
