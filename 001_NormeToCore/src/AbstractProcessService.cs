/*
 * Gives derived process services a reachability check to run before an operation, and a way to
 * recover from an out-of-sync RDH bank contact by synchronizing it and then running a follow-up
 * operation. The bank contact service these recovery helpers need is shared through one field.
 */
using DDBAC.Net;
using System;
using System.Threading.Tasks;
using MvvmCross.Platform;

namespace NormeTo.Core
{
    public abstract class AbstractProcessService
    {
        private readonly IReachabilityService _reachabilityService;
        private IBankContactProcessService _bankContactProcessService;

        protected AbstractProcessService(IReachabilityService reachabilityService)
        {
            this._reachabilityService = reachabilityService;
        }

        /// <summary>
        /// Resolved from the Mvx container on first access and cached, so the constructor needs
        /// only the reachability service.
        /// </summary>
        private IBankContactProcessService LazyBankContactProcessService
        {
            get
            {
                if (_bankContactProcessService == null)
                {
                    _bankContactProcessService = Mvx.Resolve<IBankContactProcessService>();
                }
                return _bankContactProcessService;
            }
        }

        protected async Task EnsureReachability()
        {
            await _reachabilityService.EnsureReachability();
        }

        protected async Task ExecuteAsyncWithoutReturn(Func<Task> operation)
        {
            // If the reachability check throws, the operation is never invoked.
            await EnsureReachability().ConfigureAwait(false);
            await operation().ConfigureAwait(false);
        }

        /// <summary>
        /// Synchronizes the bank contact for the credentials, then runs operationAfterSync once and
        /// returns its result. The passed exception is thrown only when retrying is disabled.
        /// </summary>
        protected async Task<object> HandleRdhBankContactOutOfSyncExceptionIfPossible(Credentials credentials, RdhBankContactOutOfSyncException ex
            , bool retryWithRdhSyncAfterError, Func<Task<object>> operationAfterSync)
        {
            if (retryWithRdhSyncAfterError)
            {
                await LazyBankContactProcessService.SynchronizeBankContact(credentials).ConfigureAwait(false);
                return await operationAfterSync().ConfigureAwait(false);
            }
            else
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same flow as the object-returning overload, for follow-up operations without a result.
        /// </summary>
        protected async Task HandleRdhBankContactOutOfSyncExceptionIfPossible(Credentials credentials, RdhBankContactOutOfSyncException ex
            , bool retryWithRdhSyncAfterError, Func<Task> operationAfterSync)
        {
            if (retryWithRdhSyncAfterError)
            {
                await LazyBankContactProcessService.SynchronizeBankContact(credentials).ConfigureAwait(false);
                await operationAfterSync().ConfigureAwait(false);
            }
            else
            {
                throw ex;
            }
        }
    }
}
