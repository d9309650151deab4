/*
 * Base view model for point-of-interest screens that follows the device location through an
 * injected location service and shows the distance from it to a chosen reference point as a
 * localized string. A location update first saves the service's previous location as the "last"
 * location, then stores the new one, marks the location as set and notifies bindings that the
 * distance string changed. A map-region update only records the map center and raises the same
 * notification. The distance string is computed from the service's current location, not from the
 * map center.
 */
using System.Linq.Expressions;
using System.Threading.Tasks;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
    public abstract class AbstractPointOfInterestViewModel : BaseTanChallengeViewModel
    {
        protected readonly ILocationService _locationService;

        /// <summary>
        /// Null until a point is assigned. The setter also raises a change for the distance string,
        /// because that string depends on this point.
        /// </summary>
        private PointOfInterest _referencePointOfInterestForDistanceCalculation;
        private bool _hasCurrentLocationBeenSet;
        private double _lastLocationLatitude;
        private double _lastLocationLongitude;
        private double _currentMapCenterLatitude;
        private double _currentMapCenterLongitude;

        private const int MetersInKilometers = 1000;

        public AbstractPointOfInterestViewModel(ILocationService locationService, IChallengeProcessService challengeProcessService)
            : base(challengeProcessService)
        {
            _locationService = locationService;
        }

        public PointOfInterest ReferencePointOfInterestForDistanceCalculation
        {
            get
            {
                return _referencePointOfInterestForDistanceCalculation;
            }

            set
            {
                _referencePointOfInterestForDistanceCalculation = value;
                RaisePropertyChanged(() => ReferencePointOfInterestForDistanceCalculation);
                RaisePropertyChanged(() => DistanceToReferencePointOfInterestDisplayString);
            }
        }

        public bool HasCurrentLocationBeenSet
        {
            get
            {
                return _hasCurrentLocationBeenSet;
            }

            set
            {
                _hasCurrentLocationBeenSet = value;
                RaisePropertyChanged(() => HasCurrentLocationBeenSet);
            }
        }

        public double CurrentLocationLatitude
        {
            get
            {
                return _locationService.GetCurrentLocationLatitude();
            }
        }

        public double CurrentLocationLongitude
        {
            get
            {
                return _locationService.GetCurrentLocationLongitude();
            }
        }

        public double LastLocationLatitude
        {
            get
            {
                return _lastLocationLatitude;
            }
        }

        public double LastLocationLongitude
        {
            get
            {
                return _lastLocationLongitude;
            }
        }

        //Used when the map has been dragged by user
        public double CurrentMapCenterLatitude
        {
            get
            {
                return _currentMapCenterLatitude;
            }
        }

        public double CurrentMapCenterLongitude
        {
            get
            {
                return _currentMapCenterLongitude;
            }
        }

        public string DistanceToReferencePointOfInterestDisplayString
        {
            get
            {
                // Before the first UpdateCurrentLocation call this returns an empty string rather
                // than the "not available" text, so nothing is shown until a location is known.
                if (HasCurrentLocationBeenSet)
                {
                    return GenerateDistanceToReferencePointOfInterestString(_locationService.GetCurrentLocationLatitude(), _locationService.GetCurrentLocationLongitude());
                }

                return string.Empty;
            }
        }

        public virtual Task UpdateCurrentLocation(double latitude, double longitude)
        {
            // The service is read before SetCurrentLocation so that the last location holds the
            // previous fix. Swapping the order would make it equal the new location. On the first
            // call it holds whatever the service reported before any location was set.
            _lastLocationLatitude = _locationService.GetCurrentLocationLatitude();
            _lastLocationLongitude = _locationService.GetCurrentLocationLongitude();

            _locationService.SetCurrentLocation(latitude, longitude);
            HasCurrentLocationBeenSet = true;
            RaisePropertyChanged(() => DistanceToReferencePointOfInterestDisplayString);

            // Returns an already completed task, so callers can await it; overrides may do
            // asynchronous work.
            return Task.FromResult(true);
        }

        public virtual Task UpdateMapViewRegion(double centerLatitude, double centerLongitude)
        {
            _currentMapCenterLatitude = centerLatitude;
            _currentMapCenterLongitude = centerLongitude;
            // Bindings re-read the distance string, which is still measured from the service
            // location.
            RaisePropertyChanged(() => DistanceToReferencePointOfInterestDisplayString);

            return Task.FromResult(true);
        }

        private string GenerateDistanceToReferencePointOfInterestString(double latitude, double longitude)
        {
            if (ReferencePointOfInterestForDistanceCalculation != null)
            {
                double distanceToClosestPointOfInterestInMeters = _locationService.CalculateDistanceBetween(ReferencePointOfInterestForDistanceCalculation.Latitude, ReferencePointOfInterestForDistanceCalculation.Longitude, latitude, longitude);
                // Values below 1000 use the meters format. For example, 850 is passed as 850,
                // while 2500 reaches the kilometers format as 2500 / 1000 = 2.5.
                if (distanceToClosestPointOfInterestInMeters < MetersInKilometers)
                {
                    return string.Format(NMResources.GetString("pointofinterestmap_distance_to_closest_poi_in_meters_format"), distanceToClosestPointOfInterestInMeters);
                }

                return string.Format(NMResources.GetString("pointofinterestmap_distance_to_closest_poi_in_kilometers_format"), distanceToClosestPointOfInterestInMeters / MetersInKilometers);
            }

            // Reached only when a location has been set but no reference point is assigned.
            return NMResources.GetString("pointofinterestmap_distance_to_closest_poi_not_available");
        }
    }
}
