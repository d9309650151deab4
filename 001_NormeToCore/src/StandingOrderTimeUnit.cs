/*
 * Interval unit of a standing order: week, month, or none.
 */
namespace NormeTo.Core
{
    public enum StandingOrderTimeUnit
    {
        Week,
        Month,
        None
    }
}
