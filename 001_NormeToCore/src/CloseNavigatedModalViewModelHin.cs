/*
 * A data-free MvvmCross presentation hint that a presenter can tell apart only by its type.
 */
using MvvmCross.Core.ViewModels;

namespace NormeTo.Core
{
    public class CloseNavigatedModalViewModelHint : MvxPresentationHint
    {
        public CloseNavigatedModalViewModelHint()
        {
        }
    }
}
