/*
 * Provides the localized texts for the onboarding welcome screen. Its commands move on to the app
 * password entry step or open a link taken from the resources.
 */
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core.Url;
using MvvmCross.Core.ViewModels;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
    public class OnBoardingWelcomeViewModel : NMViewModel
    {
        private readonly INMUrlHelperService _urlHelperService;

        public OnBoardingWelcomeViewModel(INMUrlHelperService urlHelperService)
        {
            _urlHelperService = urlHelperService;
        }

        /// <summary>
        /// Gets the view model description
        /// </summary>
        public string Description => NMResources.GetString("onboarding_welcome_view_description");
        public string UrlDescription => NMResources.GetString("onboarding_welcome_view_urldescription");
        public string Url => NMResources.GetString("onboarding_welcome_view_url");

        /// <summary>
        /// Gets the view model next button title
        /// </summary>
        public string NextButtonTitle   => NMResources.GetString("onboarding_welcome_view_next_button_text");

        /// <summary>
        /// Opens the password enter view model for onboarding
        /// </summary>
        public IMvxCommand ShowOnBoardingEnterAppPasswordViewModelCommand => new MvxCommand(() =>
        {
            ShowViewModel<OnBoardingEnterAppPasswordViewModel>();
        });

        public IMvxCommand OpenUrlCommand => new MvxCommand(() =>
        {
            // The opened link comes from its own resource key, separate from the Url text shown.
            // When CanOpenUrl rejects it, the command does nothing.
            string baseUrl = NMResources.GetString("onboarding_welcome_view_url_link");
            if(_urlHelperService.CanOpenUrl(baseUrl))
                _urlHelperService.OpenUrl(baseUrl);
        });
    }
}
