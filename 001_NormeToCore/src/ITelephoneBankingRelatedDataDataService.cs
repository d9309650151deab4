/*
 * Persists telephone banking data per bank contact: get-or-create by bank contact id, a read
 * without a key, a list of all records, insert-or-replace and removal, plus the stored setup
 * status.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public interface ITelephoneBankingRelatedDataDataService
    {
        void Initialize();

        Task<TelephoneBankingSetupStatus> GetTelephoneBankingSetupStatus();

        Task<TelephoneBankingRelatedData> GetOrCreateTelephoneBankingRelatedData(int bankContactId);
        
        /// <summary>
        /// Takes no bank contact id, unlike GetOrCreateTelephoneBankingRelatedData, and returns a
        /// single record.
        /// </summary>
        Task<TelephoneBankingRelatedData> GetTelephoneBankingRelatedData();

        Task<IList<TelephoneBankingRelatedData>> GetAllTelephoneBankingRelatedData();

        Task InsertOrReplace(TelephoneBankingRelatedData data);

        Task RemoveTelephoneBankingRelatedData(int bankContactId);
    }
}
