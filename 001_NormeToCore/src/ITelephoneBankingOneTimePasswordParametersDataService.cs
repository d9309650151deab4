/*
 * Stores telephone banking one-time password parameters. It reads them with no key, adds a set,
 * and removes them by bank contact id, and it has its own Initialize method.
 */
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public interface ITelephoneBankingOneTimePasswordParametersDataService
    {
        void Initialize();

        Task<TelephoneBankingOneTimePasswordParameters> GetTelephoneBankingOneTimePasswordParameters();

        Task AddTelephoneBankingOneTimePasswordParameters(TelephoneBankingOneTimePasswordParameters telephoneBankingOneTimePasswordParameters);

        Task RemoveTelephoneBankingOneTimePasswordParameters(int bankContactId);
    }
}
