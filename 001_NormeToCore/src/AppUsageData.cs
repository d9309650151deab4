using System;
using SQLite;

namespace NormeTo.Core
{
    /// <summary>
    ///     Database object holding app usage data whose important fields are marked as encrypted.
    /// </summary>
    public class AppUsageData : BaseDatabaseObject
    {
        #region Private variables

        /// <summary>
        /// Only Id is mapped to a column by SQLite. Every other property carries EncryptedField,
        /// which derives from SQLite's IgnoreAttribute, so SQLite skips it.
        /// </summary>
        private int? id;
        /// <summary>
        /// This field is not nullable, so an unset value reads as default(DateTime), which is
        /// DateTime.MinValue, the "never updated" marker.
        /// </summary>
        private DateTime lastPostUpdateDate;
        /// <summary>
        /// Null in a version or date field means nothing has been recorded. Version and date are
        /// separate fields, and nothing here keeps one set when the other is.
        /// </summary>
        private int? acceptedCashToSVersion;
        private DateTime? acceptedCashToSDate;
        private int? acceptedEldarelToSVersion;
        private DateTime? acceptedEldarelToSDate;

        #endregion

        #region Public properties

        /// <summary>
        ///     The internal database id of this object.
        /// </summary>
        [PrimaryKey]
        public int? Id
        {
            // Null until assigned.
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        /// <summary>
        ///     Set to DateTime.MinValue if never updated.
        /// </summary>
        [EncryptedField]
        public DateTime LastPostUpdateDate
        {
            get
            {
                return lastPostUpdateDate;
            }
            set
            {
                lastPostUpdateDate = value;
            }
        }

        /// <summary>
        ///     The version number of the version of the terms and conditions of the cash service the user accepted.
        /// </summary>
        [EncryptedField]
        public int? AcceptedCashToSVersion
        {
            get
            {
                return acceptedCashToSVersion;
            }
            set
            {
                acceptedCashToSVersion = value;
            }
        }

        /// <summary>
        ///     The date at which the user accepted the current version of the terms and conditions of the cash service.
        /// </summary>
        [EncryptedField]
        public DateTime? AcceptedCashToSDate
        {
            get
            {
                return acceptedCashToSDate;
            }
            set
            {
                acceptedCashToSDate = value;
            }
        }

        /// <summary>
        ///     The version number of the version of the terms and conditions of the Eldarel service the user accepted.
        /// </summary>
        [EncryptedField]
        public int? AcceptedEldarelToSVersion
        {
            get
            {
                return acceptedEldarelToSVersion;
            }
            set
            {
                acceptedEldarelToSVersion = value;
            }
        }

        /// <summary>
        ///     The date at which the user accepted the current version of the terms and conditions of the Eldarel service.
        /// </summary>
        [EncryptedField]
        public DateTime? AcceptedEldarelToSDate
        {
            get
            {
                return acceptedEldarelToSDate;
            }
            set
            {
                acceptedEldarelToSDate = value;
            }
        }
        #endregion
    }
}
