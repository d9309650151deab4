/*
 * Where a remittee comes from: a transfer, manual entry or template.
 */
namespace NormeTo.Core
{
    public enum RemitteeType
    {
        Transfer,
        ManuallyEntered,
        Template
    }
}
