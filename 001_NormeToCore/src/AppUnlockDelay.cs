using QuasaDex.Misc.Core;
using SQLite;
using System;

namespace NormeTo.Core
{
    /// <summary>
    /// Model class for app unlock delay
    /// </summary>
    [StaticallyEncrypted]
    public class AppUnlockDelay : BaseDatabaseObject
    {
        /// <summary>
        /// ID set as 1 as there will always be only one entry for this in database
        /// </summary>  
        private int? _id;

        /// <summary>
        /// Date and time when next unlock can be attempted
        /// </summary>        
        private DateTime _nextPossibleUnlockTime;

        /// <summary>
        /// Number of failed attempts to unlock app
        /// </summary>        
        private int _numberOfFailedUnlockAttempts;

        /// <summary>
        /// Parameterless constructor
        /// </summary>
        public AppUnlockDelay()
        {

        }

        /// <summary>
        /// ID set as 1 as there will always be only one entry for this in database
        /// </summary>
        [PrimaryKey]
        public int? Id
        {
            get
            {
                // Null until the data service saves the object, which always sets it to 1. Reads
                // and deletes address only key 1.
                return _id;
            }

            set
            {
                _id = value;
            }
        }

        /// <summary>
        /// Date and time when user can retry adding password if incorrect password has been entered [ENCRYPTED]
        /// </summary>
        [EncryptedField]
        public DateTime NextPossibleUnlockTime
        {
            get
            {
                return _nextPossibleUnlockTime;
            }

            set
            {
                // Each assignment passes through ToDateTimeInUtc with DateTimeKind.Utc, so the
                // stored value is the converted one rather than what the caller assigned.
                // Comparisons against the current time should use the same kind.
                _nextPossibleUnlockTime = value.ToDateTimeInUtc(DateTimeKind.Utc);
            }
        }

        /// <summary>
        /// Number of failed attempts to unlock app reuired for calculating time delay and blocking fingerprint reader on multiple failed attempts [ENCRYPTED]
        /// </summary>
        [EncryptedField]
        public int NumberOfFailedUnlockAttempts
        {
            get
            {
                return _numberOfFailedUnlockAttempts;
            }

            set
            {
                // No range check, so any int, including negative, is stored as given.
                _numberOfFailedUnlockAttempts = value;
            }
        }
    }
}
