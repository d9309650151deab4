using System;

namespace NormeTo.Core
{
    /// <summary>
    /// Pairs a TAN method id with the text shown for it; both stay null when built with the default
    /// c'tor.
    /// </summary>
    public class TANMethod
    {
        #region c'tors

        /// <summary>
        /// Default c'tor
        /// </summary>
        public TANMethod()
        {

        }

        /// <summary>
        /// Creates a TAN method with the given values
        /// </summary>
        /// <param name="typeId">Type id</param>
        /// <param name="displayString">Display string</param>
        public TANMethod(string typeId, string displayString) : this()
        {
            // Values are stored as given, without validation; null or empty strings are kept.
            TypeId = typeId;
            DisplayString = displayString;
        }

        #endregion

        #region public properties

        /// <summary>
        /// The type id (i.e. type of TAN method)
        /// </summary>
        public string TypeId
        {
            get;
            set;
        }

        /// <summary>
        /// The display string of the TAN method (is meant to be displayed)
        /// </summary>
        public string DisplayString
        {
            get;
            set;
        }

        #endregion
    }
}
