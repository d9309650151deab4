using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;
using QuasaDex.Misc.Core;
using NormeTo.Core.LegacyDatabase;

namespace NormeTo.Core
{
    public class UpgradeDatabaseViewModel : NMViewModel
    {
        #region Internals

        private readonly ILegacyDatabaseUpgradeService legacyDatabaseUpgradeService;
        private readonly IExceptionReportingService exceptionReportingService;
        private readonly INMDeviceInfoService deviceInfoService;

        private float progress;
        private float previousProgress;
        private bool finishedUpgrade;

        public UpgradeDatabaseViewModel(ILegacyDatabaseUpgradeService legacyDatabaseUpgradeService, IExceptionReportingService exceptionReportingService, INMDeviceInfoService deviceInfoService)
        {
            this.legacyDatabaseUpgradeService = legacyDatabaseUpgradeService;
            this.exceptionReportingService = exceptionReportingService;
            this.deviceInfoService = deviceInfoService;

            this.FinishedUpgrade = false;
        }

        public async override void OnViewModelWillAppear()
        {
            base.OnViewModelWillAppear();

            this.FinishedUpgrade = false;
            this.PreviousProgress = 0;
            this.Progress = 0;
            await Upgrade();
        }

        #endregion

        #region Properties

        public float Progress
        {
            get { return this.progress; }
            set
            {
                this.PreviousProgress = this.progress;
                this.progress = value;
                RaisePropertyChanged(() => this.PreviousProgress);
                RaisePropertyChanged(() => this.Progress);
            }
        }

        public float PreviousProgress
        {
            get { return this.previousProgress; }
            set { this.previousProgress = value; }
        }

        public string Title
        {
            get { return this.finishedUpgrade == false ? NMResources.GetString("upgrade_database_view_title_in_progress") : NMResources.GetString("upgrade_database_view_title_done"); }
        }

        public bool FinishedUpgrade
        {
            get { return this.finishedUpgrade; }
            set
            {
                this.finishedUpgrade = value;
                RaisePropertyChanged(() => this.FinishedUpgrade);
                RaisePropertyChanged(() => this.Title);
                RaisePropertyChanged(() => this.DoneCommand);
            }
        }

        public IMvxCommand DoneCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    while (true)
                    {
                        if (this.deviceInfoService.Platform == NMPlatform.iOS)
                        {
                            switch (this.deviceInfoService.FormFactor)
                            {
                                case NMFormFactor.Tablet:
                                    break;

                                case NMFormFactor.Phone:
                                    ShowViewModel<TabRootViewModel>();

                                    return;
                            }
                        }

                        break;
                    }

                    ShowViewModel<RootViewModel>();
                }, () =>
                {
                    return this.FinishedUpgrade;
                });
            }
        }

        #endregion

        #region Private Methods

        private async Task Upgrade()
        {
            try
            {
                await this.legacyDatabaseUpgradeService.Upgrade(Progress => SetProgress(Progress));
                this.FinishedUpgrade = true;
            }
            catch(Exception ex)
            {
                this.exceptionReportingService.ReportException(ex, showAsAlert: true);
            }
        }

        private void SetProgress(float progress)
        {
            this.Progress = progress;
        }

        #endregion
    }
}
