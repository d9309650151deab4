/*
 * Outcome of a TAN challenge: success, error, cancelled or suspended.
 */
namespace NormeTo.Core
{
    public enum TanChallengeResult
    {
        Success,
        Error,
        Cancelled,
        Suspended
    }
}
