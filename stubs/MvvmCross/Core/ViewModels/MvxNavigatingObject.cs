// Stands in for MvvmCross 5 (MvvmCross.Core.ViewModels.MvxNavigatingObject): navigation requests handed to the
// registered presenter (MvvmCross.Core.Views.IMvxViewPresenter).
using System;
using MvvmCross.Core.Views;
using MvvmCross.Platform;

namespace MvvmCross.Core.ViewModels
{
    public abstract class MvxNavigatingObject : MvxNotifyPropertyChanged
    {
        protected bool ShowViewModel<TViewModel>(object parameterValuesObject, IMvxBundle presentationBundle = null, MvxRequestedBy requestedBy = null)
            where TViewModel : IMvxViewModel
        {
            return ShowViewModel(typeof(TViewModel), parameterValuesObject, presentationBundle, requestedBy);
        }

        protected bool ShowViewModel<TViewModel>(IMvxBundle parameterBundle = null, IMvxBundle presentationBundle = null, MvxRequestedBy requestedBy = null)
            where TViewModel : IMvxViewModel
        {
            return ShowViewModelImpl(typeof(TViewModel), parameterBundle, presentationBundle, requestedBy);
        }

        protected bool ShowViewModel(Type viewModelType, object parameterValuesObject, IMvxBundle presentationBundle = null, MvxRequestedBy requestedBy = null)
        {
            return ShowViewModelImpl(viewModelType, MvxNavigationParameters.ToBundle(parameterValuesObject), presentationBundle, requestedBy);
        }

        protected bool ChangePresentation(MvxPresentationHint hint)
        {
            var presenter = Presenter("ChangePresentation");
            if (presenter == null)
                return false;
            presenter.ChangePresentation(hint);
            return true;
        }

        protected bool Close(IMvxViewModel viewModel)
        {
            var presenter = Presenter("Close");
            if (presenter == null)
                return false;
            presenter.Close(viewModel);
            return true;
        }

        bool ShowViewModelImpl(Type viewModelType, IMvxBundle parameterBundle, IMvxBundle presentationBundle, MvxRequestedBy requestedBy)
        {
            var presenter = Presenter("ShowViewModel " + viewModelType.Name);
            if (presenter == null)
                return false;
            presenter.Show(new MvxViewModelRequest(viewModelType, parameterBundle, presentationBundle, requestedBy));
            return true;
        }

        /// <summary>
        /// Requests go straight to the presenter resolved from the container, and a warning is
        /// logged when no presenter is registered; MvvmCross itself hands them to the registered
        /// view dispatcher, which runs them on the UI thread.
        /// </summary>
        static IMvxViewPresenter Presenter(string what)
        {
            IMvxViewPresenter presenter;
            if (Mvx.TryResolve(out presenter))
                return presenter;
            Mvx.Warning("No view presenter registered: {0} ignored", what);
            return null;
        }
    }
}
