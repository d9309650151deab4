// Stands in for MvvmCross 5 (MvvmCross.Core.Views.IMvxViewPresenter): the platform part that shows the view
// model of a request (through MvxViewModelLoader), closes it and follows presentation hints.
using MvvmCross.Core.ViewModels;

namespace MvvmCross.Core.Views
{
    public interface IMvxViewPresenter
    {
        void Show(MvxViewModelRequest request);
        void ChangePresentation(MvxPresentationHint hint);
        void Close(IMvxViewModel viewModel);
    }
}
