using System;

namespace NormeTo.Core
{
	public static class GeoUtils
	{
		/// <summary>
		/// Mean Earth radius in km
		/// </summary>
		private const double EarthRadius = 6371.01;
		private const double MinLongitude = -Math.PI;
		private const double MaxLongitude = Math.PI;
		private const double MinLatitude = -Math.PI / 2;
		private const double MaxLatitude = Math.PI / 2;

		/// <summary>
		/// Given a latitude and a longitude in degrees and a distance in km (calculated as earth radius * angle, be careful when using large distances) this method calculates the min and max longitude/latitude for a theoretical cube around earth 
		/// </summary>
		public static void GetBoundingCoordinates(double longitude, double latitude, double distance, out double minLongitude, out double maxLongitude, out double minLatitude, out double maxLatitude)
		{
			var longitudeRad = longitude * Math.PI / 180.0;
			var latitudeRad = latitude * Math.PI / 180.0;
			// Example: 10 km gives 10 / 6371.01 ≈ 0.00157 rad ≈ 0.09°.
			var angle = distance / EarthRadius; // radians

			minLatitude = latitudeRad - angle;
			maxLatitude = latitudeRad + angle;

			//Corresponds to 0 degree on the poles
			if (minLatitude > MinLatitude && maxLatitude < MaxLatitude)
			{
				//This is accurate approximation considering the earth is sphere with mean radius
				var dLongitude = Math.Asin(Math.Sin(angle) / Math.Cos(latitudeRad));
				minLongitude = longitudeRad - dLongitude;
				maxLongitude = longitudeRad + dLongitude;
				// After wrapping, a box across ±180° has minLongitude greater than maxLongitude.
				// For example, 179.95° plus 0.18° gives -179.87° as the max.
				if (minLongitude < MinLongitude)
					minLongitude = minLongitude + 2 * Math.PI; // If outside bounds add 2PI

				if (maxLongitude > MaxLongitude)
					maxLongitude = maxLongitude - 2 * Math.PI;
			}
			else
			{
				//Corresponds to 0 degree on the poles if latitude has 90 or -90 degree value the earth is going to be covered by a theoretical square on all 4 sides. 
				// In this case we would change bounding coordinates to the theoretical max values.
				minLatitude = Math.Max(minLatitude, MinLatitude);
				maxLatitude = Math.Min(maxLatitude, MaxLatitude);
				minLongitude = MinLongitude;
				maxLongitude = MaxLongitude;
			}
			minLatitude = minLatitude * 180.0 / Math.PI;
			maxLatitude = maxLatitude * 180.0 / Math.PI;
			minLongitude = minLongitude * 180.0 / Math.PI;
			maxLongitude = maxLongitude * 180.0 / Math.PI;
		}
	}
}
