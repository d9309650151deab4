using System;
using System.Collections.Concurrent;
using System.Threading;
using MvvmCross.Platform.Core;

namespace NormeTo.Console
{
    /// <summary>
    /// The phone's main (UI) thread, played by the thread that creates this object: work posted to it (await
    /// continuations, main-thread actions, navigation) runs there one item at a time. The async void methods that
    /// start on it (commands, lifecycle calls) are counted per <see cref="Batch"/>, so that the start can wait until
    /// the work caused by a typed line is done.
    /// </summary>
    public sealed class UiThread : SynchronizationContext, IMvxMainThreadDispatcher
    {
        /// <summary>The async void methods started by one typed line (or by the launch) that have not finished.</summary>
        public sealed class Batch
        {
            internal int Running;

            public bool IsDone => Volatile.Read(ref Running) <= 0;
        }

        private static readonly AsyncLocal<Batch> CurrentBatch = new AsyncLocal<Batch>();

        private readonly BlockingCollection<Action> _work = new BlockingCollection<Action>();
        private readonly Thread _thread;
        private readonly Action<Exception> _reportException;

        public UiThread(Action<Exception> reportException)
        {
            _thread = Thread.CurrentThread;
            _reportException = reportException;
            SetSynchronizationContext(this);
        }

        public bool IsCurrent => Thread.CurrentThread == _thread;

        public bool HasWork => _work.Count > 0;

        /// <summary>Starts a new batch: async void methods started from here on (in this flow) count in it.</summary>
        public Batch StartBatch()
        {
            var batch = new Batch();
            CurrentBatch.Value = batch;
            return batch;
        }

        /// <summary>The batch of the flow that runs now, if any.</summary>
        public static Batch Current => CurrentBatch.Value;

        /// <summary>Goes on with <paramref name="batch"/>: async void methods started from here on (in this flow) count in it.</summary>
        public Batch ContinueBatch(Batch batch)
        {
            CurrentBatch.Value = batch;
            return batch;
        }

        public void Enqueue(Action action)
        {
            _work.Add(action);
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            _work.Add(() => d(state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrent)
            {
                d(state);
                return;
            }

            using (var done = new ManualResetEventSlim())
            {
                _work.Add(() =>
                {
                    try
                    {
                        d(state);
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        public override void OperationStarted()
        {
            var batch = CurrentBatch.Value;
            if (batch != null)
                Interlocked.Increment(ref batch.Running);
        }

        public override void OperationCompleted()
        {
            var batch = CurrentBatch.Value;
            if (batch != null)
                Interlocked.Decrement(ref batch.Running);
        }

        public bool RequestMainThreadAction(Action action, bool maskExceptions = true)
        {
            if (IsCurrent && !maskExceptions)
                action();
            else if (IsCurrent)
                Run(action);
            else
                _work.Add(action);
            return true;
        }

        /// <summary>Runs the posted work, waiting up to <paramref name="timeout"/> for the first item; true if any ran.</summary>
        public bool RunPending(TimeSpan timeout)
        {
            Action action;
            if (!_work.TryTake(out action, timeout))
                return false;
            do
            {
                Run(action);
            }
            while (_work.TryTake(out action));
            return true;
        }

        private void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                // on the phone an exception that reaches the main loop ends the app; here it is shown and the loop goes on
                _reportException(e);
            }
        }
    }
}
