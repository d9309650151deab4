using QuasaDex.Core.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
    public class OnBoardingSupportViewModel : NMViewModel
    {
        public OnBoardingSupportViewModel()
        {
        }

        /// <summary>
        /// Gets the view model title
        /// </summary>
        public string Title => NMResources.GetString("onboarding_support_view_title");

        /// <summary>
        /// Gets the view model sub title
        /// </summary>
        public string SubTitle => NMResources.GetString("onboarding_support_view_subtitle");

        /// <summary>
        /// Gets the view model description
        /// </summary>
        public string Description => NMResources.GetString("onboarding_support_view_description");

        /// <summary>
        /// Gets the view model done button title
        /// </summary>
        public string DoneButtonTitle => NMResources.GetString("onboarding_support_view_done_button_text");

        /// <summary>
        /// Opens the tab view model on Android tablets
        /// Opens the root view model on all other devices
        /// </summary>
        public IMvxCommand DoneCommand => new MvxCommand(() =>
        {
            // Resolved each time the command runs. The property builds a new MvxCommand on every
            // read.
            var deviceInfoService = Mvx.Resolve<INMDeviceInfoService>();
            // Both conditions must hold: iOS tablets and every phone go to RootViewModel.
            if (deviceInfoService.FormFactor == NMFormFactor.Tablet && deviceInfoService.Platform == NMPlatform.Android)
            {
                ShowViewModel<TabRootViewModel>();
            }
            else
            {
                ShowViewModel<RootViewModel>();
            }
        });
    }
}
