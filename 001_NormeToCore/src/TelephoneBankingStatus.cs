using NormeTo.Core;

namespace NormeTo.Core
{
    /// <summary>
    /// Represents telephone banking status.
    /// </summary>
    public class TelephoneBankingStatus:IBatchJobResultItem
    {
        /// <summary>
        /// The telephone banking status.
        /// </summary>
        public TelephoneBankingSetupStatus status;

        /// <summary>
        /// The Topics.
        /// </summary>
        public System.Collections.Generic.IList<TelephoneBankingStatusTopic> Topics;

        /// <summary>
        /// Bank contact Id.
        /// </summary>
        public string BankContactId;
    }
}
