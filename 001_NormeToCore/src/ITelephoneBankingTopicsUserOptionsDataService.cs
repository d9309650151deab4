/*
 * Stores the options the user selected for each telephone banking topic, keyed by topic id string.
 * Entries are read and added one at a time and removed either singly or for a list of topic ids.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public interface ITelephoneBankingTopicsUserOptionsDataService
    {
        void Initialize();

        Task<UserSelectedTelephoneBankingTopicOptions> GetUserSelectedTelephoneBankingTopicOptions(string topicId);

        Task AddUserSelectedTelephoneBankingTopicOptions(UserSelectedTelephoneBankingTopicOptions option);

        Task RemoveUserSelectedTelephoneBankingTopicOptions(string topicId);

        Task RemoveUserSelectedTelephoneBankingTopicOptionsByTopicIds(IList<string> topicIds);
    }
}
