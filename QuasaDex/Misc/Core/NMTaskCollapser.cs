using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Platform;

namespace QuasaDex.Misc.Core
{
    /// <summary>
    /// Collapses concurrent calls: while work started under a key is running, further calls with the
    /// same key get the running task instead of starting the work again.
    /// </summary>
    public class NMTaskCollapser
    {
        private readonly string _name;
        private readonly object _runningTasksLock = new object();
        private readonly IDictionary<string, Task> _runningTasks = new Dictionary<string, Task>();

        public NMTaskCollapser(string name)
        {
            _name = name;
        }

        public Task RunCollapsed(string key, Func<Task> work)
        {
            lock (_runningTasksLock)
            {
                Task runningTask;
                if (_runningTasks.TryGetValue(key, out runningTask))
                {
                    Mvx.TaggedTrace(_name, "Joining the running task for key '{0}'", key);
                    return runningTask;
                }

                runningTask = RunAndForget(key, work);

                // Work that finished synchronously has already been forgotten.
                if (!runningTask.IsCompleted)
                {
                    _runningTasks[key] = runningTask;
                }

                return runningTask;
            }
        }

        private async Task RunAndForget(string key, Func<Task> work)
        {
            try
            {
                await work();
            }
            finally
            {
                lock (_runningTasksLock)
                {
                    _runningTasks.Remove(key);
                }
            }
        }
    }
}
