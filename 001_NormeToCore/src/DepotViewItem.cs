/*
 * Wraps a holdings entry for a depot list and derives display values from it: name, identifiers,
 * price date, quantity, unit price and total value. Every property tolerates a null entry and then
 * returns an empty string or zero. The total value multiplies quantity by price, first dividing
 * the price by 100 when the entry is quoted in percent. The display strings wrap these values in a
 * currency symbol, a percent sign or a resource format string. The entry cannot change after
 * construction, and the class raises no change notifications.
 */
using System;

using MvvmCross.Core.ViewModels;

namespace NormeTo.Core
{
    public class DepotViewItem: MvxNotifyPropertyChanged
    {
        #region Private members

        private readonly HoldingsEntry _holdingsEntry;

        #endregion

        #region Constructors

        public DepotViewItem(HoldingsEntry holdingsEntry)
        {
            _holdingsEntry = holdingsEntry;
        }

        #endregion

        #region Public properties

        public HoldingsEntry HoldingsEntry
        {
            get
            {
                return _holdingsEntry;
            }
        }

        public String StockName
        {
            get
            {
                if (HoldingsEntry != null)
                    return HoldingsEntry.Name;
                else
                    return String.Empty;
            }
        }

        public String StockWkn
        {
            get
            {
                if (HoldingsEntry != null)
                    return HoldingsEntry.Wkn;
                else
                    return String.Empty;
            }
        }

        public String StockIsin
        {
            get
            {
                if (HoldingsEntry != null)
                    return HoldingsEntry.Isin;
                else
                    return String.Empty;
            }
        }

        /// <summary>
        /// Combines the two identifiers, e.g. WKN "A1B2C3" and ISIN "DE000A1B2C30" give
        /// "A1B2C3/DE000A1B2C30"; a null entry yields just "/".
        /// </summary>
        public String StockIDDisplayString
        {
            get
            {
                return String.Format("{0}/{1}", StockWkn, StockIsin);
            }
        }

        public String LastUpdateDisplayString
        {
            get
            {
                if (HoldingsEntry == null)
                    return String.Empty;
                else
                    return HoldingsEntry.DateOfPrice.ToGermanDateOnlyStringWithLeadingZerosInLocalTime();
            }
        }

        /// <summary>
        /// Recomputed on every read from the entry's current quantity and price.
        /// </summary>
        public Decimal StockTotalValue
        {
            get
            {
                return StockTotalValueInternal();
            }
        }

        public String StockTotalValueDisplayString
        {
            get
            {
                if (HoldingsEntry != null)
                {
                    // Uses the computed total, so a percent-quoted entry is still shown in its
                    // currency rather than with "%".
                    return StockTotalValue.ToAmountStringWithCurrencySymbol(HoldingsEntry.Currency.DisplayString);
                }
                else
                {
                    return String.Empty;
                }
            }
        }

        public String NumberOfStocksDisplayString
        {
            get
            {
                if (HoldingsEntry != null)
                {
                    // Formats the quantity with the current culture's default number format,
                    // without rounding.
                    return String.Format("{0}", HoldingsEntry.Quantity);
                }
                else
                {
                    return String.Empty;
                }
            }
        }

        /// <summary>
        /// Percent-quoted entries show the raw price with "%" instead of the currency symbol, e.g.
        /// 98.5 %.
        /// </summary>
        public String PriceOfIndividualStocks
        {
            get
            {
                if (HoldingsEntry == null)
                    return String.Empty;
                else if (HoldingsEntry.IsQuotedInPercent)
                    return HoldingsEntry.PricePerUnit.ToAmountStringWithCurrencySymbol("%");
                else
                    return HoldingsEntry.PricePerUnit.ToAmountStringWithCurrencySymbol(HoldingsEntry.Currency.DisplayString);
            }
        }

        /// <summary>
        /// The percent format gets three arguments (quantity, currency, price), while the quantity
        /// format gets two (quantity, price). Each resource string's placeholders must match its
        /// argument count.
        /// </summary>
        public String NumberOfStocksWithPriceOfIndividualStocksDisplayString
        {
            get
            {
                if (HoldingsEntry == null)
                    return String.Empty;
                else if (HoldingsEntry.IsQuotedInPercent)
                    return String.Format(QuasaDex.Resources.Core.NMResources.GetString("depot_list_view_percent_price"), NumberOfStocksDisplayString, HoldingsEntry.Currency.DisplayString, PriceOfIndividualStocks);
                else
                    return String.Format(QuasaDex.Resources.Core.NMResources.GetString("depot_list_view_quantity_price"), NumberOfStocksDisplayString, PriceOfIndividualStocks);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Example: 2000 units quoted at 98.5 percent give 2000 * (98.5 / 100) = 1970; 10 units at
        /// 25.40 give 254.00.
        /// </summary>
        private Decimal StockTotalValueInternal()
        {
            if (HoldingsEntry == null)
                return decimal.Zero;
            else if (HoldingsEntry.IsQuotedInPercent)
                return HoldingsEntry.Quantity * (HoldingsEntry.PricePerUnit / 100);
            else
                return HoldingsEntry.Quantity * HoldingsEntry.PricePerUnit;
        }

        #endregion
    }
}
