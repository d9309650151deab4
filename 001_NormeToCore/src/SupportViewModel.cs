/*
 * Builds a fixed list of four support entries: two phone calls, a support email and a feedback
 * email. Each entry carries a command that the view runs through ItemSelectedCommand. All entry
 * commands share one guard, canExecuteLink, which reads the isNavigating flag. safeExecute raises
 * that flag while an action runs and clears it afterward, logging any exception as a warning
 * instead of rethrowing it. The feedback entry builds its subject from device details and the
 * version text, and picks its recipient by platform.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Misc.Core.Version;
using MvvmCross.Core.ViewModels;
using QuasaDex.Resources.Core;
using MvvmCross.Platform;

namespace NormeTo.Core
{
    public class SupportViewModel : NMViewModel
    {
        private const string LogTag = "SupportViewModel";

        private readonly INMVersionService versionService;

        private readonly IPhoneCallService phoneCallService;

        private readonly ISharingService shareService;

        private readonly INMDeviceInfoService deviceInfoService;

        /// <summary>
        /// Set only by safeExecute, true while an action is running; volatile so the guard lambda
        /// reads the current value even when an awaited continuation changed it.
        /// </summary>
        private volatile bool isNavigating = false;

        /// <summary>
        /// One delegate is shared by all four commands, so while any action runs every entry
        /// reports that it cannot execute.
        /// </summary>
        private Func<bool> canExecuteLink;

        private IList<SupportViewItem> items = new List<SupportViewItem>();

        public IList<SupportViewItem> Items
        {
            get { return this.items; }
            set
            {
                this.items = value;
                RaisePropertyChanged("Items");
            }
        }

        public string VersionDisplayString
        {
            // Formats the localized template with the current version string; HandleFeedback
            // reuses it inside the email subject.
            get { return string.Format(NMResources.GetString("support_version_format"), this.versionService.CurrentVersionString); }
        }

        public IMvxCommand ItemSelectedCommand
        {
            get
            {
                // A new command is built on each read of the property; a null item, or an item
                // without a SelectCommand, is silently ignored.
                return new MvxCommand<SupportViewItem>(item =>
                {
                    if (item?.SelectCommand != null) { item.SelectCommand.Execute(); }
                });
            }
        }

        public SupportViewModel(INMVersionService versionService, IPhoneCallService phoneCallService, ISharingService sharingService, INMDeviceInfoService deviceInfoService)
        {
            this.versionService = versionService;
            this.phoneCallService = phoneCallService;
            this.shareService = sharingService;
            this.deviceInfoService = deviceInfoService;

            // The lambda reads the flag on every CanExecute check instead of capturing its value
            // now.
            this.canExecuteLink = () => !this.isNavigating;

            // Goes through the property setter, so a PropertyChanged notification for Items is
            // raised during construction.
            Items = loadItems();
        }

        private IList<SupportViewItem> loadItems()
        {
            var items = new List<SupportViewItem>();

            items.Add(new SupportViewItem()
            {
                ImageResourceName = NMResources.GetString("support_view_call_item_image_resource_name"),
                Title = NMResources.GetString("support_view_call_item_title"),
                SelectCommand = new MvxCommand(() =>
                {
                    CustomerCarePhoneNumber();
                }, this.canExecuteLink)
            });

            items.Add(new SupportViewItem()
            {
                ImageResourceName = NMResources.GetString("support_view_call_item_image_resource_name"),
                Title = NMResources.GetString("support_view_foreign_countries_call_item_title"),
                SelectCommand = new MvxCommand(() =>
                {
                    ForeignCountriesCustomerCarePhoneNumber();
                }, this.canExecuteLink)
            });

            items.Add(new SupportViewItem()
            {
                ImageResourceName = NMResources.GetString("support_view_email_item_image_resource_name"),
                Title = NMResources.GetString("support_view_email_item_title"),
                SelectCommand = new MvxCommand(() =>
                {
                    SupportMail();
                }, this.canExecuteLink)
            });

            items.Add(new SupportViewItem()
            {
                ImageResourceName = NMResources.GetString("support_view_feedback_item_image_resource_name"),
                Title = NMResources.GetString("support_view_feedback_item_title"),
                SelectCommand = new MvxCommand(async () =>
                {
                    // The async lambda runs as fire-and-forget; wrapping it in safeExecute keeps
                    // exceptions from escaping the command.
                    await safeExecute(async () =>
                    {
                        await HandleFeedback();
                    });
                }, this.canExecuteLink)
            });

            return items;
        }

        private async Task safeExecute(Func<Task> asyncAction)
        {
            try
            {
                // Set before the action starts so that the other commands refuse to run while it
                // is in progress.
                this.isNavigating = true;

                await asyncAction();
            }
            catch (Exception e)
            {
                Mvx.TaggedWarning(LogTag, "Exception occurred: {0}", e);
            }
            finally
            {
                // Reset in finally because a failed action would otherwise leave every entry
                // disabled for good.
                this.isNavigating = false;
            }
        }

        /// <summary>
        /// Synchronous overload: the flag stays true only until the action returns.
        /// </summary>
        private void safeExecute(Action action)
        {
            try
            {
                this.isNavigating = true;

                action();
            }
            catch (Exception e)
            {
                Mvx.TaggedWarning(LogTag, "Exception occurred: {0}", e);
            }
            finally
            {
                this.isNavigating = false;
            }
        }

        private void CustomerCarePhoneNumber()
        {
            safeExecute(() =>
            {
                this.phoneCallService.StartPhoneCallWithDravavanHotline(true);
            });
        }

        private void ForeignCountriesCustomerCarePhoneNumber()
        {
            safeExecute(() =>
            {
                this.phoneCallService.StartPhoneCallWithForeignCountriesDravavanHotline(true);
            });
        }

        /// <summary>
        /// async void, so callers cannot await it; failures from SendEmail are still caught and
        /// logged by safeExecute.
        /// </summary>
        private async void SupportMail()
        {
            await safeExecute(async () =>
            {
                var sendMailSucces = await this.shareService.SendEmail(NMResources.GetString("support_view_dravavan_email"), string.Empty, string.Empty, true);
            });
        }

        private async Task HandleFeedback()
        {
            // Parts are joined with single spaces, e.g. model "A", OS "B" and version text "V"
            // give "A B V".
            var subject = this.deviceInfoService.Model + " " + this.deviceInfoService.OS + " " + this.VersionDisplayString;
            
            switch (this.deviceInfoService.Platform)
            {
                // Any platform other than Android, including values not listed here, falls to the
                // iOS feedback address; the order of the case labels does not affect matching.
                default:
                    await this.shareService.SendEmail(NMResources.GetString("support_view_feedback_email_ios"), subject, "", true);
                    break;
                case NMPlatform.Android:
                    await this.shareService.SendEmail(NMResources.GetString("support_view_feedback_email_android"), subject, "", true);
                    break;
            }
        }
    }
}
