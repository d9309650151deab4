// Stands in for MvvmCross 5 (MvvmCross.Core.ViewModels): the view-model base and its lifecycle
// (Init by convention, ReloadState, Start, SaveState), driven by MvxViewModelLoader.
namespace MvvmCross.Core.ViewModels
{
    public interface IMvxViewModel
    {
        MvxRequestedBy RequestedBy { get; set; }

        void Init(IMvxBundle parameters);
        void ReloadState(IMvxBundle state);
        void Start();
        void SaveState(IMvxBundle state);
    }

    public abstract class MvxViewModel : MvxNavigatingObject, IMvxViewModel
    {
        protected MvxViewModel()
        {
        }

        public MvxRequestedBy RequestedBy { get; set; }

        public virtual void Start()
        {
        }

        protected virtual void SaveStateToBundle(IMvxBundle bundle)
        {
        }

        /// <summary>
        /// Empty here; MvvmCross's ReloadFromBundle calls the view model's public ReloadState
        /// methods the way Init is called, so they never run under this stub.
        /// </summary>
        protected virtual void ReloadFromBundle(IMvxBundle state)
        {
        }

        void IMvxViewModel.Init(IMvxBundle parameters)
        {
            MvxNavigationParameters.CallBundleMethods(this, "Init", parameters);
        }

        void IMvxViewModel.ReloadState(IMvxBundle state)
        {
            ReloadFromBundle(state);
        }

        void IMvxViewModel.SaveState(IMvxBundle state)
        {
            SaveStateToBundle(state);
        }
    }
}
