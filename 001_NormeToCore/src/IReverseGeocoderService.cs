/*
 * Searches geolocations matching a text within a map region given by a center point and latitude
 * and longitude deltas.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public interface IReverseGeocoderService
    {
        Task<IList<Geolocation>> FindGeolocationsForSearchString(string searchString, double centerLatitude, double centerLongitude, double latitudeDelta, double longitudeDelta);
    }
}
