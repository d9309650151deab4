/*
 * Contract for creating a helper that runs one fingerprint prompt.
 */
namespace QuasaDex.Security.Droid.Fingerprint
{
	public interface INMFingerprintUiServiceAndroid
	{
		INMFingerprintUiHelper CreateFingerprintUiHelper();
	}
}
