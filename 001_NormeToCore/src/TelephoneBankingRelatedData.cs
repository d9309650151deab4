using SQLite;
using QuasaDex.Data.Core;

namespace NormeTo.Core
{
    /// <summary>
    /// Data object for storing Telephone banking related data.
    /// </summary>
    public class TelephoneBankingRelatedData : BaseDatabaseObject
	{		
        /// <summary>
        /// Database identifier.
        /// </summary>
		[PrimaryKey]
		public int? Id { get; set; }

        /// <summary>
        /// The bank contact identifier.
        /// </summary>
        public int BankContactId { get; set; }

        /// <summary>
        /// Backing field.
        /// </summary>
        string _telephoneBankingSetupStatus;
        /// <summary>
        /// The telephone banking setup status.
        /// </summary>
        [EncryptedField]
        public string TelephoneBankingSetupStatus
        {
            get => _telephoneBankingSetupStatus;
            set
            {
                // No validation on assignment: any value, null or empty included, is stored
                // exactly as given.
                _telephoneBankingSetupStatus = value;
            }
        }

        /// <summary>
        /// Backing field.
        /// </summary>
        bool _telephoneBankingEnabled;
		/// <summary>
		/// The telephone banking enabled value.
		/// </summary>
        [EncryptedField]
		public bool TelephoneBankingEnabled
		{
			get => _telephoneBankingEnabled;
			set
			{
				// Carries the same EncryptedField marking as the string fields even though it is a
				// bool; the setter only stores the value.
				_telephoneBankingEnabled = value;
			}
		}

        /// <summary>
        /// Backing field.
        /// </summary>
        bool _telephoneBankingHighlight;
		/// <summary>
		/// The telephone banking highlight value.
		/// </summary>
        [EncryptedField]
		public bool TelephoneBankingHighlight
		{
			get => _telephoneBankingHighlight;
			set
			{
				_telephoneBankingHighlight = value;
			}
		}

        /// <summary>
        /// Backing field.
        /// </summary>
        string _deviceId;
        /// <summary>
        /// The telephone banking DeviceId.
        /// </summary>
        [EncryptedField]
        public string DeviceId
        {
            get => _deviceId;
            set
            {
                // DeviceId is kept as given; null and empty strings pass through unchanged.
                _deviceId = value;
            }
        }
	}
}
