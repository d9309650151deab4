/*
 * Asks the user to confirm before wiping the app's data, and on confirmation resets the app
 * through the reset service and then navigates to onboarding. The command property hands out a
 * command whose only action is to raise the alert, so the alert callbacks do the actual work. Any
 * exception from the reset or the navigation is passed to the exception reporting service rather
 * than rethrown.
 */
using System;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Resources.Core;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
namespace NormeTo.Core
{
    public class RemoveAppDataViewModel : NMViewModel
    {
        private readonly IAppResetService appResetService;
        private readonly IExceptionReportingService exceptionReportingService;
        private readonly INMAlertService alertService;
        public RemoveAppDataViewModel(IAppResetService appResetService, IExceptionReportingService exceptionReportingService, INMAlertService alertService)
        {
            this.appResetService = appResetService;
            this.exceptionReportingService = exceptionReportingService;
            this.alertService = alertService;
        }

        public IMvxCommand DeleteDataCommand
        {
            get
            {
                // A new command instance is built on every read of the property.
                return new MvxCommand(DeleteData);
            }
        }

        private void DeleteData()
        {
            // The decline callback is empty, so declining only dismisses the alert, while the
            // delete callback is async and does the reset.
            this.alertService.ShowConfirmationAlert(
                NMResources.GetString("remove_app_data_view_alert_title"),
                NMResources.GetString("remove_app_data_view_alert_message"),
                NMResources.GetString("remove_app_data_view_alert_decline_button_text"),
                NMResources.GetString("remove_app_data_view_alert_delete_button_text"),
                () =>
                {
                },
                async () =>
                {
                    try
                    {
                        await this.appResetService.ResetAppData();
                        // Navigation runs only after the reset completes, and is skipped if the
                        // reset throws.
                        this.ShowViewModel<OnBoardingViewModel>();
                    }
                    catch (Exception e)
                    {
                        // The command's name is passed along as context for the report.
                        this.exceptionReportingService.ReportException(e, true, null, nameof(DeleteDataCommand));
                    }
                });
        }
    }
}
