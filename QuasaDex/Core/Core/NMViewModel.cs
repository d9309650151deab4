using System;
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

        /// <summary>Raised for the view when the view model triggers an action event.</summary>
        public event EventHandler<NMViewModelEvent<NMViewModel>> ActionEventTriggered;

        protected void TriggerActionEvent(NMViewModelEvent<NMViewModel> viewModelEvent)
        {
            ActionEventTriggered?.Invoke(this, viewModelEvent);
        }
    }
}
