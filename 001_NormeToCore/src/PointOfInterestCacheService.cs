/*
 * Keeps a list of points of interest in memory and answers "first N" and "closest N to a location"
 * queries on background tasks. Each closest-N result is cached with its location and count, and a
 * later query with the same count within 2.5 km of a cached location reuses it. Loading a list
 * clears that cache. poisLock guards the list and cacheLock guards the cache; the loader takes
 * poisLock before cacheLock.
 */
using System;
using MvvmCross.Plugins.File;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using QuasaDex.Misc.Core;
using MvvmCross.Platform;
using System.Threading.Tasks;

namespace NormeTo.Core
{
	public class PointOfInterestCacheService : IPointOfInterestCacheService
	{
		readonly ILocationService locationService;

		IList<PointOfInterest> pointsOfInterest;

		readonly NMTaskCollapser poiLoader = new NMTaskCollapser("PointOfInterestCacheService.PoiLoader");

		readonly ReaderWriterLockSlim poisLock = new ReaderWriterLockSlim();

		readonly ReaderWriterLockSlim cacheLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

		IList<CacheEntry> cache = new List<CacheEntry>();

		public PointOfInterestCacheService(ILocationService locationService)
		{
			this.locationService = locationService;
		}

		/// <summary>
		/// Passes replace as true, so the given list always overwrites the current one. Being async
		/// void, callers cannot await the load.
		/// </summary>
		public async void SetPointsOfInterest(IList<PointOfInterest> pois)
		{
			await LoadPointsOfInterest(() => Task.FromResult(pois), true);
		}

		public Task LazySetPointsOfInterest(Func<Task<IList<PointOfInterest>>> poisLoader)
		{
			// The load runs through poiLoader under the "CollapseAlways" key and leaves the
			// replace flag false.
			return this.poiLoader.RunCollapsed("CollapseAlways", () => this.LoadPointsOfInterest(poisLoader));
		}

		Task LoadPointsOfInterest(Func<Task<IList<PointOfInterest>>> poisLoader, bool replace = false)
		{
			return Task.Run(delegate
			{
				this.poisLock.EnterWriteLock();
				this.cacheLock.EnterWriteLock();
				try
				{
					// Without replace, a load only fills a null or empty list, so a second lazy
					// load after ten items are present leaves them untouched.
					if (replace || this.pointsOfInterest == null || this.pointsOfInterest.Count == 0)
					{
						// The loader is waited on synchronously while both write locks are held,
						// so every query blocks until it finishes.
						this.pointsOfInterest = poisLoader.Invoke().Result;
						this.cache.Clear();
					}
				}
				finally
				{
					this.cacheLock.ExitWriteLock();
					this.poisLock.ExitWriteLock();
				}
			});
		}

		public async Task<IList<PointOfInterest>> GetFirstPointsOfInterest(int numberOfPOIs)
		{
			return await Task.Run(delegate
			{
				List<PointOfInterest> result;
				poisLock.EnterReadLock();
				try
				{
					// Take copies at most numberOfPOIs items in list order; asking for more than
					// the list holds returns all of them.
					result = pointsOfInterest.Take(numberOfPOIs).ToList();
				}
				finally
				{
					poisLock.ExitReadLock();
				}
				return result;
			}).ConfigureAwait(false);
		}

		public async Task<IList<PointOfInterest>> GetClosestPointsOfInterest(double latitude, double longitude, int numberOfPOIs)
		{
			return await Task.Run(delegate
			{
				IList<PointOfInterest> result = FindCachedPointsOfInterest(latitude, longitude, numberOfPOIs);
				if (result == null)
				{
					// The calculation runs outside cacheLock, which is taken only to append the
					// new entry.
					result = CalculateClosestPointsOfInterest(latitude, longitude, numberOfPOIs);
					cacheLock.EnterWriteLock();
					try
					{
						cache.Add(new CacheEntry
						{
							Latitude = latitude,
							Longitude = longitude,
							NumberOfPOIs = numberOfPOIs,
							PointsOfInterest = result
						});
					}
					finally
					{
						cacheLock.ExitWriteLock();
					}
				}
				return result;
			}).ConfigureAwait(false);
		}

		IList<PointOfInterest> FindCachedPointsOfInterest(double latitude, double longitude, int numberOfPOIs)
		{
			cacheLock.EnterReadLock();
			try
			{
				// Entries are checked in insertion order and the first match wins.
				return cache.Where(entry => entry.Matches(latitude, longitude, numberOfPOIs)).Select(entry => entry.PointsOfInterest).FirstOrDefault();
			}
			finally
			{
				cacheLock.ExitReadLock();
			}
		}

		IList<PointOfInterest> CalculateClosestPointsOfInterest(double latitude, double longitude, int numberOfPOIs)
		{
			var poiDistances = new List<PoiDistance>();
			poisLock.EnterReadLock();
			try
			{
				foreach (var poi in pointsOfInterest)
				{
					// Squared distances sort in the same order as real distances because both are
					// non-negative, so no square root is needed.
					var squaredDistance = locationService.CalculateSquaredApproximateDistanceInKmBetween(latitude, longitude, poi.Latitude, poi.Longitude);
					poiDistances.Add(new PoiDistance(poi, squaredDistance));
				}
			}
			finally
			{
				poisLock.ExitReadLock();
			}
			poiDistances.Sort();
			// With 3 points loaded and 5 requested, count is 3.
			int count = Math.Min(poiDistances.Count, numberOfPOIs);
			var closestPointsOfInterest = new List<PointOfInterest>();
			for (int i = 0; i < count; i++)
			{
				closestPointsOfInterest.Add(poiDistances[i].PointOfInterest);
			}
			return closestPointsOfInterest;
		}

		class CacheEntry
		{
			const float MaxDistanceInKm = 2.5f;

			/// <summary>
			/// This is 2.5 squared, because Matches compares it with a squared distance.
			/// </summary>
			const float SquaredMaxDistanceInKm = 6.25f;

			public double Latitude { get; set; }

			public double Longitude { get; set; }

			public int NumberOfPOIs { get; set; }

			public IList<PointOfInterest> PointsOfInterest { get; set; }

			public bool Matches(double latitude, double longitude, int numberOfPOIs)
			{
				if (numberOfPOIs == this.NumberOfPOIs)
				{
					// The location service is resolved from the Mvx container on each call, not
					// taken from the outer service's field.
					return Mvx.Resolve<ILocationService>().CalculateSquaredApproximateDistanceInKmBetween(this.Latitude, this.Longitude, latitude, longitude) < SquaredMaxDistanceInKm;
				}
				return false;
			}
		}

		class PoiDistance : IComparable
		{
			public PoiDistance(PointOfInterest pointOfInterest, double distance)
			{
				this.PointOfInterest = pointOfInterest;
				this.Distance = distance;
			}

			public PointOfInterest PointOfInterest { get; private set; }

			public double Distance { get; private set; }

			/// <summary>
			/// Returns -1 only when this distance is strictly smaller; equal distances return 1,
			/// never 0. A non-PoiDistance argument returns int.MinValue.
			/// </summary>
			public int CompareTo(object obj)
			{
				var other = obj as PoiDistance;
				if (other != null)
				{
					if (this.Distance - other.Distance < 0)
					{
						return -1;
					}
					return 1;
				}
				return int.MinValue;
			}
		}
	}
}
