using System;

namespace NormeTo.Core
{
    /// <summary>
    /// Enables generation/parsing of a QR code needed during bank auto-setup process
    /// </summary>
    public class EasySetupQrCode
    {
        #region c'tors

        /// <summary>
        /// Default c'tor needed for serialization
        /// </summary>
        public EasySetupQrCode()
        {
        }

        #endregion

        #region public properties

        /// <summary>
        /// Gets or sets the code type
        /// </summary>
        public EasySetupQrCodeType CodeType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the version that was used to create this code
        /// </summary>
        public int Version
        {
            // The default c'tor assigns nothing, so a code built without setting this reports
            // version 0.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the bank code
        /// </summary>
        public string BankCode
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the user id
        /// </summary>
        public string UserId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the key data
        /// </summary>
        public string KeyData
        {
            get;
            set;
        }

        /// <summary>
        /// A plain auto-property with a public setter like the others, so a serializer can fill it
        /// after the parameterless c'tor.
        /// </summary>
        public string UserName
        {
            get;
            set;
        }

        #endregion
    }
}
