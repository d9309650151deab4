/*
 * The new remittance view model is either editing or searching.
 */
namespace NormeTo.Core
{
    public enum NewRemittanceViewModelState
    {
        Edit,
        Search
    }
}
