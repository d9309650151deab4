/*
 * Outcome of an app password prompt, which keeps an aborted prompt apart from a failed one.
 */
namespace NormeTo.Core
{
	public enum AppPasswordAuthenticationResult
	{
		Aborted,
		Authenticated,
		NotAuthenticated
	}
}
