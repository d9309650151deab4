using MvvmCross.Platform;

namespace QuasaDex.Misc.Core.Logging
{
    public static class NMLog
    {
        /// <summary>
        /// Writes a tagged message to the app's trace.
        /// </summary>
        public static void Log(string tag, string format, params object[] args)
        {
            Mvx.TaggedTrace(tag, format, args);
        }
    }
}
