namespace NormeTo.Core
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    ///     Database object providing all needed app settings.
    /// </summary>
    public class Settings : BaseDatabaseObject
    {
        #region Private variables

        private int? id;

        /// <summary>
        /// Unlike AppUsageData, no property here carries EncryptedField, so SQLite maps them to
        /// plain columns.
        /// </summary>
        private string ddbacServiceUrl;

        /// <summary>
        /// Null means the pins have never been updated, so code comparing dates must handle null
        /// before reading a value.
        /// </summary>
        private DateTime? lastCertificatePinsUpdateDate;
        #endregion

        #region Public properties

        /// <summary>
        ///     The internal database id of this object.
        /// </summary>
        [SQLite.PrimaryKey]
        public int? Id
        {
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
        ///     The service URL to use when wanting to use the DDBAC service.
        /// </summary>
        public string DDBACServiceUrl
        {
            get
            {
                return ddbacServiceUrl;
            }
            set
            {
                ddbacServiceUrl = value;
            }
        }

        /// <summary>
        ///     The date when the certificate pins have been updated last. May be null if never.
        /// </summary>
        public DateTime? LastCertificatePinsUpdateDate
        {
            get
            {
                return lastCertificatePinsUpdateDate;
            }
            set
            {
                lastCertificatePinsUpdateDate = value;
            }
        }
        #endregion
    }
}
