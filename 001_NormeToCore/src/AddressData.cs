namespace NormeTo.Core
{
    /// <summary>
    ///     Wrapper for a collection of address data that is required e.g. for e-bankslip uploads.
    /// </summary>
    public class AddressData
    {
        #region Private member variables

        /// <summary>
        /// No constructor sets these fields, so BankContactId is 0 and every string is null until
        /// assigned.
        /// </summary>
        private int bankContactId;
        private string bankContactName;
        private string customerId;
        private string street;
        /// <summary>
        /// The street number is a string separate from the street and is stored exactly as given,
        /// without parsing.
        /// </summary>
        private string streetNr;
        private string postalCode;
        private string city;
        private string phoneNumber;
        private string emailAddress;

        #endregion

        #region Public properties

        /// <summary>
        ///     The DDBAC bank contact id of the customer.
        /// </summary>
        public int BankContactId
        {
            get
            {
                return bankContactId;
            }
            // No setter here validates or trims its input, so null, empty or malformed values pass
            // through unchanged. Callers building uploads must check completeness themselves.
            set
            {
                bankContactId = value;
            }
        }

        /// <summary>
        ///     The DDBAC banking contact name of the customer.
        /// </summary>
        public string BankContactName
        {
            get
            {
                return bankContactName;
            }
            // This is kept alongside BankContactId, but nothing here checks that the name and the
            // id refer to the same contact.
            set
            {
                bankContactName = value;
            }
        }

        /// <summary>
        ///     The customer id.
        /// </summary>
        public string CustomerId
        {
            get
            {
                return customerId;
            }
            set
            {
                customerId = value;
            }
        }

        /// <summary>
        ///     The street of the billing address.
        /// </summary>
        public string Street
        {
            get
            {
                return street;
            }
            set
            {
                street = value;
            }
        }

        /// <summary>
        ///     The street number of the billing address.
        /// </summary>
        public string StreetNr
        {
            get
            {
                return streetNr;
            }
            set
            {
                streetNr = value;
            }
        }

        /// <summary>
        ///     The postal code of the billing address.
        /// </summary>
        public string PostalCode
        {
            get
            {
                return postalCode;
            }
            set
            {
                postalCode = value;
            }
        }

        /// <summary>
        ///     The city of the billing address.
        /// </summary>
        public string City
        {
            get
            {
                return city;
            }
            set
            {
                city = value;
            }
        }

        /// <summary>
        ///     The phone number.
        /// </summary>
        public string PhoneNumber
        {
            get
            {
                return phoneNumber;
            }
            set
            {
                phoneNumber = value;
            }
        }


        /// <summary>
        ///     The email address.
        /// </summary>
        public string EmailAddress
        {
            get
            {
                return emailAddress;
            }
            set
            {
                emailAddress = value;
            }
        }

        #endregion
    }
}
