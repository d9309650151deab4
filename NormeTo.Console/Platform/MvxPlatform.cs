/*
 * Connects the app's framework hooks to the console. Trace messages are written as one line each
 * to an error writer, and Diagnostic messages are dropped. Phone calls become a printed line, and
 * an Android application object is created for code that asks for one.
 */
using System;
using System.IO;
using MvvmCross.Platform.Droid;
using MvvmCross.Platform.Platform;
using MvvmCross.Plugins.PhoneCall;

namespace NormeTo.Console.Platform
{
    /// <summary>Warnings and errors of the app's trace go to the error output.</summary>
    public class ConsoleTrace : IMvxTrace
    {
        /// <summary>
        /// Callers from several threads share this writer, so Write locks on it.
        /// </summary>
        private readonly TextWriter _error;

        public ConsoleTrace(TextWriter error)
        {
            _error = error;
        }

        public void Trace(MvxTraceLevel level, string tag, Func<string> message)
        {
            // The message delegate is only invoked when the level is kept, so Diagnostic messages
            // never build their text.
            if (level != MvxTraceLevel.Diagnostic)
                Write(level, tag, message());
        }

        public void Trace(MvxTraceLevel level, string tag, string message)
        {
            if (level != MvxTraceLevel.Diagnostic)
                Write(level, tag, message);
        }

        public void Trace(MvxTraceLevel level, string tag, string message, params object[] args)
        {
            // With no args the message is not formatted, so literal braces such as "{id}" pass
            // through unchanged instead of failing.
            if (level != MvxTraceLevel.Diagnostic)
                Write(level, tag, args.Length == 0 ? message : SafeFormat(message, args));
        }

        private void Write(MvxTraceLevel level, string tag, string message)
        {
            // The lock keeps lines from different threads from interleaving.
            lock (_error)
                _error.WriteLine("[" + level + " " + tag + "] " + message);
        }

        private static string SafeFormat(string message, object[] args)
        {
            try
            {
                return string.Format(message, args);
            }
            catch (FormatException)
            {
                // A mismatched format, such as "{1}" with one argument, falls back to the raw
                // message followed by the args, e.g. "value {1} 7".
                return message + " " + string.Join(", ", args);
            }
        }
    }

    /// <summary>A phone call prints the number.</summary>
    public class ConsolePhoneCallTask : IMvxPhoneCallTask
    {
        private readonly Action<string> _print;

        public ConsolePhoneCallTask(Action<string> print)
        {
            _print = print;
        }

        public void MakePhoneCall(string name, string number)
        {
            // With an empty or null name the line is just "(call 0301234)"; otherwise the name
            // comes first: "(call Anna 0301234)".
            _print("(call " + (string.IsNullOrEmpty(name) ? "" : name + " ") + number + ")");
        }
    }

    /// <summary>The Android application object that the QuasaDex security plugin asks for.</summary>
    public class ConsoleAndroidGlobals : IMvxAndroidGlobals
    {
        public Android.Content.Context ApplicationContext { get; } = new Android.App.Application();
    }
}
