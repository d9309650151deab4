/*
 * How a remittee is shown: unknown, name only, name with IBAN, combined.
 */
namespace NormeTo.Core
{
    public enum NewRemittanceRemitteeStyle
    {
        Unknown,
        NameOnly,
        NameAndIban,
        Combined
    }
}
