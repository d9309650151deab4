/*
 * Outcome of an info alert: Confirmed or DismissedWithConfirm.
 */
namespace NormeTo.Core
{
    public enum InfoAlertResult
    {
        Confirmed,
        DismissedWithConfirm
    }
}
