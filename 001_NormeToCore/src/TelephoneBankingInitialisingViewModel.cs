/*
 * Runs the telephone banking initialisation screen. Start sets an active flag and runs an async
 * sequence that shows a loading state and asks the process service for the setup status, passing
 * the inherited TAN challenge callback. The sequence then branches on that status, ends by showing
 * the next button and, if the view is still active, starts a timer that opens the telephone
 * banking screen. Will-appear and will-disappear subscribe and unsubscribe a connectivity handler,
 * and will-disappear also cancels the timer and clears the active flag. Every exception in the
 * sequence is reported with a confirm action that closes this view model.
 */
using System;
using System.Threading.Tasks;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Misc.Core.Timer;
using QuasaDex.Network.Core.Reachability;
using QuasaDex.Resources.Core;
using MvvmCross.Core.ViewModels;

namespace NormeTo.Core
{
	public class TelephoneBankingInitialisationViewModel : BaseTanChallengeViewModel
	{
		/*
		 * Attributes.
		 */
		private readonly ITelephoneBankingProcessService _telephoneBankingProcessService;
		private readonly IExceptionReportingService _exceptionReportingService;
		private readonly INMDeviceInfoService _deviceInfoService;
		private readonly ITelephoneBankingRelatedDataService _telephoneBankingRelatedDataService;
		private readonly INMReachabilityService _reachabilityService;
		/// <summary>
		/// Only assigned once the sequence completes while active, so it can still be null when the
		/// view disappears.
		/// </summary>
		private NMTimer _timer;
		/// <summary>
		/// True from Start until will-disappear; the sequence checks it before creating the timer,
		/// so a status call that finishes after the view has left starts no delayed navigation.
		/// </summary>
		private Boolean _isActive;
		private String _description;
		private Boolean _shouldShowLoadingIndicator;
		private Boolean _shouldShowNextButton;

		/*
		 * Constructor.
		 */
		public TelephoneBankingInitialisationViewModel
			(ITelephoneBankingProcessService telephoneBankingProcessService,
			 IChallengeProcessService challengeProcessService,
			 IExceptionReportingService exceptionReportingService,
			 INMDeviceInfoService deviceInfoService,
			 ITelephoneBankingRelatedDataService telephoneBankingRelatedDataService,
			 INMReachabilityService nmReachabilityService) : base(challengeProcessService)
		{
			_telephoneBankingProcessService = telephoneBankingProcessService;
			_exceptionReportingService = exceptionReportingService;
			_deviceInfoService = deviceInfoService;
			_telephoneBankingRelatedDataService = telephoneBankingRelatedDataService;
			_reachabilityService = nmReachabilityService;
		}

		/*
		 * Shared Methods (BaseViewModel).
		 */
		public override async void Start()
		{
			// Call Base.
			base.Start();

			// Set Flag.
			_isActive = true;

			// Perform Tasks.
			await StartTelephoneBankingInitialisation();
		}

		/// <summary>
		/// The connectivity handler is attached only while the view is shown; will-disappear
		/// removes it, so each appear needs a matching disappear to avoid duplicate handlers.
		/// </summary>
		public override void OnViewModelWillAppear()
		{
			// Call Base.
			base.OnViewModelWillAppear();

			// Observe Connectivity Changed Event.
			_reachabilityService.InternetConnectionAvailabilityChanged += WillAppearInternetConnectionAvailabilityChanged;
		}

		/// <summary>
		/// Cancelling here stops a pending timer from navigating after the view has gone.
		/// </summary>
		public override void OnViewModelWillDisappear()
		{
			// Call Base.
			base.OnViewModelWillDisappear();

			// Cancel Timer.
			CancelTimer();

			// Set Flag.
			_isActive = false;

			// Remove Observer.
			_reachabilityService.InternetConnectionAvailabilityChanged -= WillAppearInternetConnectionAvailabilityChanged;
		}

		/*
		 * Properties.
		 */
		public String NavbarTitle => NMResources.GetString("more_view_telephone_banking_item_title");
		public String Title => NMResources.GetString("telephone_banking_view_title");
		public String Subtitle => NMResources.GetString("telephone_banking_view_subtitle");
		public String NextButtonTitle => NMResources.GetString("telephone_banking_view_next");

		/// <summary>
		/// Each setter raises a change notification under the property's name so bound views
		/// refresh; this one switches between the two description texts.
		/// </summary>
		public String Description
		{
			get { return _description; }

			set
			{
				_description = value;
				RaisePropertyChanged("Description");
			}
		}

		public Boolean ShouldShowLoadingIndicator
		{
			get { return _shouldShowLoadingIndicator; }

			set
			{
				_shouldShowLoadingIndicator = value;
				RaisePropertyChanged("ShouldShowLoadingIndicator");
			}
		}

