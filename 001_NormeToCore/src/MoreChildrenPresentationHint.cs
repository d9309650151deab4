/*
 * Presentation hint values: Default or TemplateListViewModel.
 */
namespace NormeTo.Core
{
    public enum MoreChildrenPresentationHint
    {
        Default,
        TemplateListViewModel
    }
}
