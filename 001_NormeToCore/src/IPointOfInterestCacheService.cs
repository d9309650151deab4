/*
 * Caches points of interest, set directly as a list or through an async loader, and answers
 * first-N and closest-N queries.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NormeTo.Core
{
	public interface IPointOfInterestCacheService
	{
		void SetPointsOfInterest(IList<PointOfInterest> pois);
		Task LazySetPointsOfInterest(Func<Task<IList<PointOfInterest>>> poisLoader);

		Task<IList<PointOfInterest>> GetFirstPointsOfInterest(int numberOfPOIs);

		Task<IList<PointOfInterest>> GetClosestPointsOfInterest(double latitude, double longitude, int numberOfPOIs);
	}
}
