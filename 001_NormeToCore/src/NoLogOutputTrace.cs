using System;

using MvvmCross.Platform.Platform;

namespace NormeTo.Core
{
    /// <summary>
    /// Trace sink that discards every message at every level. The Func overload never invokes its
    /// delegate, so message construction is skipped.
    /// </summary>
    public class NoLogOutputTrace : IMvxTrace
    {
        // Reasons for empty function bodies: what should we log about? Finer
        // logging configuration is done in the platform-specific projects.

        public void Trace(MvxTraceLevel level, string tag, Func<string> message)
        {
            // There isn't anything we can sanely log here...
        }

        public void Trace(MvxTraceLevel level, string tag, string message)
        {
            // There isn't anything we can sanely log here...
        }

        public void Trace(MvxTraceLevel level, string tag, string message, params object[] args)
        {
            // There isn't anything we can sanely log here...
        }
    }
}
