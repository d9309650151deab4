namespace NormeTo.Core
{
    using System.Threading.Tasks;


    /// <summary>
    /// Service for handling ToS acceptance statement and storage inside AppUsageData
    /// </summary>
    public class EldarelToSService : AbstractToSService, IEldarelToSService
    {
        /// <summary>
        /// TaskCompletionSource to wait for the UI to get an answer
        /// </summary>
        private TaskCompletionSource<bool> acceptanceCompletionSource;

        /// <summary>
        /// Initializes a new instance of the <see cref="EldarelToSService" /> class.
        /// </summary>
        /// <param name="webserviceResourcesProcessService">The webservice resources process service.</param>
        /// <param name="appUsageDataDataService">The app usage data data service.</param>
        public EldarelToSService(
            IWebserviceResourcesProcessService webserviceResourcesProcessService,
            IAppUsageDataDataService appUsageDataDataService)
            : base(webserviceResourcesProcessService, appUsageDataDataService, "EldarelTermsOfService")
        {
        }

        /// <summary>
        /// Checks the app usage data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="currentVersion">The current version.</param>
        /// <returns>true if ToS has been accepted</returns>
        protected override bool CheckAppUsageData(AppUsageData data, int currentVersion)
        {
            // A stored acceptance of a newer or equal version also covers the current one. A
            // version without a date is not enough.
            return (data.AcceptedEldarelToSDate != null)
                   && (data.AcceptedEldarelToSVersion != null)
                   && (data.AcceptedEldarelToSVersion.Value >= currentVersion);
        }

        /// <summary>
        /// accepts the current ToS version from resources
        /// </summary>
        /// <param name="version">the currently selected ToS version</param>
        /// <returns>the returned task</returns>
        public override async Task AcceptCurrentToS(int version)
        {
            // Waiters are released only after the base call returns. If it throws, a pending
            // waiter stays pending.
            await base.AcceptCurrentToS(version);
            if (this.acceptanceCompletionSource != null)
            {
                this.acceptanceCompletionSource.TrySetResult(true);

                // Cleared so that the next HasAcceptedCurrentToSBlocking call starts a fresh wait.
                this.acceptanceCompletionSource = null;
            }
        }

        /// <summary>
        /// Checks and update app usage data.
        /// </summary>
        /// <param name="appUsageData">The application usage data.</param>
        /// <param name="version">The version.</param>
        protected override void CheckAndUpdateAppUsageData(AppUsageData appUsageData, int version)
        {
            // The stored version is never lowered, and the date changes only when the version
            // actually rises.
            if ((appUsageData.AcceptedEldarelToSVersion == null)
                || (appUsageData.AcceptedEldarelToSVersion.Value < version))
            {
                appUsageData.AcceptedEldarelToSVersion = version;
                appUsageData.AcceptedEldarelToSDate = System.DateTime.Now;
            }
        }

        /// <summary>
        /// Checks if the current ToS has been accepted
        /// </summary>
        /// <returns>a boolen if accepted or not</returns>
        public new async Task<bool> HasAcceptedCurrentToSBlocking()
        {
            // This hides the base method with 'new', so a call through the base type does not
            // reach it. Concurrent callers share one source and get the same result. It completes
            // with true from AcceptCurrentToS or false from FinishToSWorkflow.
            if (this.acceptanceCompletionSource == null)
            {
                this.acceptanceCompletionSource = new TaskCompletionSource<bool>();
            }

            return await this.acceptanceCompletionSource.Task;
        }

        /// <summary>
        /// finishes the ToS workflow
        /// </summary>
        public void FinishToSWorkflow()
        {
            // Pending waiters get false. An already completed source is left alone, and the field
            // is always cleared.
            if ((this.acceptanceCompletionSource != null) && !this.acceptanceCompletionSource.Task.IsCompleted)
            {
                this.acceptanceCompletionSource.TrySetResult(false);
            }

            this.acceptanceCompletionSource = null;
        }
    }
}
