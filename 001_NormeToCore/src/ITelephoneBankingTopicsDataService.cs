/*
 * Stores telephone banking status topics. It fetches them all or those of one bank contact, adds a
 * list, and removes entries.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public interface ITelephoneBankingTopicsDataService
    {
        void Initialize();

        Task<IList<TelephoneBankingStatusTopic>> GetTelephoneBankingStatusTopics();

        Task AddTelephoneBankingStatusTopics(IList<TelephoneBankingStatusTopic> telephoneBankingStatusTopics);

        /// <summary>
        /// Takes a bank contact id, not a topic id.
        /// </summary>
        Task RemoveTelephoneBankingStatusTopic(int bankContactId);

        Task<IList<TelephoneBankingStatusTopic>> GetTelephoneBankingStatusTopicByBankContactId(int bankContactId);
    }
}
