using MvvmCross.Core.ViewModels;

namespace QuasaDex.Core.Core
{
    /// <summary>
    /// Base of the app's view models. The platform's presenter calls <see cref="OnViewModelWillAppear"/> when the
    /// screen of the view model is about to show and <see cref="OnViewModelWillDisappear"/> when it is about to leave.
    /// </summary>
    public abstract class NMViewModel : MvxViewModel
    {
        public virtual void OnViewModelWillAppear()
        {
        }

        public virtual void OnViewModelWillDisappear()
        {
        }
    }
}
