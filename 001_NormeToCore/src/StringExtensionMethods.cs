/*
 * Extension methods on string for checking character classes, parsing fixed-format date strings,
 * grouping IBAN-like text, converting between newlines and HTML line breaks, and splitting digit
 * strings into integers. The pattern checks share regular expressions from the Regexes class. The
 * date parsers return a default DateTime instead of throwing when input is missing or malformed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using MvvmCross.Platform;

namespace NormeTo.Core
{
    public static class StringExtensionMethods
    {
        public static bool ContainsUpperCaseLetters(this string aString)
        {
            // Null and empty strings report false before any regex runs, so callers need no null
            // check.
            if (String.IsNullOrEmpty(aString))
            {
                return false;
            }

            return Regexes.UpperCaseLetters.IsMatch(aString);
        }



        public static bool ContainsLowerCaseLetters(this string aString)
        {
            if (String.IsNullOrEmpty(aString))
            {
                return false;
            }

            return Regexes.LowerCaseLetters.IsMatch(aString);
        }



        public static bool ContainsNumbers(this string aString)
        {
            if (String.IsNullOrEmpty(aString))
            {
                return false;
            }

            return Regexes.Numbers.IsMatch(aString);
        }



        public static bool ContainsSpecialCharacters(this string aString)
        {
            if (String.IsNullOrEmpty(aString))
            {
                return false;
            }

            return Regexes.NonAlphaNumericCharacters.IsMatch(aString);
        }



        public static bool IsNumeric(this string aString)
        {
            // Only ASCII '0' to '9' pass, so signs and decimal points fail. An empty string yields
            // true because the loop never runs.
            foreach (char c in aString)
            {
                if (c < '0' || '9' < c)
                {
                    return false;
                }
            }

            return true;
        }



        public static bool IsAscii(this string aString)
        {
            foreach (char c in aString)
            {
                // Characters 0 to 127 count as ASCII, and an empty string yields true.
                if (127 < c)
                {
                    return false;
                }
            }

            return true;
        }



        public static DateTime ToDateTimeWithFormatYYYYMMDD(this string dateString,
            DateTimeKind kind = DateTimeKind.Utc)
        {
            // A null or wrong-length string returns the default DateTime with Unspecified kind,
            // and the kind argument is ignored.
            if (dateString == null || dateString.Length != 8)
            {
                return new DateTime();
            }

            //   YYYYMMDD
            string expectedFormat = "yyyyMMdd";
            DateTime date;
            // The result flag is ignored: after a failed parse, date is DateTime.MinValue, which
            // is still stamped with the requested kind.
            DateTime.TryParseExact(dateString, expectedFormat, CultureInfo.InvariantCulture, DateTimeStyles.None,
                out date);
            return DateTime.SpecifyKind(date, kind);
        }

        public static DateTime ToDateTimeWithFormatDDMMYYYY(this string dateString,
            DateTimeKind kind = DateTimeKind.Utc)
        {
            if (dateString == null || dateString.Length != 8)
            {
                return new DateTime();
            }

            //   DDMMYYYY
            string expectedFormat = "ddMMyyyy";
            DateTime date;
            DateTime.TryParseExact(dateString, expectedFormat, CultureInfo.InvariantCulture, DateTimeStyles.None,
                out date);
            return DateTime.SpecifyKind(date, kind);
        }

        public static DateTime ToDateTimeFromIso8601String(this string iso8601String)
        {
            // Seconds precision only. %K takes an optional Z or numeric offset, and fractional
            // seconds make the match fail.
            const string INPUT_FORMAT = "yyyy'-'MM'-'dd'T'HH':'mm':'ss%K";
            DateTime date = new DateTime();
            if (iso8601String == null)
            {
                return date;
            }

            if (DateTime.TryParseExact(iso8601String, INPUT_FORMAT, CultureInfo.InvariantCulture,
                DateTimeStyles.AdjustToUniversal, out date))
            {
                if (date.Kind == DateTimeKind.Unspecified)
                {
                    Mvx.Warning("ISO8601-string did not contain timezone information; assuming UTC. ISO8601-string: {0}, Format: {1}",
                        iso8601String, INPUT_FORMAT);
                    // ToLocalTime treats an Unspecified value as UTC and ToUniversalTime converts
                    // it back, so the clock value is kept and only the kind becomes Utc.
                    date = date.ToLocalTime();
                    date = date.ToUniversalTime();
                }
            }
            else
            {
                // On failure, date is left at DateTime.MinValue and returned after this warning.
                Mvx.Warning("ISO8601-string did not match required format. ISO8601-string: {0}, Format: {1}",
                    iso8601String, INPUT_FORMAT);
            }

            return date;
        }

        public static string ToReadableIban(this string aString)
        {
            if (aString == null)
            {
                return null;
            }

            // Spaces are removed first so input that is already grouped is regrouped cleanly. For
            // example, "ABCD1234EF" becomes "ABCD 1234 EF", while an eight-character input ends
            // with a trailing space.
            char[] chars = aString.Replace(" ", "").ToCharArray();
            string rIban = "";
            for (int i = 0; i < chars.Length; i++)
            {
                rIban += chars[i].ToString();
                if ((i + 1)%4 == 0)
                {
                    rIban += " ";
                }
            }

            return rIban;
        }

        public static string ReplaceBRTagsByNewLines(this string aString)
        {
            return Regexes.BrTags.Replace(aString, "\n");
        }

        public static string StripAllHTMLTags(this string aString)
        {
            return Regexes.HtmlTags.Replace(aString, String.Empty);
        }

        public static string ReplaceNewlinesByBRTags(this string aString)
        {
            // Only LF is replaced, so a CRLF pair becomes CR followed by the tag.
            return aString.Replace("\n", "<br/>");
        }

        public static IList<int> ToIntsFromStringOfInts(this string stringOfInts, int numberOfDigitsPerInt)
        {
            List<int> resultList = new List<int>();

            // numberOfDigitsPerInt must be positive: zero throws DivideByZeroException here, and a
            // length not divisible by it returns an empty list.
            if (stringOfInts.Length%numberOfDigitsPerInt != 0)
            {
                return resultList;
            }

            // For example, "012345" with width 2 is cut into "01", "23" and "45", giving 1, 23,
            // 45.
            for (int index = 0; index + 1 <= stringOfInts.Length; index += numberOfDigitsPerInt)
            {
                string substring = stringOfInts.Substring(index, numberOfDigitsPerInt);

                int value = -1;
                // Chunks that fail to parse are skipped. int.TryParse accepts a leading sign, so
                // "-3" parses and is then dropped by the negative check.
                if (!int.TryParse(substring, out value))
                {
                    continue;
                }

                if (value < 0)
                {
                    continue;
                }

                resultList.Add(value);
            }

            return resultList;
        }

        public static string StripWhitespace(this string aString)
        {
            if (String.IsNullOrEmpty(aString))
            {
                return aString;
            }

            return Regexes.Whitespace.Replace(aString, String.Empty);
        }

        public static string UnescapeEscapedNewlines(this String aString)
        {
            if (String.IsNullOrEmpty(aString))
            {
                return aString;
            }

            // Escaped newlines are turned into real ones before Trim, so an escaped newline at
            // either end disappears entirely.
            return aString.Replace("\\n", "\n").Trim();
        }
    }
}
