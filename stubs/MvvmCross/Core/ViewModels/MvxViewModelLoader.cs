// Stands in for MvvmCross 5 (MvvmCross.Core.ViewModels): loading the view model of a request. The presenter
// calls LoadViewModel; the view model is built through the IoC, its Init methods are called by MvvmCross 5's
// convention with the request's parameter values, then ReloadState (if a saved state is given) and Start.
using MvvmCross.Platform.IoC;

namespace MvvmCross.Core.ViewModels
{
    public class MvxViewModelLoader
    {
        public IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle savedState = null)
        {
            var container = MvxSimpleIoCContainer.Instance;
            object resolved;
            var viewModel = container.TryResolve(request.ViewModelType, out resolved)
                ? (IMvxViewModel)resolved
                : (IMvxViewModel)container.IoCConstruct(request.ViewModelType);

            viewModel.RequestedBy = request.RequestedBy;
            viewModel.Init(new MvxBundle(request.ParameterValues));
            if (savedState != null)
                viewModel.ReloadState(savedState);
            viewModel.Start();
            return viewModel;
        }
    }
}
