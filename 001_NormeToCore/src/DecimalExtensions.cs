using System;
using System.Globalization;

namespace NormeTo.Core
{
    public static class DecimalExtensionMethods
    {
        /// <summary>
        /// Gets the number of decimal places as integer.
        /// </summary>
        public static Int32 GetNumberOfDecimalPlaces(this decimal value)
        {
            // The scale lives in bits 16-23 of the flags element (index 3), which is byte 2 on a
            // little-endian machine. Trailing zeros count, so 1.50m gives 2.
            return BitConverter.GetBytes(Decimal.GetBits(value)[3])[2];
        }

        /// <summary>
        /// Converts the specified decimal value to string and truncates the decimal places after two decimal places.
        /// </summary>
        public static string ToStringTruncatedToTwoDecimalPlaces(this decimal value, CultureInfo cultureInfo)
        {
            // truncate the decimal places after two decimal places
            value = Math.Truncate(value * 100) / 100;

            // convert the value to string
            return value.ToString("#,##0.00", cultureInfo);
        }

        /// <summary>
        /// Converts an amount decimal value to its amount-string value followed by a space and the specified currency symbol appended.
        /// </summary>
        public static string ToAmountStringWithCurrencySymbol(this decimal value, string currencySymbol)
        {
            // This truncates toward zero rather than rounding and uses the current culture, so
            // 1234.567 with "EUR" gives "1,234.56 EUR" under en-US.
            return string.Format("{0} {1}", value.ToStringTruncatedToTwoDecimalPlaces(CultureInfo.CurrentCulture), currencySymbol);
        }
    }
}
