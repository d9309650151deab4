/*
 * A single synchronous check of whether camera permission is granted.
 */
namespace NormeTo.Core
{
	public interface ICameraPermissionsService
	{
		bool HasCameraPermissions();
	}
}
