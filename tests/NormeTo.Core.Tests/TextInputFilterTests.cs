/*
 * Checks text input filters. Chained filters run in sequence. An amount filter, under a
 * comma-decimal culture, limits digits, decimals and the maximum value. A SEPA-only filter
 * replaces characters outside the set and raises a toast. The tests expect null where the input
 * passes unchanged.
 */
using System.Collections.Generic;
using System.Globalization;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using Xunit;

namespace NormeTo.Core.Tests
{
    public class TextInputFilterTests
    {
        [Fact]
        public void MultiFilterChainsCapitalizingAndMaxLength()
        {
            // CapitalizeIban runs first and MaxLength(4) second.
            var filters = new List<ITextInputFilter> { new CapitalizeIbanTextInputFilter(), new MaxLengthTextInputFilter(4) };
            // "ab" is made "AB", and "DE" + "AB" is 4 characters, which fits.
            Assert.Equal("AB", new MultiTextInputFilter(filters).FilterInput("DE", "ab", "", ""));
            // "DE" + "abc" would be 5 characters, over the limit of 4, so nothing is let through.
            Assert.Equal("", new MultiTextInputFilter(filters).FilterInput("DE", "abc", "", ""));
        }

        [Fact]
        public void RemittanceAmountAcceptsElevenDigitsTwoDecimalsAndTheMaximum()
        {
            // The current culture is replaced by one with a decimal comma and a dot group
            // separator, and it is restored in finally so that later tests see the original.
            var culture = CultureInfo.CurrentCulture;
            var german = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            german.NumberFormat.NumberDecimalSeparator = ",";
            german.NumberFormat.NumberGroupSeparator = german.NumberFormat.CurrencyGroupSeparator = ".";
            CultureInfo.CurrentCulture = german;
            try
            {
                // The maximum amount is 100.
                var filter = new RemittanceAmountTextInputFilter(100m);

                // One decimal after "12," is accepted.
                Assert.Equal("5", filter.FilterInput("12,", "5", "", "x"));
                // A typed dot is turned into the culture's decimal comma.
                Assert.Equal(",", filter.FilterInput("12", ".", "", "x"));
                // A third decimal is refused, and the last argument comes back.
                Assert.Equal("x", filter.FilterInput("12,34", "5", "", "x"));
                // "101" is over the maximum of 100.
                Assert.Equal("x", filter.FilterInput("10", "1", "", "x"));
                // With no maximum given, a twelfth integer digit is refused.
                Assert.Equal("x", new RemittanceAmountTextInputFilter().FilterInput("12345678901", "2", "", "x"));
                Assert.Equal("", filter.FilterInput("1", "a", "", "x"));
                // pasted text: grouped amounts stay, anything else is dropped
                Assert.Null(filter.FilterInput("", "1.234,56", "", "x"));
                Assert.Equal("", filter.FilterInput("", "12a", "", "x"));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void SepaOnlyFilterReplacesOtherCharactersAndShowsItsToast()
        {
            // The registrations go into the static Mvx container, which is reset here. That shared
            // state is the reason the assembly turns off parallel runs.
            MvxSimpleIoCContainer.Initialize();
            var toasts = new Toasts();
            Mvx.RegisterType<ISepaCharacterCheckService, SepaCharacterCheckService>();
            Mvx.RegisterSingleton<IToastService>(toasts);
            var filter = new SepaCharactersOnlyTextInputFilter("Nur SEPA-Zeichen");

            Assert.Null(filter.FilterInput("", "Miete", "", ""));
            Assert.Empty(toasts.Shown);
            // "ü" becomes "ue" and "_" becomes a space, and exactly one toast with the given text
            // is shown.
            Assert.Equal("Muell ", filter.FilterInput("", "Müll_", "", ""));
            Assert.Equal(new[] { "Nur SEPA-Zeichen" }, toasts.Shown);
        }
    }
}
