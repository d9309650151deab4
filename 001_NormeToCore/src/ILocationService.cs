/*
 * Computes distances between two coordinate pairs, and stores a current location that is read back
 * one axis at a time.
 */
namespace NormeTo.Core
{
	public interface ILocationService
	{
		double CalculateDistanceBetween(double firstLatitude, double firstLongitude, double secondLatitude, double secondLongitude);

		double CalculateSquaredApproximateDistanceInKmBetween(double firstLatitude, double firstLongitude, double secondLatitude, double secondLongitude);

		void SetCurrentLocation(double latitude, double longitude);

		double GetCurrentLocationLatitude();

		double GetCurrentLocationLongitude();
	}
}
