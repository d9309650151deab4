/*
 * Validation state of a value, including TooManyAttempts and Initial.
 */
namespace NormeTo.Core
{
    public enum ValueValidationState
    {
        Unchecked,
        Invalid,
        Valid,
        TooManyAttempts,
        Initial
    }
}
