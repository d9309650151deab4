/*
 * Drives telephone banking: it fetches status and topics from the bank, starts a call, reads the
 * local setup status and enable and highlight flags, keeps the user's chosen options per topic,
 * and builds the digits to dial. Status, topics, call setup and digit building take a
 * challenge-response callback. Setup status, the flags and saved topic options take none.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DDBAC.Net;

namespace NormeTo.Core
{
    public interface ITelephoneBankingProcessService
    {
        /// <summary>
        /// Gets the telephone banking status, i.e. the topics that can be discussed using telephone banking.
        /// </summary>
        Task<TelephoneBankingStatus> GetTelephoneBankingStatus(Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);

        Task<TelephoneBankingSetupStatus> GetCurrentTelephoneBankingSetupStatus();

        Task InitialiseTelephoneBankingCall(Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);

        Task<IList<TelephoneBankingStatusTopic>> GetTelephoneBankingStatusTopics(Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);

        Task<TelephoneBankingStatusTopic> GetTelephoneBankingStatusTopic(string topicId, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);

        /// <summary>
        /// The user's option selection for one topic is read by its topic id string and written
        /// back as a whole object.
        /// </summary>
        Task<UserSelectedTelephoneBankingTopicOptions> GetUserSelectedTelephoneBankingTopicOptionsAsync(string topicId);

        Task SetUserSelectedTelephoneBankingTopicOptionsAsync(UserSelectedTelephoneBankingTopicOptions option);

        Task<bool> IsTelephoneBankingEnabled();

        Task<bool> IsTelephoneBankingHighlight();

        /// <summary>
        /// The TelephoneBankingConstants option values are 1, 2 and 63 for all selected, the sum of
        /// the powers of two from 1 through 32, so selectedOptions can carry several options added
        /// together.
        /// </summary>
        Task<string> GetDigitsToCallAsync(string phoneNumber, string serviceId, int selectedOptions, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);
    }
}
