using System;
using Newtonsoft.Json;
using DDBAC.Net;

namespace NormeTo.Core
{
    public abstract class AbstractLocationService : ILocationService
    {
        private const float KM_PER_LAT = 110.25f;
        /// <summary>
        /// This is the square of km per degree, because the method returns a squared distance.
        /// Scaling both differences by 110.25 before squaring equals multiplying their sum of
        /// squares by 110.25² = 12155.0625.
        /// </summary>
        private const float ONE_DEGREE_INT_KM = KM_PER_LAT * KM_PER_LAT;

        private double latitude;
        private double longitude;

        public double CalculateSquaredApproximateDistanceInKmBetween(double firstLatitude, double firstLongitude, double secondLatitude, double secondLongitude)
        {
            // Technische Dokumentation XS2A-Schnittstelle - 36 - Stand 28.04.2020

            // Schritt	Operation	Warum?
            // 1	Differenz d(Breitengrad) berechnen = (Breitengrad Kunde) - (Breitengrad Institut)
            // 2	Multipliziere d mit 110.25 [= km / lat]
            // 3	Differenz d(Längengrad) berechnen = (Längengrad Kunde) - (Längengrad Institut)	
            // 4	Multipliziere d mit 110.25 * cos(Breitengrad Institut) [= km / lon]	
            // 5	Quadriere beide Werte	
            // 6	Summe der quadrierten Werte aus 5 bilden	

            double diffLats = firstLatitude - secondLatitude;
            // The longitude difference is scaled by the cosine of the second latitude, so the
            // second point is treated as the institute. At 60° the cosine is 0.5, so one degree of
            // longitude counts as about 55.1 km.
            double diffLongs = (firstLongitude - secondLongitude) * Math.Cos(secondLatitude * Math.PI / 180);

            // The result is in km², not km. Two points one degree of latitude apart give
            // 12155.0625, whose square root is 110.25 km. Compare it only against squared limits,
            // or take the root.
            return ONE_DEGREE_INT_KM * (diffLats * diffLats + diffLongs * diffLongs);
        }

        /// <summary>
        /// Calculates the distance between. in km while considering the straitgth of the earth.
        /// </summary>
        /// <returns>The distance in km.</returns>
        /// <param name="firstLatitude">First latitude.</param>
        /// <param name="firstLongitude">First longitude.</param>
        /// <param name="secondLatitude">Second latitude.</param>
        /// <param name="secondLongitude">Second longitude.</param>
        public abstract double CalculateDistanceBetween(double firstLatitude, double firstLongitude, double secondLatitude, double secondLongitude);

        /// <summary>
        /// Until this is called, the stored location is 0, 0.
        /// </summary>
        public void SetCurrentLocation(double latitude, double longitude)
        {
            this.latitude = latitude;
            this.longitude = longitude;
        }

        public double GetCurrentLocationLatitude()
        {
            return latitude;
        }

        public double GetCurrentLocationLongitude()
        {
            return longitude;
        }

        protected AbstractLocationService()
        {
        }
    }
}
