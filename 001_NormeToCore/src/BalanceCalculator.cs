/*
 * Totals balances of accounts, of bank contacts' accounts or of depot holdings per currency, and
 * turns each total into a display string. The Calculate methods create a fresh dictionary keyed by
 * Currency. The SumUp methods add each item's value into it through SumUpOrAdd and note whether
 * every currency they meet has a symbol. That flag then tells the formatting overload whether to
 * show symbols or abbreviations.
 */
using System.Collections.Generic;

namespace NormeTo.Core
{
	public static class BalanceCalculator
	{
		public static IList<string> ListOfBalanceStringsGroupedByCurrency(IList<AccountItem> accountItems)
		{
			bool allCurrenciesHaveSymbols;
			var balancesByCurrencies = CalculateTotalSumsGroupedByCurrency(accountItems, out allCurrenciesHaveSymbols);

			return ListOfBalanceStringsGroupedByCurrency(balancesByCurrencies, allCurrenciesHaveSymbols);
		}

		public static IList<string> ListOfBalanceStringsGroupedByCurrency(IList<BankContactItem> bankContactItems)
		{
			bool allCurrenciesHaveSymbols;
			var balancesByCurrencies = CalculateTotalSumsGroupedByCurrency(bankContactItems, out allCurrenciesHaveSymbols);

			return ListOfBalanceStringsGroupedByCurrency(balancesByCurrencies, allCurrenciesHaveSymbols);
		}

        public static IList<string> ListOfDepotBalanceStringsGroupedByCurrency(IList<DepotViewItem> depotItems)
        {
            bool allCurrenciesHaveSymbols;
            var balancesByCurrencies = CalculateTotalDepotSumsGroupedByCurrency(depotItems, out allCurrenciesHaveSymbols);

            return ListOfBalanceStringsGroupedByCurrency(balancesByCurrencies, allCurrenciesHaveSymbols);
        }

		/// <summary>
		/// Example: one currency with a symbol and one without arrive with useCurrencySymbols
		/// false, so both lines use abbreviations and the list stays uniform; with true, each
		/// currency that has a symbol shows it. Output order follows the dictionary's key
		/// enumeration, and an empty dictionary gives an empty list.
		/// </summary>
		public static IList<string> ListOfBalanceStringsGroupedByCurrency(
			IDictionary<Currency, decimal> balancesByCurrencies,
			bool useCurrencySymbols)
		{
			var result = new List<string>();

			foreach (var currency in balancesByCurrencies.Keys)
			{
				var sum = balancesByCurrencies[currency];
				
                var currencyIdentifier = (useCurrencySymbols && currency.HasSymbol) ? currency.Symbol : currency.Abbreviation;

			    var resultString = sum.ToAmountStringWithCurrencySymbol(currencyIdentifier);
			

				result.Add(resultString);
			}

			return result;
		}

		public static IDictionary<Currency, decimal> CalculateTotalSumsGroupedByCurrency(
			IList<AccountItem> accountItems,
			out bool allCurrenciesHaveSymbols)
		{
			var result = new Dictionary<Currency, decimal>();
			allCurrenciesHaveSymbols = true;

			SumUpAccountBalancesGroupedByCurrency(
				accountItems, 
				result,
				out allCurrenciesHaveSymbols);

			return result;
		}

        public static IDictionary<Currency, decimal> CalculateTotalSumsGroupedByCurrency(
            IList<BankContactItem> bankContactItems,
            out bool allCurrenciesHaveSymbols)
        {
            var result = new Dictionary<Currency, decimal>();
            allCurrenciesHaveSymbols = true;

            // Every contact's accounts are summed into the same dictionary, so the same currency
            // across contacts ends up in one total.
            foreach (BankContactItem item in bankContactItems)
            {
                bool contactCurrenciesHaveSymbols;
                SumUpAccountBalancesGroupedByCurrency(
                    item.AccountItems,
                    result,
                    out contactCurrenciesHaveSymbols);
                // Turns false once any contact has a currency without a symbol, and stays false
                // after that.
                allCurrenciesHaveSymbols &= contactCurrenciesHaveSymbols;
            }

		    return result;
		}

        public static IDictionary<Currency, decimal> CalculateTotalDepotSumsGroupedByCurrency(
            IList<DepotViewItem> depotItems,
            out bool allCurrenciesHaveSymbols)
        {
            var result = new Dictionary<Currency, decimal>();
            allCurrenciesHaveSymbols = true;

            SumUpDepotBalancesGroupedByCurrency(
                depotItems,
                result,
                out allCurrenciesHaveSymbols);

            return result;
        }

	    /// <summary>
	    /// Adds into a dictionary the caller supplies rather than creating one, so several lists
	    /// can build up one set of totals; the flag reflects only this call's items, and an empty
	    /// list leaves it true.
	    /// </summary>
	    public static void SumUpAccountBalancesGroupedByCurrency(
	        IList<AccountItem> accountItems,
	        IDictionary<Currency, decimal> sums,
	        out bool allCurrenciesHaveSymbols)
	    {
	        allCurrenciesHaveSymbols = true;

	        foreach (AccountItem accountItem in accountItems)
	        {
	            if (!accountItem.Account.Currency.HasSymbol)
	            {
	                allCurrenciesHaveSymbols = false;
	            }

	            SumUpOrAdd(
	                accountItem.Account.Saldo,
	                accountItem.Account.Currency,
	                sums);
	        }
	    }

        public static void SumUpDepotBalancesGroupedByCurrency(
            IList<DepotViewItem> depotItems,
            IDictionary<Currency, decimal> sums,
            out bool allCurrenciesHaveSymbols)
        {
            allCurrenciesHaveSymbols = true;

            foreach (DepotViewItem depotItem in depotItems)
            {
                // Depot values are grouped by the holdings entry's currency, and StockTotalValue
                // is the amount that is summed.
                if (!depotItem.HoldingsEntry.Currency.HasSymbol)
                {
                    allCurrenciesHaveSymbols = false;
                }

                SumUpOrAdd(
                    depotItem.StockTotalValue,
                    depotItem.HoldingsEntry.Currency, 
                    sums);
            }
        }

		/// <summary>
		/// The default dictionary comparer uses Currency's IEquatable implementation, so two
		/// instances with the same abbreviation share one total.
		/// </summary>
		public static void SumUpOrAdd(decimal value, Currency currency, IDictionary<Currency, decimal> sums)
		{
			decimal oldValue;
			if (sums.TryGetValue(currency, out oldValue))
			{
				sums[currency] = oldValue + value;
			}
			else
			{
				// On a miss TryGetValue sets oldValue to zero, so only value is stored.
				sums.Add(currency, oldValue + value);
			}
		}
	}
}
