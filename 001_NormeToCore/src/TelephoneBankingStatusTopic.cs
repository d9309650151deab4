using SQLite;

namespace NormeTo.Core
{
    /// <summary>
    /// Represents telephone banking status topic.
    /// </summary>
    public class TelephoneBankingStatusTopic : BaseDatabaseObject
    {
        /// <summary>
        /// Id is nullable, so a topic can hold no key value at all; it is the primary key column.
        /// </summary>
        private int? id;

        /// <summary>
        /// Plain int, so every topic carries a bank contact value, 0 when never set. The data
        /// service selects and deletes topics by this value.
        /// </summary>
        private int bankContactId;

        /// <summary>
        /// TopicId is a string key separate from the numeric Id; the view model uses it to look up
        /// the user's saved options for each topic.
        /// </summary>
        private string topicId;

        private string name;

        private string info;

        /// <summary>
        /// Number and ServiceId are passed together to the dialing flow when a call for this topic
        /// starts.
        /// </summary>
        private string number;

        private string serviceId;

        /// <summary>
        /// These two flags decide whether the topic asks for call-recording or Schufa consent
        /// before a call; both default to false.
        /// </summary>
        private bool requiredCallRecording;

        private bool requiredSchufaConsent;

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        [PrimaryKey]
        public int? Id {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// Gets or sets the bank contact identifier.
        /// </summary>
        /// <value>The bank contact identifier.</value>
        public int BankContactId {
            get { return bankContactId; }
            set { bankContactId = value; }
        }

        /// <summary>
        /// Gets or sets the topic identifier.
        /// </summary>
        /// <value>The topic identifier.</value>
        [EncryptedField]
        public string TopicId {
            get { return topicId; }
            set { topicId = value; }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [EncryptedField]
        public string Name {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Gets or sets the info.
        /// </summary>
        /// <value>The info.</value>
        [EncryptedField]
        public string Info {
            get { return info; }
            set { info = value; }
        }

        /// <summary>
        /// Gets or sets the number.
        /// </summary>
        /// <value>The number.</value>
        [EncryptedField]
        public string Number {
            get { return number; }
            set { number = value; }
        }

        /// <summary>
        /// Gets or sets the service identifier.
        /// </summary>
        /// <value>The service identifier.</value>
        [EncryptedField]
        public string ServiceId {
            get { return serviceId; }
            set { serviceId = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether required call recording.
        /// </summary>
        /// <value><c>true</c> if required call recording; otherwise, <c>false</c>.</value>
        [EncryptedField]
        public bool RequiredCallRecording {
            get { return requiredCallRecording; }
            set { requiredCallRecording = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether required Schufa consent.
        /// </summary>
        /// <value><c>true</c> if required Schufa consent; otherwise, <c>false</c>.</value>
        [EncryptedField]
        public bool RequiredSchufaConsent {
            get { return requiredSchufaConsent; }
            set { requiredSchufaConsent = value; }
        }
    }
}
