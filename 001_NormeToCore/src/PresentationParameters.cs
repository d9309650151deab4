using MvvmCross.Core.ViewModels;
using System.Collections.Generic;

namespace NormeTo.Core
{
    /// <summary>
    /// This class contains all presentation parameters that serve as a communication bridge
    /// between UI and core. The presentation parameters are considered to be platform-independent.
    /// </summary>
    public static class PresentationParameters
    {
        #region constants

        /// <summary>
        /// Key used to clear current presentation (for example, used to empty the backstack of 
        /// the current tab in iOS app)
        /// </summary>
        private const string ClearPresentationParameterKey = "ClearPresentationKey";

        /// <summary>
        /// Used to switch the root view model tab to next view model stack
        /// </summary>
        private const string SwitchTabPresentationParamsKey = "SwitchTabPresentationParams";

        /// <summary>
        /// Specifies the popover position on the Y axis
        /// </summary>
        private const string PopoverYPositionPresentationKey = "PopoverYPositionPresentationKey";

        #endregion

        #region public interface

        /// <summary>
        /// Creates bundle of presentation params to pass data that should reset 
        /// the backstack of the current view
        /// </summary>
        /// <returns>Cleaning bundle</returns>
        public static IMvxBundle ClearPresentationParams()
        {
            // The value stays empty; only the key's presence matters, since
            // IsClearPresentationRequest checks the key alone.
            return new MvxBundle(new Dictionary<string, string>()
            {
                { ClearPresentationParameterKey, "" }
            });
        }

        /// <summary>
        /// Used to decide weather a view model request includes parameters for 
        /// clearing the backstack before showing the requested view model
        /// </summary>
        /// <param name="request">Request to inspect</param>
        /// <returns>True = backstack should be cleared before showing view, false = backstack needn't to
        /// be affected</returns>
        public static bool IsClearPresentationRequest(MvxViewModelRequest request)
        {
            // A null request or null PresentationValues yields false instead of throwing.
            return ContainsKey(request, ClearPresentationParameterKey);
        }

        /// <summary>
        /// Creates bundle of presentation params to pass data that should switch the root view 
        /// model tab 
        /// </summary>
        /// <param name="tabIndex">The tab index of the root view model</param>
        /// <returns>Tab switching bundle</returns>
        public static IMvxBundle SwitchTabPresentationParams(int tabIndex)
        {
            // Bundles hold strings, so the index is stored as text and GetTabIndex parses it back,
            // e.g. 2 becomes "2" and then 2 again.
            return new MvxBundle(new Dictionary<string, string>()
            {
                { SwitchTabPresentationParamsKey, tabIndex.ToString() }
            });
        }

        /// <summary>
        /// Used to decide weather a view model request includes parameters for 
        /// switching the tab index
        /// </summary>
        /// <param name="request">Request to inspect</param>
        /// <returns>True = switching the tab index should done, false = tab index needn't to
        /// be affected</returns>
        public static bool IsSwitchTabPresentationRequest(MvxViewModelRequest request)
        {
            return ContainsKey(request, SwitchTabPresentationParamsKey);
        }

        /// <summary>
        /// Returns tab index request value of the specified request
        /// </summary>
        /// <param name="request">Request to inspect</param>
        /// <returns>Tab index</returns>
        public static int GetTabIndex(MvxViewModelRequest request)
        {
            // Call only after IsSwitchTabPresentationRequest returned true; a null request or
            // missing key throws, and a non-numeric value makes int.Parse throw FormatException.
            return int.Parse(request.PresentationValues[SwitchTabPresentationParamsKey]);
        }


        /// <summary>
        /// Creates bundle of presentation params to pass popover position along 
        /// </summary>
        /// <returns>Popover bundle</returns>
        public static IMvxBundle PopoverPresentationParams(float popoverYPosition)
        {
            // float.ToString and float.Parse both use the current culture, so the round trip holds
            // only if the culture is the same on both sides, e.g. 12.5 may become "12,5".
            return new MvxBundle(new Dictionary<string, string>()
            {
                { PopoverYPositionPresentationKey, popoverYPosition.ToString() }
            });
        }

        /// <summary>
        /// Used to decide weather a view model request includes parameters for 
        /// setting a new popover position
        /// </summary>
        /// <param name="request">Request to inspect</param>
        /// <returns>True = popover position shall be changed, false else</returns>
        public static bool IsPopoverPositionPresentationRequest(MvxViewModelRequest request)
        {
            return ContainsKey(request, PopoverYPositionPresentationKey);
        }

        /// <summary>
        /// Returns popover position request value of the specified request
        /// </summary>
        /// <param name="request">Request to inspect</param>
        /// <returns>Popover position</returns>
        public static float GetPopoverYPosition(MvxViewModelRequest request)
        {
            // Same precondition as GetTabIndex: check IsPopoverPositionPresentationRequest first.
            // Parsing uses the current culture to match PopoverPresentationParams.
            return float.Parse(request.PresentationValues[PopoverYPositionPresentationKey]);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Returns true if the specified request contains the given key in its presentation
        /// values
        /// </summary>
        /// <returns>True = key found, False else</returns>
        /// <param name="request">Request.</param>
        /// <param name="key">Key.</param>
        private static bool ContainsKey(MvxViewModelRequest request, string key)
        {
            // The order of checks matters: request before its PresentationValues, and both before
            // ContainsKey. Short-circuiting then returns false for missing data instead of
            // throwing.
            return request != null && request.PresentationValues != null &&
                request.PresentationValues.ContainsKey(key);
        }

        #endregion
    }
}
