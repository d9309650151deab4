/*
 * Serves an in-memory list of points of interest through the async point-of-interest service
 * interface, and returns every task already completed. Initialize must run first. It fills the
 * list with ten entries whose types alternate between bank and cash point. Before that,
 * GetPointsOfInterest yields null and the id lookup fails inside LINQ. ReplaceAllPointsOfInterest
 * swaps in the caller's list, and later reads then return that list.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;

using QuasaDex.Data.Core;

namespace NormeTo.Core
{
	public class MockPointOfInterestDataService : IPointOfInterestDataService
	{
		/// <summary>
		/// This is the only state. Initialize sets it, ReplaceAllPointsOfInterest replaces it as a
		/// whole, and both lookups read it.
		/// </summary>
		private IList<PointOfInterest> mPointsOfInterest;

		public void Initialize()
		{
			mPointsOfInterest = new List<PointOfInterest>
			{
				new PointOfInterest
				{
					// The Ids are not consecutive (1, 2, 3, 5, 8 and so on), so entries must be
					// found by matching Id rather than by list position.
					Id = 1,
					Latitude = 48.105831146240234,
					Longitude = 11.566843032836914,
					Type = PointOfInterestType.DravavanBank,
				},
				new PointOfInterest
				{
					Id = 2,
					Latitude = 48.112178802490234,
					Longitude = 11.570089340209961,
					Type = PointOfInterestType.CashPoint,
				},
				new PointOfInterest
				{
					Id = 3,
					Latitude = 48.108577728271484,
					Longitude = 11.557352066040039,
					Type = PointOfInterestType.DravavanBank,
				},
				new PointOfInterest
				{
					Id = 5,
					Latitude = 48.11264419555664,
					Longitude = 11.571202278137207,
					Type = PointOfInterestType.CashPoint,
				},
				new PointOfInterest
				{
					Id = 8,
					Latitude = 48.1152229309082,
					Longitude = 11.572551727294922,
					Type = PointOfInterestType.DravavanBank,
				},
				new PointOfInterest
				{
					Id = 13,
					Latitude = 48.1099967956543,
					Longitude = 11.567344665527344,
					Type = PointOfInterestType.CashPoint,
				},
				new PointOfInterest
				{
					Id = 21,
					Latitude = 48.10731887817383,
					Longitude = 11.552542686462402,
					Type = PointOfInterestType.DravavanBank,
				},
				new PointOfInterest
				{
					Id = 34,
					Latitude = 48.112606048583984,
					Longitude = 11.560063362121582,
					Type = PointOfInterestType.CashPoint,
				},
				new PointOfInterest
				{
					Id = 55,
					Latitude = 48.1109504699707,
					Longitude = 11.574563980102539,
					Type = PointOfInterestType.DravavanBank,
				},
				new PointOfInterest
				{
					Id = 89,
					Latitude = 48.11318588256836,
					Longitude = 11.567673683166504,
					Type = PointOfInterestType.CashPoint,
				},
			};
		}

		public Task<IList<PointOfInterest>> GetPointsOfInterest()
		{
			// The same list instance is wrapped, not a copy, so changes a caller makes to it show
			// up in later reads.
			return Task.FromResult(mPointsOfInterest);
		}

		public Task<PointOfInterest> GetPointOfInterestById(int id)
		{
			// For example, id 4 has no entry and gives null, while id 5 gives the fourth entry. If
			// Ids repeat, the earliest match wins.
			return Task.FromResult(mPointsOfInterest.FirstOrDefault(i => i.Id == id));
		}

		public Task ReplaceAllPointsOfInterest(IList<PointOfInterest> pointsOfInterest)
		{
			// The reference is stored as is. Later edits by the caller show through, and passing
			// null puts the lookups back in their state before Initialize.
			mPointsOfInterest = pointsOfInterest;

			// A completed Task<bool> serves as the plain Task the interface expects.
			return Task.FromResult(true);
		}

		public Task<IList<PointOfInterest>> GetPointsOfInterest(double longitude, double latitude, double radiusInDegrees)
		{
			throw new NotImplementedException();
		}

		public Task<IList<PointOfInterest>> GetPointsOfInterest(double longitude, double latitude, double longitudinalDistance,
			double latitudinalDistance)
		{
			throw new NotImplementedException();
		}

		public Task<IList<PointOfInterest>> GetFirstPointsOfInterest(int numberOfPOIs)
		{
			throw new NotImplementedException();
		}

		public Task<IList<PointOfInterest>> GetClosestPointsOfInterest(double longitude, double latitude, int numberOfPOIs)
		{
			throw new NotImplementedException();
		}
	}
}
