/*
 * Checks whether the points of interest held locally are older than the backend's copy, and
 * refreshes them. Each public method first awaits the inherited reachability check and only then
 * calls the backend service. The freshness check compares the server's last update date with the
 * date the caller passes in. The update fetches the full list from the backend and hands it to the
 * data service to replace what is stored. The two calls are independent, so the caller chooses the
 * order.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;

namespace NormeTo.Core
{
	public class PointOfInterestProcessService : AbstractProcessService, IPointOfInterestProcessService
	{
		private readonly IPointOfInterestBackendService pointOfInterestBackendService;
		private readonly IPointOfInterestDataService pointOfInterestDataService;

		public PointOfInterestProcessService(IPointOfInterestBackendService pointOfInterestBackendService,
			IPointOfInterestDataService pointOfInterestDataService,
			IReachabilityService reachabilityService) : base(reachabilityService)
		{
			this.pointOfInterestBackendService = pointOfInterestBackendService;
			this.pointOfInterestDataService = pointOfInterestDataService;
		}

		public async Task<bool> ShouldUpdatePointsOfInterest(DateTime lastUpdateDate)
		{
			await EnsureReachability();
			DateTime serverLastUpdateDate = await pointOfInterestBackendService.GetLastUpdateDate();
			// Strict comparison: if both dates are identical, the result is false and no update is
			// signalled; only a later server date returns true.
			return serverLastUpdateDate > lastUpdateDate;
		}

		public async Task UpdateAllPointsOfInterest()
		{
			await EnsureReachability();
			IList<PointOfInterest> allPointsOfInterest = await pointOfInterestBackendService.GetAllPointsOfInterest();
			// Passes the whole fetched list in a single call rather than item by item.
			await pointOfInterestDataService.ReplaceAllPointsOfInterest(allPointsOfInterest);
		}
	}
}
