/*
 * Presentation hint naming which root child view model to show, or Default.
 */
namespace NormeTo.Core
{
    public enum RootChildrenPresentationHint
    {
        Default,
        NewRemittanceViewModel,
        PendingRemittancesViewModel,
        PostViewModel,
        TemplatesListViewModel
    }
}
