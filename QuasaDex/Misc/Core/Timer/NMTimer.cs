/*
 * Runs a callback once, on the thread pool, after a delay that can be restarted or cancelled. Each
 * Start cancels the previous CancellationTokenSource and records a new one as _pendingRun under
 * the lock. The delay's continuation calls OnElapsed only when the delay finished uncancelled.
 * OnElapsed fires the callback only if its source is still the pending one.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuasaDex.Misc.Core.Timer
{
    /// <summary>
    /// A one-shot timer that calls back once its interval has passed after <see cref="Start"/>.
    /// Starting again restarts the interval; <see cref="Cancel"/> stops a pending call back.
    /// </summary>
    public class NMTimer
    {
        private readonly int _intervalMillis;
        private readonly Action _elapsed;
        private readonly object _timerLock = new object();
        private CancellationTokenSource _pendingRun;

        public NMTimer(int intervalMillis, Action elapsed)
        {
            _intervalMillis = intervalMillis;
            _elapsed = elapsed;
        }

        public void Start()
        {
            CancellationTokenSource run;

            lock (_timerLock)
            {
                if (_pendingRun != null)
                {
                    _pendingRun.Cancel();
                }

                run = new CancellationTokenSource();
                _pendingRun = run;
            }

            // OnlyOnRanToCompletion drops the continuation when the token cancelled the delay. The
            // callback runs on the default scheduler, not the caller's context.
            Task.Delay(_intervalMillis, run.Token).ContinueWith(_ => OnElapsed(run), CancellationToken.None, TaskContinuationOptions.OnlyOnRanToCompletion, TaskScheduler.Default);
        }

        public void Cancel()
        {
            lock (_timerLock)
            {
                if (_pendingRun != null)
                {
                    _pendingRun.Cancel();
                    _pendingRun = null;
                }
            }
        }

        private void OnElapsed(CancellationTokenSource run)
        {
            lock (_timerLock)
            {
                // A delay that finished just before a later Start or Cancel can still get here.
                // This identity check keeps such a stale run from firing.
                if (_pendingRun != run)
                {
                    return;
                }

                _pendingRun = null;
            }

            // The callback is called after the lock is released, so a slow callback does not hold
            // up Start or Cancel on other threads.
            _elapsed();
        }
    }
}
