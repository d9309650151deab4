/*
 * Opens the system map app, given current coordinates and a PointOfInterest.
 */
namespace NormeTo.Core
{
	public interface IOpenMapApplicationService
	{
		void OpenSystemMapApplication(double currentLat, double currentLong, PointOfInterest poi);
	}
}
