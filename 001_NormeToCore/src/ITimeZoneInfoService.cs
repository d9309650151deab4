/*
 * Returns the TimeZoneInfo used for German local time.
 */
using System;

namespace NormeTo.Core
{
    public interface ITimeZoneInfoService
    {
        TimeZoneInfo GetGermanTimeZoneInfo();
    }
}