		public Boolean ShouldShowNextButton
		{
			get { return _shouldShowNextButton; }

			set
			{
				_shouldShowNextButton = value;
				RaisePropertyChanged("ShouldShowNextButton");
			}
		}

		/// <summary>
		/// A new command object is built on every read of this property.
		/// </summary>
		public IMvxCommand CloseCommand => new MvxCommand(delegate
		{
			// Close.
			Close(this);
		});

		public IMvxCommand NextCommand => new MvxCommand(delegate
		{
			// Show View.
			ShowViewModel<TelephoneBankingViewModel>();
		});

		/*
		 * Private Methods.
		 */
		private async Task StartTelephoneBankingInitialisation()
		{
			// Catches run from most to least specific; each reports the error and closes this view
			// model when the user confirms.
			try
			{
				// Display Description.
				ShouldShowLoadingIndicator = true;
				ShouldShowNextButton = false;
				Description = NMResources.GetString("telephone_banking_view_description1");

				// Check Status.
				var telephoneBankingStatus = (await _telephoneBankingProcessService.GetTelephoneBankingStatus(TanChallengeCallback)).status;
				// The switch has no default, so any other status goes straight on to the completed
				// state below.
				switch(telephoneBankingStatus)
				{
					// The refreshed status is awaited but not switched on again; the flow
					// continues to the next button and timer.
					case TelephoneBankingSetupStatus.Pending_Initialization:
						// Start Initialisation.
						await _telephoneBankingProcessService.InitialiseTelephoneBankingCall(TanChallengeCallback);

						// Refresh Status.
						await _telephoneBankingProcessService.GetTelephoneBankingStatus(TanChallengeCallback);
						break;

					case TelephoneBankingSetupStatus.Active:
						// Show View.
						ShowViewModel<TelephoneBankingViewModel>();
						break;

					// On Android this view model is closed before the blocked screen is shown;
					// other platforms keep it underneath.
					case TelephoneBankingSetupStatus.Blocked:
						// Close on Android.
						if(_deviceInfoService.Platform == NMPlatform.Android)
						{
							// Close.
							Close(this);
						}

						// Show View.
						ShowViewModel<TelephoneBankingBlockedViewModel>();
						break;

					// Because of ConfigureAwait(false), Close and the property updates below may
					// run off the original synchronisation context.
					case TelephoneBankingSetupStatus.Dissent:
						// Clear Data.
						await _telephoneBankingRelatedDataService.DeleteTelephoneBankingData().ConfigureAwait(false);

						// Close.
						Close(this);
						break;
				}

				// Display Description.
				ShouldShowLoadingIndicator = false;
				// Reached after every branch, including Active, Blocked and Dissent, which have
				// already navigated or closed.
				ShouldShowNextButton = true;
				Description = NMResources.GetString("telephone_banking_view_description2");

				// Start Timer.
				if(_isActive)
				{
					// Built with 10000 and a delegate that opens the telephone banking screen, the
					// same target as the next command.
					_timer = new NMTimer(10000, delegate
					{
						// Show View.
						ShowViewModel<TelephoneBankingViewModel>();
					});

					// Start.
					_timer.Start();
				}
			}
			catch (InternetConnectionNotAvailableException e)
			{
				// Display Details.
				_exceptionReportingService.ReportInternetConnectionNotAvailableExceptionWithConfirmAction(e,
					delegate
					{
						// Close.
						Close(this);
					});
			}
			catch (TelephoneBankingInitialisationFailedException e)
			{
				// Display Details.
				_exceptionReportingService.ReportTelephoneBankingInitialisationFailedException(e, true,
					delegate
					{
						// Close.
						Close(this);
					});
			}
			catch (Exception e)
			{
				// Display.
				_exceptionReportingService.ReportException(e, true,
					delegate
					{
						// Close.
						Close(this);
					});
			}
		}

		/// <summary>
		/// The null check covers a view that disappears before the sequence finished or while
		/// inactive.
		/// </summary>
		private void CancelTimer()
		{
			// Cancel Current Timer.
			if(_timer != null)
			{
				// Cancel.
				_timer.Cancel();
			}
		}

		/// <summary>
		/// Only a loss of connectivity is acted on; regaining it does nothing, and the reported
		/// error closes this view model on confirm.
		/// </summary>
		private void WillAppearInternetConnectionAvailabilityChanged(Object sender, Boolean isInternetConnectionAvailable)
		{
			// Check Internet Availability.
			if(!isInternetConnectionAvailable)
			{
				// Display Error.
				_exceptionReportingService.ReportInternetConnectionNotAvailableExceptionWithConfirmAction(new InternetConnectionNotAvailableException(),
					delegate
					{
						// Close.
						Close(this);
					});
			}
		}
	}
}
