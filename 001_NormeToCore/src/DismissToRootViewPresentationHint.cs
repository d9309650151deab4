namespace NormeTo.Core
{
    /// <summary>
    /// Handles navigation to root level of a view model stack using close
    /// </summary>
    public class DismissToRootViewPresentationHint : MvvmCross.Core.ViewModels.MvxPresentationHint
    {
        /// <summary>
        /// Carries no data; the hint's type alone signals dismissing to the root.
        /// </summary>
        public DismissToRootViewPresentationHint()
        {
        }
    }
}
