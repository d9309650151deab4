/*
 * Checks that balances are summed per currency, both over account items and over bank contacts
 * holding such lists, and how a total is formatted. allHaveSymbols turns false as soon as any
 * currency lacks a symbol, XTS here.
 */
using System.Collections.Generic;
using System.Globalization;
using Xunit;

namespace NormeTo.Core.Tests
{
    public class BalanceCalculatorTests
    {
        /// <summary>
        /// An item around a bare account with only balance and currency set; the other constructor
        /// arguments are null.
        /// </summary>
        static AccountItem Item(decimal saldo, string currency) =>
            new AccountItem(null, new Account { Saldo = saldo, Currency = new Currency(currency) }, null);

        [Fact]
        public void TotalsAreSummedPerCurrency()
        {
            var first = new List<AccountItem> { Item(10.5m, "EUR"), Item(7m, "XTS") };
            var second = new List<AccountItem> { Item(-3m, "EUR") };

            // EUR gives 10.5 plus -3, which is 7.5; XTS stays at 7.
            var totals = BalanceCalculator.CalculateTotalSumsGroupedByCurrency(new List<AccountItem>(first) { second[0] }, out var allHaveSymbols);
            Assert.Equal(2, totals.Count);
            Assert.Equal(7.5m, totals[new Currency("EUR")]);
            Assert.Equal(7m, totals[new Currency("XTS")]);
            Assert.False(allHaveSymbols);

            var contacts = new List<BankContactItem> { new BankContactItem(null, null, first, true), new BankContactItem(null, null, second, true) };
            // Summing over the contacts gives the same EUR total as the flat list.
            Assert.Equal(7.5m, BalanceCalculator.CalculateTotalSumsGroupedByCurrency(contacts, out var contactsHaveSymbols)[new Currency("EUR")]);
            Assert.False(contactsHaveSymbols); // the first contact's XTS has no symbol, though the last contact's EUR has

            var culture = CultureInfo.CurrentCulture;
            // Invariant culture fixes the comma as thousands separator and the dot as decimal
            // point. The culture is restored in finally so other tests keep theirs.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                // amounts are cut (not rounded) to cents and shown with the abbreviation when symbols are not used
                Assert.Equal(new[] { "1,234.56 XTS" }, BalanceCalculator.ListOfBalanceStringsGroupedByCurrency(
                    new Dictionary<Currency, decimal> { { new Currency("XTS"), 1234.569m } }, false));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
