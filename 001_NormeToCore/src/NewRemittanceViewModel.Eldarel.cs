/*
 * Gates the start of the platform-specific scanning workflow behind camera permission and
 * acceptance of the current terms of service. Without permission it shows an alert and stops. If
 * the terms are already accepted, it invokes the workflow at once. Otherwise it shows the terms
 * view for the current platform, waits for the user's answer, and starts the workflow only after
 * acceptance.
 */
using DDBAC.Net.Services;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Resources.Core;
using System;
using System.Threading.Tasks;
using ZXing;
using MvvmCross.Core.ViewModels;

namespace NormeTo.Core
{
    public partial class NewRemittanceViewModel : NMViewModel, INMCloseableViewModel
    {
        private async void StartEldarelSegue()
        {
            if (!this.CameraPermissionsService.HasCameraPermissions())
            {
                this.AlertService.ShowInfoAlert(NMResources.GetString("scan_qr_code_view_alert_title"), NMResources.GetString("scan_qr_code_view_permission_denied"), "OK", null, null);
                return;
            }

            if (await this.EldarelToSService.HasAcceptedCurrentToS())
            {
                // Null-conditional invoke: if no platform handler has been assigned, nothing
                // starts.
                this.StartPlatformSpecificEldarelWorkflow?.Invoke();
            }
            else
            {
                if (this.DeviceInfoService.Platform == NMPlatform.iOS)
                {
                    this.ShowViewModel<EldarelToSRootViewModel>();
                }
                else if (this.DeviceInfoService.Platform == NMPlatform.Android)
                {
                    this.ShowViewModel<EldarelToSViewModel>();
                }

                // Waits on the terms view's outcome; a refusal leaves the workflow unstarted.
                if (!(await this.EldarelToSService.HasAcceptedCurrentToSBlocking()))
                {
                    return;
                }

                if (this.DeviceInfoService.Platform == NMPlatform.Android && this.DeviceInfoService.FormFactor == NMFormFactor.Tablet)
                {
                    // Android tablets get a short pause before the workflow is invoked.
                    await Task.Delay(100);
                }
                this.StartPlatformSpecificEldarelWorkflow?.Invoke();
            }
        }

    }
}
