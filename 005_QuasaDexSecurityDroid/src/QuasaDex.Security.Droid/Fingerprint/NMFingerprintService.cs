/*
 * Reports whether fingerprint authentication is possible, based on FingerprintManagerCompat and
 * KeyguardManager, and runs a plain fingerprint check with no crypto object.
 * RequestFingerprintAuthorization keeps one pending TaskCompletionSource. The UI helper's events
 * or the cancellation token complete and clear it, and a repeat call while it is set gets the same
 * task back.
 */
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Support.V4.Hardware.Fingerprint;
using QuasaDex.Security.Core.Fingerprint;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid;

namespace QuasaDex.Security.Droid.Fingerprint
{
    public class NMFingerprintService : INMFingerprintService
    {
        private readonly INMFingerprintUiServiceAndroid _fingerprintUiService;
        private readonly FingerprintManagerCompat _fingerprintManager;
        private readonly KeyguardManager _keyguardManager;

        private TaskCompletionSource<bool> _authenticateWithFingerprintCompletionSource;

        public NMFingerprintService(INMFingerprintUiServiceAndroid fingerprintUiService)
        {
            _fingerprintUiService = fingerprintUiService;

            // Both managers are resolved once, here, from the MvvmCross application context.
            _fingerprintManager = FingerprintManagerCompat.From(ApplicationContext);
            _keyguardManager = (KeyguardManager)ApplicationContext.GetSystemService("keyguard");
        }

        private Android.Content.Context ApplicationContext => Mvx.Resolve<IMvxAndroidGlobals>().ApplicationContext;

        #region Implementation of INMFingerprintService

        /// <summary>
        /// Recomputed on each read. No hardware gives NotAvailable. Hardware without a secure lock
        /// screen or without enrolled fingerprints gives AvailableButNotUsable. Both conditions
        /// together give AvailableAndUsable.
        /// </summary>
        public NMFingerprintHardwareState FingerprintHardwareState
        {
            get
            {
                if (this._fingerprintManager.IsHardwareDetected)
                {
                    if (this._keyguardManager.IsKeyguardSecure && this._fingerprintManager.HasEnrolledFingerprints)
                    {
                        return NMFingerprintHardwareState.AvailableAndUsable;
                    }
                    else
                    {
                        return NMFingerprintHardwareState.AvailableButNotUsable;
                    }
                }
                else
                {
                    return NMFingerprintHardwareState.NotAvailable;
                }
            }
		}

        /// <summary>
        /// A failed scan completes with false instead of faulting, and an unusable sensor also
        /// returns false instead of throwing. Only a cancel event or the token faults the task,
        /// with TaskCanceledException.
        /// </summary>
        public Task<bool> RequestFingerprintAuthorization(string hintText,
                                                          CancellationToken cancellationToken = default(CancellationToken),
                                                          string fallbackButtonTitle = null)
        {
            if (FingerprintHardwareState == NMFingerprintHardwareState.AvailableAndUsable &&
                _authenticateWithFingerprintCompletionSource == null)
            {
                var nmFingerprintUiHelper = _fingerprintUiService.CreateFingerprintUiHelper();

                _authenticateWithFingerprintCompletionSource = new TaskCompletionSource<bool>();
                var task = _authenticateWithFingerprintCompletionSource.Task;

                nmFingerprintUiHelper.HintText = hintText;

                nmFingerprintUiHelper.AuthenticationSucceeded += (sender, e) =>
                {
                    // The null check makes later events no-ops once the source has been completed,
                    // so it is never completed twice.
                    if (_authenticateWithFingerprintCompletionSource != null)
                    {
                        _authenticateWithFingerprintCompletionSource.SetResult(true);

                        _authenticateWithFingerprintCompletionSource = null;
                    }
                };

                nmFingerprintUiHelper.AuthenticationFailed += (sender, e) =>
                {
                    if (_authenticateWithFingerprintCompletionSource != null)
                    {
                        _authenticateWithFingerprintCompletionSource.SetResult(false);

                        _authenticateWithFingerprintCompletionSource = null;
                    }
                };

                nmFingerprintUiHelper.AuthenticationCanceled += (sender, e) =>
                {
                    if (_authenticateWithFingerprintCompletionSource != null)
                    {
                        _authenticateWithFingerprintCompletionSource.SetException(new TaskCanceledException());

                        _authenticateWithFingerprintCompletionSource = null;
                    }
                };

                // The Task == task test keeps a token from an earlier request from cancelling a
                // newer pending one.
                var registration = cancellationToken.Register(() =>
                {
                    if (_authenticateWithFingerprintCompletionSource != null &&
                        _authenticateWithFingerprintCompletionSource.Task == task)
                    {
                        nmFingerprintUiHelper.StopListening();

                        _authenticateWithFingerprintCompletionSource.SetException(new TaskCanceledException());

                        _authenticateWithFingerprintCompletionSource = null;
                    }
                });
                task.ContinueWith(t => registration.Dispose());

                // Passing null means the scan only confirms the user; no key or cipher is
                // unlocked.
                nmFingerprintUiHelper.StartListening(null);

                return task;
            }
            else
            {
                // The state is read again here. If it is usable, the first check failed because a
                // request is pending, so that request's task is returned.
                if (FingerprintHardwareState != NMFingerprintHardwareState.AvailableAndUsable)
                {
                    return Task.FromResult(false);
                }
                else
                {
                    return this._authenticateWithFingerprintCompletionSource.Task;
                }
            }
        }

        #endregion
    }
}
