// Stands in for MvvmCross 5 (MvvmCross.Core.ViewModels): the application object and its start view model.
using MvvmCross.Platform;

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxAppStart
    {
        void Start(object hint = null);
    }

    public class MvxAppStart<TViewModel> : MvxNavigatingObject, IMvxAppStart
        where TViewModel : IMvxViewModel
    {
        public void Start(object hint = null)
        {
            if (hint != null)
                Mvx.Trace("Hint ignored by MvxAppStart");
            ShowViewModel<TViewModel>();
        }
    }

    /// <summary>
    /// Only Initialize and RegisterAppStart are here; MvvmCross's MvxApplication also offers
    /// CreatableTypes.
    /// </summary>
    public class MvxApplication
    {
        public virtual void Initialize()
        {
        }

        protected void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel
        {
            RegisterAppStart(new MvxAppStart<TViewModel>());
        }

        protected void RegisterAppStart(IMvxAppStart appStart)
        {
            Mvx.RegisterSingleton(appStart);
        }
    }
}
