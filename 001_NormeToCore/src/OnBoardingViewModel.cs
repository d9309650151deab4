/*
 * Starts onboarding by showing the welcome view model as soon as this one starts.
 */
using QuasaDex.Core.Core;

namespace NormeTo.Core
{
    public class OnBoardingViewModel : NMViewModel
    {
        public OnBoardingViewModel()
        {
        }

        public override void Start()
        {

            base.Start();
            ShowViewModel<OnBoardingWelcomeViewModel>();
        }
    }
}
