using System;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;

namespace NormeTo.Core
{
	public class EldarelToSViewModel: NMViewModel
	{
		/// <summary>
		/// The Eldarel interface
		/// </summary>
		private readonly IEldarelToSService _eldarelToSService;
        /// <summary>
        /// The exception reporting service
        /// </summary>
        private readonly IExceptionReportingService _exceptionReportingService;


        /// <summary>
        /// The current eldarel toS version
        /// </summary>
        private int _currentToSID;

		/// <summary>
		/// Whether the view is shown on an iPad
		/// </summary>
		private bool _isPad;

		/// <summary>
		/// Content for the WebView.
		/// </summary>
		private string _content;

		/// <summary>
		/// Content for the WebView.
		/// </summary>
		public string Content
		{
			get { return this._content; }
			set
			{
				this._content = value;
				// The string must match the property name, or bound views will not update.
				this.RaisePropertyChanged("Content");
			}
		}

        /// <summary>
		/// Loads the Eldarel T and Cs
		/// </summary>
		/// <param name="eldarelToSService">Eldarel to sservice.</param>
		public EldarelToSViewModel(IEldarelToSService eldarelToSService, IExceptionReportingService exceptionReportingService, INMDeviceInfoService deviceInfoService)
        {
            _eldarelToSService = eldarelToSService;
            _exceptionReportingService = exceptionReportingService;
            // Only iOS tablets get the popover close order used in AcceptEldarelToS.
            _isPad = deviceInfoService.Platform == NMPlatform.iOS && deviceInfoService.FormFactor == NMFormFactor.Tablet;
		}

		/// <summary>
		/// EldarelToSViewModel's additional initialisation
		/// </summary>
		public async void Init()
        {
            // If loading fails, the error is shown as an alert and Content stays unset.
            try
            {
                await this.RefreshData();
            }
            catch (Exception exception)
            {
                //Report the error
                this._exceptionReportingService.ReportException(exception, showAsAlert: true, onConfirm: null,
                    memberName: nameof(this.Init), sourceFilePath: "/Users/devuser/Desktop/normeto-v3.6.3.0/NormeTo.Core/Classes/ViewModels/Shared/EldarelToSViewModel.cs", sourceLineNumber: 43);
            }
        }

        /// <summary>
        /// Commands the accept the eldarel T and Cs
        /// </summary>
        /// <value>Command the accept ToS.</value>
        public IMvxCommand AcceptToSCommand
		{
			get{ return new MvxCommand(AcceptEldarelToS); }
		}

		/// <summary>
		/// Accepts to the latest ELDAREL version
		/// </summary>
		private async void AcceptEldarelToS()
        {
            try
            {
				//On the iPad close the popover first
				if (this._isPad)
				{
					// On the iPad the popover closes before accepting, so a failed accept reports
					// its error with the view already gone. Elsewhere a failure leaves the view
					// open.
					this.Close(this);
				}

                // _currentToSID stays 0 until RefreshData has finished, so accepting earlier
                // passes 0.
                await this._eldarelToSService.AcceptCurrentToS(this._currentToSID);

				//Otherwise close this view once accepted
				if (!this._isPad)
				{
					this.Close(this);
				}
			}
            catch (Exception exception)
            {
                //Report the error
                this._exceptionReportingService.ReportException(exception, showAsAlert: true, onConfirm: null,
                    memberName: nameof(this.AcceptToSCommand), sourceFilePath: "/Users/devuser/Desktop/normeto-v3.6.3.0/NormeTo.Core/Classes/ViewModels/Shared/EldarelToSViewModel.cs", sourceLineNumber: 91);
            }
		}

        /// <summary>
        /// Gets the current TOS and sets the content.
        /// </summary>
		private async Task RefreshData()
		{
			//Get the latest TOS
			var eldarelLatestToS = await this._eldarelToSService.GetCurrentToS();

			//Set the content
			this.Content = eldarelLatestToS.Item1.Content;

			//Set the ID
			this._currentToSID = eldarelLatestToS.Item2;
		}
	}
}
