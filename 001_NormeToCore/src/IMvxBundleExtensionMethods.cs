/*
 * Stores typed values in an MvvmCross bundle's string dictionary and reads them back. Each
 * SaveData overload turns its value into text: numbers use the invariant culture, a DateTime
 * becomes its tick count through the long overload, and an enum becomes its name through the
 * string overload. Each TryGet method looks up the key and parses the text with the matching rule.
 * It returns false when the key is absent or the text will not parse. Each Get method wraps its
 * TryGet partner and falls back to a default the caller supplies.
 */
using System;
using System.Globalization;
using System.Linq;
using MvvmCross.Core.ViewModels;

namespace NormeTo.Core
{
    public static class IMvxBundleExtensionMethods
    {
        /// <summary>
        /// Writes through the indexer, so saving to an existing key replaces the earlier value. A
        /// null value is stored as it is, and TryGetStringData later reports success with null.
        /// </summary>
        public static void SaveData(this IMvxBundle bundle, string key, string value)
        {
            bundle.Data[key] = value;
        }

        /// <summary>
        /// bool.ToString gives "True" or "False", and bool.TryParse in TryGetBoolData accepts
        /// either regardless of case.
        /// </summary>
        public static void SaveData(this IMvxBundle bundle, string key, bool value)
        {
            bundle.Data[key] = value.ToString();
        }

        /// <summary>
        /// The invariant culture keeps the text independent of regional settings, so the TryGet
        /// methods, which parse with the same culture, read back what was written. For example,
        /// decimal 1234.5 is stored as "1234.5" even where the current culture would write
        /// "1234,5".
        /// </summary>
        public static void SaveData(this IMvxBundle bundle, string key, int value)
        {
            bundle.Data[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static void SaveData(this IMvxBundle bundle, string key, long value)
        {
            bundle.Data[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static void SaveData(this IMvxBundle bundle, string key, decimal value)
        {
            bundle.Data[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Only the tick count is kept, so DateTimeKind is lost and TryGetDateTimeData rebuilds the
        /// value with Kind Unspecified.
        /// </summary>
        public static void SaveData(this IMvxBundle bundle, string key, DateTime value)
        {
            SaveData(bundle, key, value.Ticks);
        }

        /// <summary>
        /// Enum.ToString gives the member name, or the number when the value has no named member,
        /// and TryGetEnumData parses both forms.
        /// </summary>
        public static void SaveData(this IMvxBundle bundle, string key, Enum value)
        {
            SaveData(bundle, key, value.ToString());
        }

        public static bool TryGetStringData(this IMvxBundle bundle, string key, out string result)
        {
            if (!bundle.Data.TryGetValue(key, out result))
            {
                result = null;
                return false;
            }
            return true;
        }

        /// <summary>
        /// If the key is present but its text does not parse, this still returns false, and
        /// bool.TryParse leaves result false.
        /// </summary>
        public static bool TryGetBoolData(this IMvxBundle bundle, string key, out bool result)
        {
            string stringValue;
            if (bundle.Data.TryGetValue(key, out stringValue))
            {
                return bool.TryParse(stringValue, out result);
            }
            result = false;
            return false;
        }

        /// <summary>
        /// A value saved through the long overload that exceeds the int range fails here with false
        /// and 0, while TryGetLongData would read it.
        /// </summary>
        public static bool TryGetIntData(this IMvxBundle bundle, string key, out int result)
        {
            string stringValue;
            if (bundle.Data.TryGetValue(key, out stringValue))
            {
                return int.TryParse(stringValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
            }
            result = 0;
            return false;
        }

        public static bool TryGetLongData(this IMvxBundle bundle, string key, out long result)
        {
            string stringValue;
            if (bundle.Data.TryGetValue(key, out stringValue))
            {
                return long.TryParse(stringValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out result);
            }
            result = 0;
            return false;
        }

        /// <summary>
        /// NumberStyles.Any also accepts currency symbols, thousands separators and exponents,
        /// which is wider than the format SaveData writes.
        /// </summary>
        public static bool TryGetDecimalData(this IMvxBundle bundle, string key, out decimal result)
        {
            string stringValue;
            if (bundle.Data.TryGetValue(key, out stringValue))
            {
                return decimal.TryParse(stringValue, NumberStyles.Any, CultureInfo.InvariantCulture, out result);
            }
            result = new decimal();
            return false;
        }

        /// <summary>
        /// Reads the tick count written by the DateTime overload through TryGetLongData. A missing
        /// key or non-numeric text gives false and default(DateTime).
        /// </summary>
        public static bool TryGetDateTimeData(this IMvxBundle bundle, string key, out DateTime result)
        {
            long longValue;
            if (TryGetLongData(bundle, key, out longValue))
            {
                result = new DateTime(longValue);
                return true;
            }
            result = new DateTime();
            return false;
        }

        /// <summary>
        /// TEnum must be an enum type: the struct constraint lets other value types compile, but
        /// Enum.TryParse throws ArgumentException for them. Name matching is case-sensitive.
        /// </summary>
        public static bool TryGetEnumData<TEnum>(this IMvxBundle bundle, string key, out TEnum result)
            where TEnum : struct
        {
            string stringValue;
            if (TryGetStringData(bundle, key, out stringValue) && Enum.TryParse<TEnum>(stringValue, out result))
            {
                return true;
            }
            result = new TEnum();
            return false;
        }

        /// <summary>
        /// A key that is present with a null value returns null rather than defaultValue, because
        /// only a missing key counts as failure.
        /// </summary>
        public static string GetStringData(this IMvxBundle bundle, string key, string defaultValue = null)
        {
            string result;
            if (TryGetStringData(bundle, key, out result))
            {
                return result;
            }
            return defaultValue;
        }

        public static bool GetBoolData(this IMvxBundle bundle, string key, bool defaultValue = false)
        {
            bool result;
            if (TryGetBoolData(bundle, key, out result))
            {
                return result;
            }
            return defaultValue;
        }

        public static int GetIntData(this IMvxBundle bundle, string key, int defaultValue = 0)
        {
            int result;
            if (TryGetIntData(bundle, key, out result))
            {
                return result;
            }
            return defaultValue;
        }

        public static long GetLongData(this IMvxBundle bundle, string key, long defaultValue = 0)
        {
            long result;
            if (TryGetLongData(bundle, key, out result))
            {
                return result;
            }
            return defaultValue;
        }

        public static decimal GetDecimalData(this IMvxBundle bundle, string key, decimal defaultValue = 0)
        {
            decimal result;
            if (TryGetDecimalData(bundle, key, out result))
            {
                return result;
            }
            return defaultValue;
        }

        public static DateTime GetDateTimeData(this IMvxBundle bundle, string key, DateTime defaultValue = new DateTime())
        {
            DateTime result;
            if (TryGetDateTimeData(bundle, key, out result))
            {
                return result;
            }
            return defaultValue;
        }

        /// <summary>
        /// Unlike GetDateTimeData, a missing or unreadable key yields null unless the caller passes
        /// another default.
        /// </summary>
        public static DateTime? GetOptionalDateTimeData(this IMvxBundle bundle, string key, DateTime? defaultValue = null)
        {
            DateTime result;
            if (TryGetDateTimeData(bundle, key, out result))
            {
                return result;
            }
            return defaultValue;
        }

        public static TEnum GetEnumData<TEnum>(this IMvxBundle bundle, string key, TEnum defaultValue = default(TEnum))
            where TEnum : struct
        {
            TEnum result;
            if (TryGetEnumData<TEnum>(bundle, key, out result))
            {
                return result;
            }
            return defaultValue;
        }
    }
}
