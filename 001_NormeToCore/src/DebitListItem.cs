/*
 * Wraps a DebitData as a read-only list row. Each property reads through to the wrapped data on
 * access, formatting the amount with its currency symbol and the booking date as a date-only
 * string.
 */
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
    public class DebitListItem
    {
        private readonly DebitData _debitData;

        public DebitListItem(DebitData debitData)
        {
            _debitData = debitData;
        }

        public DebitData DebitData => _debitData;

        public string AmountDisplayString => DebitData.Amount.ToAmountStringWithCurrencySymbol(DebitData.Currency.DisplayString);

        /// <summary>
        /// Zero counts as not positive.
        /// </summary>
        public bool IsAmountPositive => DebitData.Amount > 0;

        public string CreditorName => DebitData.CreditorName;

        public string Purpose => DebitData.Purpose;

        public bool IsRevoked => DebitData.IsRevoked;

        public string DateDisplayString => DebitData.BookingDate.ToGermanDateOnlyStringWithLeadingZerosInLocalTime();
    }
}
