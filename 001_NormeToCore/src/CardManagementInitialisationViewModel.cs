using System;
using System.Threading.Tasks;
using DDBAC.Net;
using QuasaDex.Data.Core;
using QuasaDex.Resources.Core;
using MvvmCross.Core.ViewModels;

namespace NormeTo.Core
{
    public class CardManagementInitialisationViewModel : BaseTanChallengeViewModel
    {
        #region Properties

        private readonly ICardManagementProcessService cardManagementProcessService;
        private readonly IExceptionReportingService exceptionReportingService;
        private bool shouldHideLoadingIndicator;
        private bool shouldShowError;

        #endregion


        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="NormeTo.Core.CardManagementInitialisationViewModel"/> class.
        /// </summary>
        /// <param name="challengeProcessService">Challenge process service.</param>
        /// <param name="cardManagementProcessService">Card management process service.</param>
        /// <param name="exceptionReportingService">Exception reporting service.</param>
        public CardManagementInitialisationViewModel(IChallengeProcessService challengeProcessService, ICardManagementProcessService cardManagementProcessService, IExceptionReportingService exceptionReportingService) : base(challengeProcessService)
        {
            this.cardManagementProcessService = cardManagementProcessService;
            this.exceptionReportingService = exceptionReportingService;
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Start this instance.
        /// </summary>
        public async override void Start()
        {
            // The view model only starts after the card load has finished, whether it succeeded,
            // failed or is waiting on the connection prompt. Every exception is caught inside
            // InitializeAsync, so none reach this async void method.
            await InitializeAsync();

            base.Start();
        }

        #endregion


        #region Properties

        /// <summary>
        /// Gets the nav bar title.
        /// </summary>
        /// <value>
        /// The nav bar title.
        /// </value>
        public string NavBarTitle => NMResources.GetString("card_management_title");

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public string Title => NMResources.GetString("card_management_initialisation_view_title");

        /// <summary>
        /// Gets the subtitle.
        /// </summary>
        /// <value>
        /// The subtitle.
        /// </value>
        public string Subtitle => NMResources.GetString("card_management_initialisation_view_subtitle");

        /// <summary>
        /// Gets the error message.
        /// </summary>
        /// <value>
        /// The error message.
        /// </value>
        public string ErrorMessage => NMResources.GetString("card_management_initialisation_view_error_title");

        /// <summary>
        /// Gets or sets a value indicating whether this loader is hidden.
        /// </summary>
        /// <value>
        /// <c>true</c> if this loader is hidden; otherwise, <c>false</c>.
        /// </value>
        public bool ShouldHideLoadingIndicator
        {
            get
            {
                return shouldHideLoadingIndicator;
            }

            set
            {
                shouldHideLoadingIndicator = value;
                RaisePropertyChanged("ShouldHideLoadingIndicator");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this error message is visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this error message is visible; otherwise, <c>false</c>.
        /// </value>
        public bool ShouldShowErrorMessage
        {
            get
            {
                return shouldShowError;
            }

            set
            {
                shouldShowError = value;
                RaisePropertyChanged("ShouldShowErrorMessage");
            }
        }

        #endregion


        #region Commands

        /// <summary>
        /// Gets the close command.
        /// </summary>
        /// <value>
        /// The close command.
        /// </value>
        public IMvxCommand CloseCommand => new MvxCommand(() =>
        {
            Close(this);
        });

        #endregion


        #region Private Methods

        /// <summary>
        /// Loads the cards and navigates to the card management.
        /// </summary>
        /// <returns>
        /// The task.
        /// </returns>
        private async Task InitializeAsync()
        {
            // The loader stays visible until a failure path hides it. On success it is never
            // hidden, because the view is replaced by navigation.
            ShouldHideLoadingIndicator = false;

            try
            {
                // The TAN callback is passed in so a challenge raised during the fetch can be
                // answered from this view.
                var cards = await cardManagementProcessService.GetCards(TanChallengeCallback);

                // Only a null result counts as failure. An empty card list still navigates to card
                // management.
                if (cards == null)
                {
                    ShouldHideLoadingIndicator = true;
                    ShouldShowErrorMessage = true;
                }
                else
                {
                    ShowViewModel<CardManagementViewModel>();
                }
            }
            catch (InternetConnectionNotAvailableException ex)
            {
                // The loader stays visible while the alert is shown. Retry runs the whole load
                // again, including the loading state, and cancel closes this view.
                exceptionReportingService.ReportInternetConnectionNotAvailableExceptionWithConfirmAndDeclineActions(ex, async () => await InitializeAsync(), () => Close(this), NMResources.GetString("alert_button_retry"), NMResources.GetString("alert_button_cancel"));
            }
            catch (ParallelUseOfBankContactException ex)
            {
                ShouldHideLoadingIndicator = true;
                ShouldShowErrorMessage = true;
                // A parallel use of the bank contact shows the same error state as other failures
                // but is reported with the default reporting call.
                exceptionReportingService.ReportException(ex);
            }
            catch (Exception ex)
            {
                ShouldHideLoadingIndicator = true;
                ShouldShowErrorMessage = true;
                // Unexpected exceptions are reported with the flag set to false, unlike the
                // parallel-use case above.
                exceptionReportingService.ReportException(ex, false);
            }
        }

        #endregion
    }
}
