/*
 * Persists points of interest: read all of them, the first N, the N closest to a latitude and
 * longitude, or one by id, and replace the whole set; Initialize is synchronous.
 */
using System.Threading.Tasks;
using System.Collections.Generic;

namespace NormeTo.Core
{
	public interface IPointOfInterestDataService
	{
		void Initialize();

		Task<IList<PointOfInterest>> GetPointsOfInterest();

		Task<IList<PointOfInterest>> GetFirstPointsOfInterest(int numberOfPOIs);

		Task<IList<PointOfInterest>> GetClosestPointsOfInterest(double latitude, double longitude, int numberOfPOIs);

		Task<PointOfInterest> GetPointOfInterestById(int id);

		Task ReplaceAllPointsOfInterest(IList<PointOfInterest> pointsOfInterest);
	}
}
