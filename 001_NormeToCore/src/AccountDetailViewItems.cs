namespace NormeTo.Core
{
    /// <summary>
    /// Represents accounts movement detail item to be used in Ios and Droid
    /// </summary>
    public class AccountMovementDetailViewItem
    {
        /// <summary>
        /// Gets the value of this account movement detail item
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Gets the info of this account movement detail item
        /// </summary>
        public string Info { get; set; }

        /// <summary>
        /// Gets if the numeric value is negative
        /// </summary>
        public bool IsNegativeNumericValue { get; set; }
    }
}
