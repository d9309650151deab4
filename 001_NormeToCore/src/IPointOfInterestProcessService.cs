using System;
using System.Threading.Tasks;

namespace NormeTo.Core
{
	/// <summary>
	/// The update check takes the last update date; UpdateAllPointsOfInterest takes no arguments.
	/// </summary>
	public interface IPointOfInterestProcessService
	{
		/// <summary>
		/// Determines whether points of interest should be updated or not.
		/// </summary>
		/// <returns><c>true</c>, if should update points of interest was determined, <c>false</c> otherwise.</returns>
		/// <param name="lastUpdateDate">The last time, points of interest were updated.</param>
		Task<bool> ShouldUpdatePointsOfInterest(DateTime lastUpdateDate);

		/// <summary>
		/// Updates all points of interest.
		/// </summary>
		Task UpdateAllPointsOfInterest();
	}
}
