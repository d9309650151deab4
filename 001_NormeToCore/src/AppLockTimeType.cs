/*
 * Selects the delay before the app locks: none, one minute or five.
 */
namespace NormeTo.Core
{
	public enum AppLockTimeType
	{
		Immediately,
		AfterOneMinute,
		AfterFiveMinutes
	}
}
