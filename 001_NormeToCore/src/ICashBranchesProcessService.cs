/*
 * Keeps the currently chosen cash branch and refreshes the branches around a position, capped at
 * maxNumberOfPois.
 */
namespace NormeTo.Core
{
	using System;
	using System.Collections.Generic;
	using System.Threading.Tasks;

	using DDBAC.Net;

	public interface ICashBranchesProcessService
	{
		Task<PointOfInterest> GetCurrentCashBranch(string storeId);

		Task SetCurrentCashBranch(PointOfInterest pointOfInterest);

		/// <summary>
		/// Takes longitude before latitude, the reverse of the backend's corner parameters.
		/// </summary>
		Task<List<PointOfInterest>> UpdateCashBranches(double longitude, double latitude, int maxNumberOfPois, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);
	}
}
