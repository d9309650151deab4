namespace NormeTo.Core
{
    #region Using Directives


    #endregion

    /// <summary>
    ///     Info wrapper object that holds information about the instant payment charges "Sofortgebühren" for transfers based
    ///     on an SEPA-Transfer
    /// </summary>
    public class InstantPaymentCostInfo : IBatchJobResultItem
    {
        #region Public properties

        /// <summary>
        /// All setters are private, so the constructor fixes every value and nothing can change it
        /// afterwards.
        /// </summary>
        public int BankContactId
        {
            get;
            private set;
        }

        public string AccountNumber
        {
            get;
            private set;
        }

        /// <summary>
        /// Decimal keeps the amount exact, unlike float or double. Currency is a free string, and
        /// nothing checks that it fits Cost.
        /// </summary>
        public decimal Cost
        {
            get;
            private set;
        }

        public string Currency
        {
            get;
            private set;
        }

        #endregion

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="NormeTo.Core.InstantPaymentCostInfo" /> class.
        /// </summary>
        /// <param name="bankContactId">Bank contact identifier.</param>
        /// <param name="accountNumber">Account number.</param>
        /// <param name="cost">Cost.</param>
        /// <param name="currency">Currency.</param>
        public InstantPaymentCostInfo(int bankContactId, string accountNumber, decimal cost, string currency)
        {
            BankContactId = bankContactId;
            AccountNumber = accountNumber;
            Cost = cost;
            Currency = currency;
        }

        #endregion
    }
}
