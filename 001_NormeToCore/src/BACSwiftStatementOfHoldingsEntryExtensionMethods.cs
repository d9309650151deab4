/*
 * Tells whether a holdings entry's unit price is quoted in percent, which is marked by the
 * currency code PCT.
 */
using System;
using DDBAC.Net.Swift;

namespace NormeTo.Core
{
    public static class BACSwiftStatementOfHoldingsEntryExtensionMethods
    {
        public const string PercentQuotedCurrencyCode = "PCT";

        public static bool IsQuotedInPercent(this BACSwiftStatementOfHoldingsEntry bacHoldingsEntry)
        {
            if (bacHoldingsEntry != null)
            {
                // Equals is called on the constant, so a null currency code gives false instead of
                // throwing.
                return BACSwiftStatementOfHoldingsEntryExtensionMethods.PercentQuotedCurrencyCode.Equals(bacHoldingsEntry.PricePerUnitCurrencyCode);
            }

            return false;
        }
    }
}
