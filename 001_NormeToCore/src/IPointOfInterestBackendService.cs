/*
 * Fetches all points of interest, and the date they were last updated, asynchronously.
 */
using System.Collections.Generic;
using System;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public interface IPointOfInterestBackendService
    {
		Task<DateTime> GetLastUpdateDate();

		Task<IList<PointOfInterest>> GetAllPointsOfInterest();
    }
}
