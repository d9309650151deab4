/*
 * Source filter passed to IRemitteeDataService.GetRemittees: all, templates, transfers, manual
 * entries.
 */
namespace NormeTo.Core
{
    public enum RemitteeDataServiceFilter
    {
        All,
        Templates,
        Transfers,
        ManuallyEnteredRemittees
    }
}
