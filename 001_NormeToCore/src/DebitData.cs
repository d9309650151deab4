/*
 * Holds one debit booking as a mutable record: the debited account, booking and optional value
 * dates, amount and currency, creditor details, reference identifiers and a revocation flag with
 * its date. Each property reads and writes its own private backing field with no checks,
 * conversion or cross-field rules. Any value, including null strings, is stored exactly as given,
 * so callers must validate before relying on it.
 */
using System;

namespace NormeTo.Core
{
    /// <summary>
    /// Unset members keep their defaults: strings stay null, AccountId and Amount stay 0, and
    /// BookingDate stays DateTime.MinValue. An unfilled instance therefore cannot be told apart
    /// from one explicitly set to those values.
    /// </summary>
    public class DebitData
    {
        private int _accountId;
        private String _accountIban;
        private String _accountName;
        private DateTime _bookingDate;
        private Decimal _amount;
        private Currency _currency;
        /// <summary>
        /// None of the creditor fields is required or checked against the others, so any
        /// combination, including all null, is kept as set.
        /// </summary>
        private String _creditorIban;
        private String _creditorBic;
        private String _creditorAccountNumber;
        private String _creditorSubAccountId;
        private String _creditorCountryCode;
        private String _creditorBankCode;
        private String _creditorName;
        private String _identificationCode;
        private String _endToEndId;
        private String _mandateId;
        private String _creditorId;
        private String _purpose;
        private String _orderId;
        /// <summary>
        /// Nullable, unlike _bookingDate, so a missing value date reads as null rather than as
        /// DateTime.MinValue.
        /// </summary>
        private DateTime? _valueDate;
        /// <summary>
        /// _isRevoked and _revocationDate are stored independently: setting one never changes the
        /// other, so a record can be flagged revoked with a null date, or carry a date while the
        /// flag is false.
        /// </summary>
        private Boolean _isRevoked;
        private DateTime? _revocationDate;

        public int AccountId
        {
            get { return _accountId; }
            set { _accountId = value; }
        }

        public String AccountIban
        {
            get { return _accountIban; }
            set { _accountIban = value; }
        }

        public String AccountName
        {
            get { return _accountName; }
            set { _accountName = value; }
        }

        public DateTime BookingDate
        {
            get { return _bookingDate; }
            set { _bookingDate = value; }
        }

        /// <summary>
        /// Kept as a decimal exactly as assigned; nothing here links its sign, scale or rounding to
        /// Currency.
        /// </summary>
        public Decimal Amount
        {
            get { return _amount; }
            set { _amount = value; }
        }

        public Currency Currency
        {
            get { return _currency; }
            set { _currency = value; }
        }

        public String CreditorIban
        {
            get { return _creditorIban; }
            set { _creditorIban = value; }
        }

        public String CreditorBic
        {
            get { return _creditorBic; }
            set { _creditorBic = value; }
        }

        public String CreditorAccountNumber
        {
            get { return _creditorAccountNumber; }
            set { _creditorAccountNumber = value; }
        }

        public String CreditorSubAccountId
        {
            get { return _creditorSubAccountId; }
            set { _creditorSubAccountId = value; }
        }

        public String CreditorCountryCode
        {
            get { return _creditorCountryCode; }
            set { _creditorCountryCode = value; }
        }

        public String CreditorBankCode
        {
            get { return _creditorBankCode; }
            set { _creditorBankCode = value; }
        }

        public String CreditorName
        {
            get { return _creditorName; }
            set { _creditorName = value; }
        }

        public String IdentificationCode
        {
            get { return _identificationCode; }
            set { _identificationCode = value; }
        }

        public String EndToEndId
        {
            get { return _endToEndId; }
            set { _endToEndId = value; }
        }

        public String MandateId
        {
            get { return _mandateId; }
            set { _mandateId = value; }
        }

        public String CreditorId
        {
            get { return _creditorId; }
            set { _creditorId = value; }
        }

        public String Purpose
        {
            get { return _purpose; }
            set { _purpose = value; }
        }

        public String OrderId
        {
            get { return _orderId; }
            set { _orderId = value; }
        }

        public DateTime? ValueDate
        {
            get { return _valueDate; }
            set { _valueDate = value; }
        }

        public Boolean IsRevoked
        {
            get { return _isRevoked; }
            set { _isRevoked = value; }
        }

        public DateTime? RevocationDate
        {
            get { return _revocationDate; }
            set { _revocationDate = value; }
        }        
    }
}
