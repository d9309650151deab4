using System;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Platform;
using NormeTo.Core;
using Xunit;

// one app at a time: the IoC container of the MvvmCross stand-in is static
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NormeTo.Console.Tests
{
    /// <summary>
    /// A fresh data folder (with its own copy of the stand-in bank) on which the program's start runs, on a thread
    /// of its own that plays the UI thread.
    /// </summary>
    internal sealed class FreshStart : IDisposable
    {
        private FreshStart()
        {
            // Each run gets a new folder named by a Guid, so no data carries over between tests.
            DataFolder = Path.Combine(Path.GetTempPath(), "normeto-test-" + Guid.NewGuid().ToString("N"));
            // The bank data file lies inside the data folder and is removed with it.
            Environment.SetEnvironmentVariable("DDBAC_BANK_DATA", Path.Combine(DataFolder, "bank.json"));
        }

        /// <summary>Sets the app password Geheim-2026 at onboarding.</summary>
        internal const string OnBoarding = "ShowOnBoardingEnterAppPasswordViewModel\nNewPassword = Geheim-2026\nNewPasswordValidation = Geheim-2026\nSetAppPassword\n";

        /// <summary>Unlocks the app with that password.</summary>
        internal const string Unlock = "PasswordInput = Geheim-2026\nValidatePassword\n";

        public string DataFolder { get; }

        /// <summary>The screens and alerts written by the last launch.</summary>
        public StringWriter Output { get; private set; }

        public ConsoleStart Start { get; private set; }

        public static void Run(Action<FreshStart> test)
        {
            Exception failure = null;
            // The test runs on a thread of its own, which plays the UI thread. Its exception is
            // caught there and rethrown on the calling thread.
            var thread = new Thread(() =>
            {
                using (var fresh = new FreshStart())
                {
                    try
                    {
                        test(fresh);
                    }
                    catch (Exception e)
                    {
                        failure = e;
                    }
                }
            });
            thread.Start();
            thread.Join();
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
        }

        /// <summary>Starts the program (again) on the data folder and types the lines of <paramref name="input"/>.</summary>
        public void Launch(string input = "")
        {
            // Each launch starts with an empty output, so asserts only see what this launch wrote.
            Output = new StringWriter();
            // Must come before a new ConsoleStart replaces the old one.
            StopLockTimer();
            // Synchronized, so writes from several threads do not interleave within a call.
            Start = new ConsoleStart(DataFolder, TextWriter.Synchronized(Output), TextWriter.Null);
            var launch = Start.Launch();
            var loop = new ConsoleLoop(Start, new StringReader(input), true);
            // With input, its lines are typed. Without input, the launch only settles.
            if (input.Length > 0)
                loop.Run(launch);
            else
                loop.Settle(launch);
        }

        /// <summary>Types the lines of <paramref name="input"/> into the program that runs since the last launch.</summary>
        public void Type(string input)
        {
            new ConsoleLoop(Start, new StringReader(input), true).Run(Start.Ui.StartBatch());
        }

        /// <summary>Lets the UI thread's work go on until <paramref name="condition"/> holds (at most a minute).</summary>
        public void Until(Func<bool> condition)
        {
            // After a minute the wait gives up and puts the output in the message, to show which
            // screen was reached.
            var end = DateTime.UtcNow.AddMinutes(1);
            while (!condition())
            {
                if (DateTime.UtcNow > end)
                    throw new TimeoutException("The screen did not come: " + Output);
                // Runs queued UI work for up to 20 ms before each new check, so the condition gets
                // a chance to change.
                Start.Ui.RunPending(TimeSpan.FromMilliseconds(20));
            }
        }

        /// <summary>Waits for the task while the UI thread's work goes on.</summary>
        public T Await<T>(Task<T> task)
        {
            // Blocking here could hang, since the task may need the UI work that only this thread
            // runs.
            while (!task.IsCompleted)
                Start.Ui.RunPending(TimeSpan.FromMilliseconds(20));
            return task.GetAwaiter().GetResult();
        }

        public void Await(Task task)
        {
            // Wraps the untyped task so its failure surfaces through the generic Await.
            Await(task.ContinueWith(t => { t.GetAwaiter().GetResult(); return true; }, TaskScheduler.Default));
        }

        /// <summary>The app that ran before must not lock the next one: its inactivity timer would show the unlock screen there.</summary>
        private void StopLockTimer()
        {
            // Before the first launch there is no app to stop.
            if (Start != null)
                Mvx.Resolve<IAppLockService>().PauseInactivityTimer();
        }

        public void Dispose()
        {
            StopLockTimer();
            // Cleared so that later code does not read a path into a deleted folder.
            Environment.SetEnvironmentVariable("DDBAC_BANK_DATA", null);
            try
            {
                // If the folder is still in use, it is left behind rather than failing the test.
                Directory.Delete(DataFolder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
