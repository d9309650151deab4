/*
 * Deletes telephone banking data, either with no argument or for one bank contact.
 */
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public interface ITelephoneBankingRelatedDataService
    {
        Task DeleteTelephoneBankingData();

        Task DeleteTelephoneBankingData(int bankContactId);
    }
}
