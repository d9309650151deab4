/*
 * Times a callback with UTC clock stamps and traces the elapsed milliseconds under the PERFORMANCE
 * tag; the generic overload also hands back the callback's result.
 */
using System;
using MvvmCross.Platform;

namespace NormeTo.Core
{
	public static class PerformanceUtils
	{
		public static void Measure(Action callback, string message, params object[] args)
		{
			var timeStart = DateTime.UtcNow;
			try
			{
				callback();
			}
			finally
			{
				var timeEnd = DateTime.UtcNow;
				// Runs in finally, so timing is traced even when the callback throws; the caller's
				// placeholders are filled first, so "Load {0}" with 3 becomes "Load 3 took: {0}
				// ms".
				message = string.Format(message, args) + " took: {0} ms";
				Mvx.TaggedTrace("PERFORMANCE", message, (timeEnd-timeStart).TotalMilliseconds);
			}
		}

		public static TResult Measure<TResult>(Func<TResult> callback, string message, params object[] args)
		{
			var timeStart = DateTime.UtcNow;
			var result = default(TResult);
			try
			{
				result = callback();
				return result;
			}
			finally
			{
				var timeEnd = DateTime.UtcNow;
				message = string.Format(message, args) + " took: {0} ms";
				Mvx.TaggedTrace("PERFORMANCE", message, (timeEnd-timeStart).TotalMilliseconds);
			}
		}
	}
}
