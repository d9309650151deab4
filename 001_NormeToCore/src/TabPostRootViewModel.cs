/*
 * Root view model of the post tab. On Start it shows the post list view model and then a post
 * viewer given empty-screen input. It also holds a notifying flag for showing the viewer full
 * screen.
 */
using QuasaDex.Core.Core;
using MvvmCross.Core.ViewModels;

namespace NormeTo.Core
{
    public class TabPostRootViewModel
        : NMViewModel
    {
        private bool _shouldShowPostViewerFullScreen;

        public TabPostRootViewModel()
        {
        }

        public void Init()
        { 
        }

        public override void Start()
        {
            // base.Start runs first, then the list is requested, then the viewer.
            base.Start();

            ShowViewModel<PostRootViewModel>();

            ShowViewModel<PostViewerViewModel>(PostViewerViewModel.Input.CreateEmptyScreenInput());

        }


        public bool ShouldShowPostViewerFullScreen 
        { 
            get
            {
                return _shouldShowPostViewerFullScreen;
            }
            set
            {
                _shouldShowPostViewerFullScreen = value;

                RaisePropertyChanged(nameof(ShouldShowPostViewerFullScreen));
            }
        }


    }
}
