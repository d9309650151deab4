/*
 * Plain data holder for one cash payment slip: its identifiers, state and type, the IBAN, the
 * amount and currency, and the optional creation, expiration and payment dates. It has no
 * behavior, so callers set and check every value.
 */
using System;

namespace NormeTo.Core
{
    public class CashSlip
	{
        public int BankContactId
        {
            get;
            set;
        }

        public string SlipId
        {
            get;
            set;
        }

        public CashSlipState State
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable, so a slip can lack this date; nothing here orders these three dates.
        /// </summary>
        public DateTime? CreationDate
        {
            get;
            set;
        }

        public DateTime? ExpirationDate
        {
            get;
            set;
        }

        public CashSlipType Type
        {
            get;
            set;
        }

        public string Iban
        {
            get;
            set;
        }

        /// <summary>
        /// Read together with Currency.
        /// </summary>
        public decimal Amount
        {
            get;
            set;
        }

        public Currency Currency
        {
            get;
            set;
        }

        public DateTime? PaymentDate
        {
            get;
            set;
        }

        public string TransactionId
        {
            get;
            set;
        }

        /// <summary>
        /// Plain string, not checked here for the 13-digit EAN-13 form.
        /// </summary>
        public string BarcodeEAN13
        {
            get;
            set;
        }

        public string CheckoutToken
        {
            get;
            set;
        }

        public string CountryCode
        {
            get;
            set;
        }
	}
}
