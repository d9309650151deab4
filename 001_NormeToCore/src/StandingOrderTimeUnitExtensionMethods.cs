/*
 * Extension method that turns a StandingOrderTimeUnit into a one-letter code: Week gives "W" and
 * Month gives "M".
 */
namespace NormeTo.Core
{
    public static class StandingOrderTimeUnitExtensionMethods
    {
        public static string ToDDBACTimeUnitString(this StandingOrderTimeUnit timeUnit)
        {
            switch (timeUnit)
            {
                case StandingOrderTimeUnit.Week:
                    return "W";
                case StandingOrderTimeUnit.Month:
                    return "M";
                // Every other value, even an undefined cast, yields an empty string instead of an
                // exception.
                default:
                    return string.Empty;
            }
        }        
    }
}
