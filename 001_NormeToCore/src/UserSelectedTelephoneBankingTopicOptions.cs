/*
 * SQLite-mapped record that stores, for each topic ID, two booleans telling whether call recording
 * and Schufa consent were accepted.
 */
using SQLite;

namespace NormeTo.Core
{
    public class UserSelectedTelephoneBankingTopicOptions : BaseDatabaseObject
    {
        private string _topicId;
        private bool _isCallRecordingAccepted;
        private bool _isSchufaConsentAccepted;

        public UserSelectedTelephoneBankingTopicOptions()
        {
        }

        /// <summary>
        /// Sets only the key, so both flags start false until they are assigned.
        /// </summary>
        public UserSelectedTelephoneBankingTopicOptions(string topicId)
        {
            TopicId = topicId;
        }

        /// <summary>
        /// As primary key, TopicId allows one row per topic in the table.
        /// </summary>
        [PrimaryKey]
        public string TopicId
        {
            get { return _topicId; }
            set { _topicId = value; }
        }

        [EncryptedField]
        public bool IsCallRecordingAccepted
        {
            get { return this._isCallRecordingAccepted; }
            set { this._isCallRecordingAccepted = value; }
        }

        [EncryptedField]
        public bool IsSchufaConsentAccepted
        {
            get { return this._isSchufaConsentAccepted; }
            set { this._isSchufaConsentAccepted = value; }
        }
    }
}
