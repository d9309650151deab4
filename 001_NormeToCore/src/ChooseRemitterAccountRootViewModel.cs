using MvvmCross.Core.ViewModels;
using QuasaDex.Core.Core;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
    /// <summary>
    /// View model for Choose remitter account container view
    /// </summary>
    public class ChooseRemitterAccountRootViewModel : NMViewModel
    {
        /// <summary>
        /// Initialize the view model with input parameters
        /// </summary>
        /// <param name="input">Instance of ChooseRemitterAccountViewModel.Input class as input parameters</param>
        public async void Init(ChooseRemitterAccountViewModel.Input input)
        {
            // Falls back to the resource title when the input has none. The input itself must not
            // be null, or this line throws.
            this.Title = string.IsNullOrEmpty(input.Title) ? NMResources.GetString("choose_remitter_account_view_title") : input.Title;
            // The original input is forwarded, so the child view model sees the caller's title,
            // not the fallback.
            ShowViewModel<ChooseRemitterAccountViewModel>(input);
        }

        /// <summary>
        /// Page title of view
        /// </summary> 
        private string _title;
        /// <summary>
        /// Gets or Sets Title
        /// </summary>
        public string Title
        {
            get { return this._title; }
            set { this._title = value; }
        }
    }
}
