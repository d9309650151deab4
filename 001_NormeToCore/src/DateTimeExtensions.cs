using System;
using System.Globalization;

using MvvmCross.Platform;

using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
    public static class DateTimeExtensionMethods
    {
        /// <summary>
        /// The epoch is marked Utc so that subtracting it from a value converted with
        /// ToUniversalTime measures a true offset in seconds.
        /// </summary>
        private static readonly DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        // Note on ISO 8601 Standard / RFC 3339: the web service uses "yyyy'-'MM'-'dd"T"HH':'mm':'ss".
        // See: https://www.w3.org/TR/NOTE-datetime
        //      https://www.ietf.org/rfc/rfc3339.txt
        public const string Iso8601Format = "yyyy'-'MM'-'dd'T'HH':'mm':'ss%K";

        /// <summary>
        /// Converts the specified dateTime value to a value that represents the time in Utc.
        /// </summary>
        public static DateTime ToDateTimeInUtc(this DateTime dateTime, DateTimeKind kindAssumedIfUnspecified = DateTimeKind.Utc)
        {
            // ToUniversalTime treats an Unspecified value as local time, so the kind is set first.
            // With the default Utc assumption, an Unspecified value comes back with its clock time
            // unchanged and only its kind set to Utc.
            if (dateTime.Kind == DateTimeKind.Unspecified)
            {
                // consider the DateTime to represent the time in 'kindAssumedIfUnspecified', thus convert it to Utc accordingly
                var dateTimeWithKind = DateTime.SpecifyKind(dateTime, kindAssumedIfUnspecified);
                return dateTimeWithKind.ToUniversalTime();
            }
            else
            {
                // convert the DateTime to Utc
                return dateTime.ToUniversalTime();
            }
        }

        /// <summary>
        /// Converts the specified dateTime value to a value that represents the local time.
        /// </summary>
        public static DateTime ToDateTimeInLocalTime(this DateTime dateTime, DateTimeKind kindAssumedIfUnspecified = DateTimeKind.Utc)
        {
            // ToLocalTime treats an Unspecified value as Utc, so the explicit kind is what lets a
            // caller pass Local to get the value back with its clock time unchanged.
            if (dateTime.Kind == DateTimeKind.Unspecified)
            {
                // consider the DateTime to represent the time in 'kindAssumedIfUnspecified', thus convert it to local time accordingly
                var dateTimeWithKind = DateTime.SpecifyKind(dateTime, kindAssumedIfUnspecified);
                return dateTimeWithKind.ToLocalTime();
            }
            else
            {
                // convert the DateTime to local time
                return dateTime.ToLocalTime();
            }
        }

        /// <summary>
        /// Converts the specified dateTime value to a value that represents the time in German time.
        /// If no date is set, the value is returned without conversion.
        /// </summary>
        public static DateTime ToDateTimeInGermanTime(this DateTime dateTime)
        {
            // default(DateTime) is the "no date" marker and is returned unshifted, so callers can
            // still detect it after conversion.
            if (dateTime == default(DateTime))
            {
                // no date set: return the date value as is
                return dateTime;
            }
            else
            {
                // get the TimeZoneInfo for German Time
                var germanTimeZoneInfo = Mvx.Resolve<ITimeZoneInfoService>().GetGermanTimeZoneInfo();

                // ConvertTime treats an Unspecified value as local time, not Utc.
                return TimeZoneInfo.ConvertTime(dateTime, germanTimeZoneInfo);
            }
        }

        public static string ToGermanDateOnlyStringInLocalTime(this DateTime dateTime)
        {
            if (dateTime == default(DateTime))
            {
                // default(DateTime) gives an empty string here and in the other display
                // formatters, never a year-1 date.
                Mvx.Warning("The DateTime is 'default(DateTime)', thus an empty string is returned.");
                return String.Empty;
            }
            else
            {
                // convert to local time and convert to string
                var localTime = dateTime.ToLocalTime();
                // The dots are literal characters and day and month have no leading zeros, so day
                // 5 of month 3 prints as 5.3 followed by the four-digit year.
                return localTime.ToString("d.M.yyyy");
            }
        }

        public static string ToGermanDateOnlyStringWithLeadingZerosInLocalTime(this DateTime dateTime)
        {
            if (dateTime == default(DateTime))
            {
                Mvx.Warning("The DateTime is 'default(DateTime)', thus an empty string is returned.");
                return String.Empty;
            }
            else
            {
                // convert to local time and convert to string
                var localTime = dateTime.ToLocalTime();
                return localTime.ToString("dd.MM.yyyy");
            }
        }

        public static string ToGermanDateTimeStringInLocalTime(this DateTime dateTime)
        {
            if (dateTime == default(DateTime))
            {
                Mvx.Warning("The DateTime is 'default(DateTime)', thus an empty string is returned.");
                return String.Empty;
            }
            else
            {
                // convert to local time and convert to string
                var localTime = dateTime.ToLocalTime();
                return localTime.ToString("dd.MM.yyyy HH:mm");
            }
        }

        public static string ToNaturalGermanDateStringInLocalTime(this DateTime dateTime)
        {
            if (dateTime == default(DateTime))
            {
                Mvx.Warning("The DateTime is 'default(DateTime)', thus an empty string is returned.");
                return String.Empty;
            }

            DateTime localTime = dateTime.ToLocalTime();

            // Both sides are compared as local calendar dates. The time of day plays no part in
            // choosing today, yesterday or the plain date.
            if (localTime.Date == DateTime.Now.Date)
            {
                // The resource text is wrapped in single quotes so its letters are output
                // literally instead of being read as format specifiers. H:mm prints the hour
                // without a leading zero, for example 9:05.
                string timeString = $"'{NMResources.GetString("common_today")}, 'H:mm";
                return localTime.ToString(timeString);
            }
            else if (localTime.AddDays(1).Date == DateTime.Now.Date)
            {
                string timeString = $"'{NMResources.GetString("common_yesterday")}, 'H:mm";
                return localTime.ToString(timeString);
            }
            else
            {
                // Any other day, past or future, falls back to the date-only form.
                return localTime.ToGermanDateOnlyStringInLocalTime();
            }
        }

        /// <summary>
        /// Returns value indicating whether the date is the same day or a future day compared to the comparedToDateTime.
        /// Note: Time is ignored in the comparison, only major comparison is days.
        /// Both DateTimes can have any or no DateTimeKind.
        /// </summary>
        public static bool IsSameDayOrFutureDayComparedTo(this DateTime dateTime, DateTime comparedToDateTime)
        {
            var comparedToDateTimeInSameTimeZone = comparedToDateTime;
            // Only a Local/Utc pair is aligned. When either side is Unspecified, both values are
            // compared as they are.
            if (dateTime.Kind != comparedToDateTime.Kind)
            {
                if (dateTime.Kind == DateTimeKind.Local && comparedToDateTime.Kind == DateTimeKind.Utc)
                {
                    comparedToDateTimeInSameTimeZone = comparedToDateTime.ToLocalTime();
                }
                else if (dateTime.Kind == DateTimeKind.Utc && comparedToDateTime.Kind == DateTimeKind.Local)
                {
                    comparedToDateTimeInSameTimeZone = comparedToDateTime.ToUniversalTime();
                }
            }

            // Packs the date into one sortable number: year Y, month 3, day 7 gives Y*10000 + 307.
            // Comparing these numbers therefore compares calendar days and ignores the time.
            var dateAsInt = (dateTime.Year * 10000) + (dateTime.Month * 100) + dateTime.Day;
            var comparedToDateAsInt = (comparedToDateTimeInSameTimeZone.Year * 10000) + (comparedToDateTimeInSameTimeZone.Month * 100) + comparedToDateTimeInSameTimeZone.Day;

            return dateAsInt >= comparedToDateAsInt;
        }

        public static bool IsToday(this DateTime dateTime)
        {
            var localTime = dateTime.ToLocalTime();
            // DateTime.Today is local, so the value is converted to local time before comparing.
            return localTime.Date == DateTime.Today;
        }

        public static string ToIso8601StringInUtc(this DateTime dateTime)
        {
            // With a Utc value, %K writes "Z" as the offset. The invariant culture keeps the
            // digits and calendar independent of the device settings.
            return dateTime.ToUniversalTime().ToString(Iso8601Format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts the DaysOfWeek enum to an integer (starting with 1 for monday, ending with 7 for sunday).
        /// </summary>
        public static int ToIntWith1ForMondayTo7ForSunday(this DayOfWeek dayOfWeek)
        {
            // DayOfWeek can hold any integer. Values outside Sunday to Saturday fall through to
            // -1.
            switch (dayOfWeek)
            {
                case DayOfWeek.Monday:
                    return 1;
                case DayOfWeek.Tuesday:
                    return 2;
                case DayOfWeek.Wednesday:
                    return 3;
                case DayOfWeek.Thursday:
                    return 4;
                case DayOfWeek.Friday:
                    return 5;
                case DayOfWeek.Saturday:
                    return 6;
                case DayOfWeek.Sunday:
                    return 7;
            }

            return -1;
        }

        /// <summary>
        /// Converts the DaysOfWeek enum to a string (starting with "01" for monday, ending with "07" for sunday).
        /// </summary>
        public static string ToStringWith01ForMondayTo07ForSunday(this DayOfWeek dayOfWeek)
        {
            switch (dayOfWeek)
            {
                case DayOfWeek.Monday:
                    return "01";
                case DayOfWeek.Tuesday:
                    return "02";
                case DayOfWeek.Wednesday:
                    return "03";
                case DayOfWeek.Thursday:
                    return "04";
                case DayOfWeek.Friday:
                    return "05";
                case DayOfWeek.Saturday:
                    return "06";
                case DayOfWeek.Sunday:
                    return "07";
            }

            // Values outside the enum produce an empty string.
            return string.Empty;
        }

        /// <summary>
        /// There is no check for default(DateTime) here, and an Unspecified value is treated as
        /// local time before it is converted.
        /// </summary>
        public static string ToYYYYMMDDInGermanTime(this DateTime date)
        {
            // get the TimeZoneInfo for German Time
            var germanTimeZoneInfo = Mvx.Resolve<ITimeZoneInfoService>().GetGermanTimeZoneInfo();

            // convert the time to German Time
            var germanDateTime = TimeZoneInfo.ConvertTime(date, germanTimeZoneInfo);

            // return the date string [in TAN-App usually formatted as "yyyyMMdd"]
            return germanDateTime.ToString("yyyyMMdd");
        }

        /// <summary>
        /// Converts the specified date to a unix timestamp (seconds since 1970-01-01 00:00:00 UTC).
        /// </summary>
        public static int ToUnixTimeStampSeconds(this DateTime date)
        {
            // An Unspecified value is taken as local time here.
            var difference = date.ToUniversalTime() - UNIX_EPOCH;
            // The cast drops fractional seconds toward zero, so 1.9 seconds becomes 1.
            return (int)difference.TotalSeconds;
        }

        /// <summary>
        /// Converts an unix timestamp (seconds since 1970-01-01 00:00:00 UTC) to UTC DateTime.
        /// </summary>
        public static DateTime FromUnixTimeStampSeconds(int unixSeconds)
        {
            // The result always has Kind Utc.
            return UNIX_EPOCH.AddSeconds(unixSeconds);
        }
    }
}
