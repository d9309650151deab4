/*
 * Input filter for money amounts that checks the text as it would read after an edit: prefix plus
 * typed input plus postfix. It uses two patterns built from the current culture: a strict one
 * allowing up to eleven digits and two fraction digits, and a looser one that also allows group
 * separators. Input into an empty field is only tested, while typed input is normalised,
 * digit-counted and checked against an optional maximum. The method answers with null, an empty
 * string, the replaced text or the normalised input, depending on the case.
 */
using System;
using System.Text.RegularExpressions;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using MvvmCross.Platform;

namespace NormeTo.Core
{
    public class RemittanceAmountTextInputFilter : ITextInputFilter
    {
        private const int BeforeSeparatorSize = 11;
        private const int AfterSeparatorSize = 2;

        private readonly Regex _regex;
        private readonly Regex _splittingRegex;
        private readonly decimal? _maxAmount;
        private static string RegexFormat;
        private static string SplittingRegexFormat;

        /// <summary>
        /// The instance patterns use the culture that is current at construction, and the static
        /// constructor has already filled both format strings.
        /// </summary>
        public RemittanceAmountTextInputFilter(decimal? maxAmount = null)
        {
            var escapedGroupSeperator = Escape(CultureInfo.CurrentCulture.NumberFormat.CurrencyGroupSeparator);
            var escapedDecimalSeparator = Escape(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            var splittingRegex = string.Format(SplittingRegexFormat, escapedGroupSeperator, escapedDecimalSeparator);

            _regex = new Regex(RegexFormat);
            _splittingRegex = new Regex(splittingRegex);
            _maxAmount = maxAmount;
        }

        private string Escape(string separator)
        {
            // Only a dot is escaped, and the result is inserted into the character classes of the
            // splitting pattern.
            return separator.Replace(".", @"\.");
        }

        public string FilterInput(string prefix, string input, string postfix, string replacedText)
        {
            // Input of more than one character into an empty field is only checked, not rewritten:
            // the result is an empty string when neither pattern matches and null otherwise.
            if (string.IsNullOrEmpty(prefix) && string.IsNullOrEmpty(postfix) && input.Length > 1)
            {
                var containsNumberGroupSeparator = _splittingRegex.IsMatch(input);
                var containsNonGroupedDecimalSeparator = _regex.IsMatch(input);

                if (!(containsNumberGroupSeparator || containsNonGroupedDecimalSeparator))
                {
                    return string.Empty;
                }

                return null;
            }

            // A typed dot becomes the culture's decimal separator, so with a comma separator,
            // typing 12 and then . gives 12,.
            var newText = input.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            var text = prefix + newText + postfix;

            bool accepted = _regex.IsMatch(text);

            var matches = _splittingRegex.Matches(text);

            if (accepted)
            {
                return PrepareReturn(newText, text, replacedText);
            }

            if (matches.Count != 1)
            {
                return string.Empty;
            }

            // Group 1 is the integer part with any group separators, and group 3 is the separator
            // plus the fraction. Only their digits are counted, so 1.234,56 under a comma-decimal
            // culture gives 4 and 2 digits and passes, while twelve plain digits fail the
            // eleven-digit limit.
            var integerPart = matches[0].Groups[1].Value;
            var fractionPart = matches[0].Groups[3].Value;

            if (!ValidRemittanceAmount(integerPart, BeforeSeparatorSize) || !ValidRemittanceAmount(fractionPart, AfterSeparatorSize))
            {
                return replacedText;
            }

            return PrepareReturn(newText, text, replacedText);
        }

        private string PrepareReturn(string newText, string text, string replacedText)
        {
            decimal number;

            // Text that doesn't parse in the current culture skips the maximum check and is
            // accepted.
            if(_maxAmount != null && decimal.TryParse(text, out number) && number > _maxAmount)
            {
                return replacedText;
            }

            return newText;
        }

        private bool ValidRemittanceAmount(string value, int maxDigits)
        {
            var digits = new List<char> { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };

            var i = 0;
            var t = 0;

            while (t <= value.Length-1)
            {
                if (digits.Contains(value[t]))
                {
                    i++;
                }
                t++;
            }

            return i <= maxDigits;
        }

        private bool ContainsMultipleDecimalSeparators(string text)
        {
            var decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            return text.IndexOf(decimalSeparator, StringComparison.Ordinal) !=
                   text.LastIndexOf(decimalSeparator, StringComparison.Ordinal);
        }

        static RemittanceAmountTextInputFilter()
        {
            RegexFormat = @"^\d{0,"+ BeforeSeparatorSize +"}([\\.,](\\d{0,"+ AfterSeparatorSize +"})?)?$";
            SplittingRegexFormat = @"^(\d+([{0}]\d+)*)([{1}]\d*)?$";
        }
    }
}
