/*
 * Starts batch jobs for a set of credentials. Each public method runs inside ExecuteOperation,
 * which supplies a contact and security context. With them, the method builds a TAN batch job from
 * a given operation type and the last login times, then sends it, passing the getTan callback
 * through for challenge responses. The two methods differ only in the operation type they request.
 */
#region Using Directives

using DDBAC.Net;
using QuasaDex.Data;
using QuasaDex.Security.Core;
using MvvmCross.Platform;
using QuasaDex.Misc;
using QuasaDex.Misc.Core;
using QuasaDex.Network;
using QuasaDex.Resources;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DDBAC.Net.Services;

#endregion


namespace NormeTo.Core
{
    /// <summary>
    /// Zentrale Schnittstelle zum Anstoßen von Batchaufträgen
    /// </summary>
    public partial class DDBACBatchJobBackendService : AbstractDDBACService, IBatchJobBackendService
    {

        #region Methods

        public async Task<IList<IBatchJobResultItem>> ExecuteAccountingBatchJob(Credentials credentials,
            Dictionary<string, DateTime?> lastBALogins, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> getTan)
        {
            // Starts as an empty list, so callers get an empty result rather than null if the
            // callback passed to ExecuteOperation never assigns it.
            IList<IBatchJobResultItem> result = new List<IBatchJobResultItem>();


            await ExecuteOperation(credentials, async (contact, security, function) =>
            {
                // Uses the session-creation operation type; ExecuteBatchJob below is identical
                // except for this argument.
                var batchJob = await CreateTanBatchJobAsync(credentials, contact, BACBatchOptions.CreateSessionOperationType, lastBALogins).ConfigureAwait(false);

                // The lambda overwrites the outer result, which is returned only after
                // ExecuteOperation has completed.
                result = await SendBatchJobAsync(batchJob, contact, security, credentials, getTan).ConfigureAwait(false);
            }, false).ConfigureAwait(false);

            return result;
        }

        public async Task<IList<IBatchJobResultItem>> ExecuteBatchJob(Credentials credentials,
            Dictionary<string, DateTime?> lastBALogins, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> getTan)
        {
            IList<IBatchJobResultItem> result = new List<IBatchJobResultItem>();


            await ExecuteOperation(credentials, async (contact, security, function) =>
            {
                var batchJob = await CreateTanBatchJobAsync(credentials, contact, BACBatchOptions.OperationType, lastBALogins).ConfigureAwait(false);

                result = await SendBatchJobAsync(batchJob, contact, security, credentials, getTan).ConfigureAwait(false);
            }, false).ConfigureAwait(false);

            return result;
        }

        #endregion
    }
}
