namespace NormeTo.Core
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    ///     Helper object that wraps various "Data" types.
    /// </summary>
    public class TanChallenge
    {
        #region Private Member Variables

        /// <summary>
        /// With the parameterless constructor, type starts at 0, which is DescriptionOnly, and
        /// every reference field is null.
        /// </summary>
        private TanChallenge.ChallengeType type;
        private string description;
        /// <summary>
        /// Data and Response are untyped and their content depends on Type, so readers must cast
        /// them and expect null.
        /// </summary>
        private object data;
        private object response;
        private int requiredResponseLength;
        private string token;

        #endregion

        #region Enums

        /// <summary>
        /// Only DescriptionOnly has an explicit value, so PhotoTAN is 1 and SmartTANOptic is 2.
        /// Inserting or reordering members changes these numbers for anything that stored or
        /// compared them.
        /// </summary>
        public enum ChallengeType
        {
            /// <summary>
            ///     The challange doesn't have a specific type and only data in .Data to be displayed.
            /// </summary>
            DescriptionOnly = 0,

            /// <summary>
            ///     The challenge is for a photo tan.
            /// </summary>
            PhotoTAN,

            /// <summary>
            ///     The challenge is for a smarttan OPTIC.
            /// </summary>
            SmartTANOptic,
        }

        #endregion

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="NormeTo.Core.TanChallenge" /> class.
        /// </summary>
        public TanChallenge()
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="NormeTo.Core.TanChallenge" /> class.
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="description">Description.</param>
        /// <param name="data">Data.</param>
        /// <param name="token">Token.</param>
        /// <param name="requiredResponseLength">Required response length.</param>
        public TanChallenge(TanChallenge.ChallengeType type, string description, object data, string token, int requiredResponseLength = 0) :
            this()
        {
            // Response is not set here and stays null until an answer is assigned.
            Type = type;
            Description = description;
            Data = data;
            Token = token;
            // The default of 0 means no specific response length is required.
            RequiredResponseLength = requiredResponseLength;
        }
        #endregion

        #region Public properties

        /// <summary>
        ///     The type of this challenge
        /// </summary>
        public ChallengeType Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        /// <summary>
        ///     The text that should be displayed with this challenge.
        /// </summary>
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        /// <summary>
        ///     The data specific for this challenge.
        /// </summary>
        public object Data
        {
            get
            {
                return data;
            }
            set
            {
                data = value;
            }
        }

        /// <summary>
        ///     The response for this challenge.
        /// </summary>
        public object Response
        {
            get
            {
                return response;
            }
            set
            {
                response = value;
            }
        }

        /// <summary>
        ///     The required response length, if a specific input is required from the user. (e.g. photo TAN, QR-Code OCR TAN)
        /// </summary>
        public int RequiredResponseLength
        {
            get
            {
                return requiredResponseLength;
            }
            set
            {
                requiredResponseLength = value;
            }
        }

        /// <summary>
        ///     Token internally used by the phone/tablet. Must not be shared with any server.
        /// </summary>
        public string Token
        {
            get
            {
                return token;
            }
            set
            {
                token = value;
            }
        }

        #endregion
    }
}
