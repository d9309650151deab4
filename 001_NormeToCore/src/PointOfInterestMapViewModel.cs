/*
 * Shows points of interest on a map and keeps the visible list in step with the map centre, the
 * user's location and the chosen filter. Init and the location/region updates all go through
 * _UpdatePointsOfInterestForLatitude. Based on the current MapCenterType, it may fetch nearby
 * points into AllPointsOfInterest, then may load cash branches into CashPointsOfInterest under a
 * one-slot semaphore, and finally rebuilds PointsOfInterest through the filter switch. Loading
 * progress is the product of two values: one set during the POI fetch, and one driven by
 * cash-branch messages that the cash-branch loader publishes and this class receives. Message
 * subscriptions are made when the view appears, so progress updates only arrive while the
 * cash-progress subscription is active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Network.Core.Reachability;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	public class PointOfInterestMapViewModel : AbstractPointOfInterestViewModel
	{
        #region Member variables
		/// <summary>
		/// Decides how _UpdatePointsOfInterestForLatitude measures movement and whether it fetches
		/// at all. MapEdge is the starting mode and is replaced by UserLocation on the first load
		/// once a location is known.
		/// </summary>
		private enum MapCenterType
		{
            MapEdge = 0,
			UserLocation = 1,
			MapRegion = 2,
			SearchedGeolocation = 3
        }
		 
        private const int MaximumPointsOfInterestToLoad = 1000;
		/// <summary>
		/// Used as the count for both the closest-points request and the first-points request.
		/// </summary>
		private const int NumberOfPointsOfInterestToLoadForMapRegion = 200;
		/// <summary>
		/// Passed as the desired branch count to the cash-branch update.
		/// </summary>
		private const int NumberOfCashBranchesToLoadForMapRegion = 100;

        private readonly IPointOfInterestDataService _pointOfInterestDataService;
        private readonly IExceptionReportingService _exceptionReportingService;
        private readonly IReverseGeocoderService _reverseGeocoderService;
        private readonly IPhoneCallService _phoneCallService;
        private readonly IOpenMapApplicationService _openMapApplicationService;
        private readonly INMReachabilityService _reachabilityService;
        private readonly IMvxMessenger _messenger;
        private readonly ICashBranchesProcessService _cashBranchesProcessService;

        /// <summary>
        /// Created with one slot, so at most one cash-branch update runs at a time; callers wait
        /// only 250 ms for it.
        /// </summary>
        private readonly SemaphoreSlim _pointsOfInterestLoadLockSemaphoreSlim;

        private MvxSubscriptionToken _filterMessageToken;
        private MvxSubscriptionToken _cashBranchesLoadingProgressUpdateMessageToken;
        private MapFilterType _filterType;
        private MapCenterType _currentMapCenterType;
        /// <summary>
        /// Centre of the last completed closest-points request; _GetDistanceForCoord measures from
        /// here, and it starts at 0,0.
        /// </summary>
        private double _latitudeForRequestedClosestPois;
        private double _longitudeForRequestedClosestPois;
        /// <summary>
        /// Threshold in metres, matching the metre values returned by the two distance helpers.
        /// </summary>
        private double _mapEdgeRequestDistance = 100;
        /// <summary>
        /// Passed as the last two arguments to the geocoder search.
        /// </summary>
        private double _mapEdgeLatitude;
        private double _mapEdgeLongitude;
        private List<PointOfInterest> _allPointsOfInterest;
        private List<PointOfInterest> _cashPointsOfInterest;
        private IList<PointOfInterest> _pointsOfInterest;
        private PointOfInterest _selectedPointOfInterest;
        /// <summary>
        /// Starts as an empty list so bindings see a list before any search has run.
        /// </summary>
        private IList<Geolocation> _geolocationSearchResults = new List<Geolocation>();
        /// <summary>
        /// Progress product recorded before the latest change, or 0 when the product dropped.
        /// </summary>
        private float _previousLoadingProgress;
        private float _poiLoadingProgress;
        private float _cashBranchesLoadingProgress;
        #endregion

        #region Constructors
        public PointOfInterestMapViewModel(IPointOfInterestDataService pointOfInterestDataService,
            IExceptionReportingService exceptionReportingService,
            ILocationService locationService,
            IReverseGeocoderService reverseGeocoderService,
            IPhoneCallService phoneCallService,
            IOpenMapApplicationService openMapApplicationService,
            INMReachabilityService reachabilityService,
            IMvxMessenger messenger,
            IChallengeProcessService challengeProcessService,
            ICashBranchesProcessService cashBranchesProcessService) : base(locationService, challengeProcessService)
        {
            _pointOfInterestDataService = pointOfInterestDataService;
            _exceptionReportingService = exceptionReportingService;
            _reverseGeocoderService = reverseGeocoderService;
            _phoneCallService = phoneCallService;
            _openMapApplicationService = openMapApplicationService;
            _reachabilityService = reachabilityService;
            _messenger = messenger;
            _cashBranchesProcessService = cashBranchesProcessService;

            _pointsOfInterestLoadLockSemaphoreSlim = new SemaphoreSlim(1, 1);
        }
        #endregion // Constructors

        #region Methods

        /// <summary>
        /// async void, so the caller cannot await or observe failures. The MapEdge mode makes the
        /// first load take the MapEdge branch, and the 0,0 coordinates skip the cash-branch step.
        /// </summary>
        public async void Init()
        {
            _currentMapCenterType = MapCenterType.MapEdge;
            _pointsOfInterest = new List<PointOfInterest>();
            _allPointsOfInterest = new List<PointOfInterest>();
            _cashPointsOfInterest = new List<PointOfInterest>();

            FilterType = MapFilterType.All;  // Init with .All , so that when you select an option in the filter menu a real change will take place in "FilterType" setter
            await _UpdatePointsOfInterestForLatitude(0, 0);

            // The load above has already filtered with All (all points plus cash branches); this
            // assignment replaces that with the plain point list.
            PointsOfInterest = AllPointsOfInterest;    // Set directly, and not through method "_ReceivedAllPointsOfInterest"
        }

        /// <summary>
        /// Storing the tokens in fields keeps the subscriptions alive, as MvvmCross messenger
        /// subscriptions are weak by default. Only the cash-progress token is released in
        /// OnViewModelWillDisappear.
        /// </summary>
        public override async void OnViewModelWillAppear()
        {
            base.OnViewModelWillAppear();

            // Subscribe to receive a message to set/change the currently selected filter option
            _filterMessageToken = _messenger.Subscribe<PointOfInterestFilterSearchOptionChangeMessage>(_UpdatedMapFilterMenuOption);

            // Subscribe to receive a message to update progress of the cash branches update
            _cashBranchesLoadingProgressUpdateMessageToken = _messenger.Subscribe<CashBranchesProgressUpdateMessage>(_CashBranchesLoadingProgressUpdated);

            // The exception is thrown and caught here so the reporting service gets an exception
            // object. The view model stays usable offline.
            try
            {
                if (!await _reachabilityService.IsInternetConnectionAvailableAsync())
                {
                    throw new InternetConnectionNotAvailableException();
                }
            }
            catch (InternetConnectionNotAvailableException e)
            {
                // Show error, that there is no internet connection
                _exceptionReportingService.ReportInternetConnectionNotAvailableException(e, true);
            }
        }

        public override void OnViewModelWillDisappear()
        {
            base.OnViewModelWillDisappear();

            // Unsubscribe the token for the loading progress of cash branches
            if (_cashBranchesLoadingProgressUpdateMessageToken != null)
            {
                // The token is cleared so a second disappear skips the unsubscribe; the next
                // appear creates a new one.
                _messenger.Unsubscribe<CashBranchesProgressUpdateMessage>(_cashBranchesLoadingProgressUpdateMessageToken);
                _cashBranchesLoadingProgressUpdateMessageToken = null;
            }
        }

        #region Filter Menu

        /// <summary>
        /// Handler for clicking the Filter Menu button
        /// </summary>
        private void _ShowFilterMenu()
        {
            // Passes the current filter so the menu can start from it.
            ShowViewModel<MapFilterMenuViewModel>(new NavigationViewModelParameter<MapFilterType>(FilterType));
        }

        /// <summary>
        /// Handler for choosing a certain filter option
        /// </summary>
        private void _UpdatedMapFilterMenuOption(PointOfInterestFilterSearchOptionChangeMessage change)
        {
            FilterType = change.PointOfInterestFilterOption;

            // Rebuilds the visible list with the filter from the message, which FilterType now
            // also holds.
            _ReceivedAllPointsOfInterest(change.PointOfInterestFilterOption);
        }

        /// <summary>
        /// Update "PointsOfInterest" according to the recieved filter option
        /// </summary>
        private void _ReceivedAllPointsOfInterest(MapFilterType receivedMapFilterType)
        {

            List<PointOfInterest> pois = null;

            // Each case builds PointsOfInterest from the two source lists. For example, with 3
            // points in AllPointsOfInterest and 2 cash branches, the default case yields 5
            // entries.
            switch (receivedMapFilterType)
            {
                case MapFilterType.ATM:
                    pois = AllPointsOfInterest.Where(a => a.CanDispense).ToList();
                    break;

                case MapFilterType.CashDepositMachine:
                    pois = AllPointsOfInterest.Where(a => a.CanDeposit).ToList();
                    break;

                case MapFilterType.DRAVAVANBranch:
                    pois = AllPointsOfInterest.Where(a => a.Type == PointOfInterestType.DravavanBank || a.Type == PointOfInterestType.BrivetroBank).ToList();
                    break;

                case MapFilterType.DRAVAVANCashBranch:
                    // Uses the same list instance as CashPointsOfInterest, not a copy.
                    pois = CashPointsOfInterest;
                    break;

                default:
                    // Copying first keeps AddRange from growing AllPointsOfInterest itself; any
                    // filter without its own case also ends here.
                    pois = new List<PointOfInterest>(AllPointsOfInterest);
                    pois.AddRange(CashPointsOfInterest);
                    break;
            }

            PointsOfInterest = pois;
        }

        #endregion // Filter Menu

        #region Properties

        /// <summary>
        /// The setters below have no equality check, so every assignment raises PropertyChanged.
        /// </summary>
        public List<PointOfInterest> AllPointsOfInterest
        {
            get { return _allPointsOfInterest; }

			set {
				_allPointsOfInterest = value;
				RaisePropertyChanged(nameof(AllPointsOfInterest));
			}
        }

        public List<PointOfInterest> CashPointsOfInterest
        {
            get { return _cashPointsOfInterest; }

            set
            {
                _cashPointsOfInterest = value;
                RaisePropertyChanged(nameof(CashPointsOfInterest));
            }
        }

		public IList<PointOfInterest> PointsOfInterest
		{
			get { return _pointsOfInterest; }

			set {
				_pointsOfInterest = value;
				RaisePropertyChanged(nameof(PointsOfInterest));
			}
		}

		public PointOfInterest SelectedPointOfInterest
		{
			get { return _selectedPointOfInterest; }

			set {
				_selectedPointOfInterest = value;
				RaisePropertyChanged(nameof(SelectedPointOfInterest));
				// Also makes the selected point the base-class reference for distance
				// calculations.
				ReferencePointOfInterestForDistanceCalculation = _selectedPointOfInterest;
			}
		}

        public PointOfInterest ClosestPointOfInterest
        {
            // Worked out on every read by scanning the filtered PointsOfInterest; null until a
            // location has been set.
            get { return HasCurrentLocationBeenSet ? _GetClosestPointOfInterestForLatitude(CurrentLocationLatitude, CurrentLocationLongitude) : null; }
        }

		public IList<Geolocation> GeolocationSearchResults
		{
			get { return _geolocationSearchResults; }

			set {
				_geolocationSearchResults = value;
				RaisePropertyChanged(nameof(GeolocationSearchResults));
			}
		}

        public MapFilterType FilterType
        {
            get { return _filterType; }

			set {
				_filterType = value;
				RaisePropertyChanged(nameof(FilterType));
			}
        }

        public bool IsLoading
        {
            get
            {
                // Both factors must be above 0 for the product to be, so a finished POI load with
                // no cash progress yet (1 × 0) reads as not loading.
                if (LoadingProgress > 0)
                {
                    // is true until loading process is at 100%
                    return LoadingProgress < 1;
                }
                return false;
            }
        }

        public float LoadingProgress
        {
            // Cash progress stays 0 until a cash-branch message arrives, so the product is 0 until
            // then.
            get { return PoiLoadingProgress * CashBranchesLoadingProgress; }
        }

        public float PreviousLoadingProgress
        {
            get { return _previousLoadingProgress; }

            // Set without notification; the two progress setters raise it afterwards.
            set { _previousLoadingProgress = value; }
        }

        public float PoiLoadingProgress
        {
            get { return _poiLoadingProgress; }

            set
            {
                // Captures the old product before the change. If the product falls, as when a new
                // load starts, PreviousLoadingProgress is reset to 0. Example with cash at 1: Poi
                // 1 → 0.01 gives Previous 0; then 0.01 → 1 gives Previous 0.01.
                float previousLoadingProgress = LoadingProgress;
                _poiLoadingProgress = value;
                PreviousLoadingProgress = previousLoadingProgress > LoadingProgress ? 0 : previousLoadingProgress;
                RaisePropertyChanged(nameof(PoiLoadingProgress));
                // The derived properties have no setters, so their change is raised here by
                // expression.
                RaisePropertyChanged(() => LoadingProgress);
                RaisePropertyChanged(() => PreviousLoadingProgress);
                RaisePropertyChanged(() => IsLoading);
            }
        }

        public float CashBranchesLoadingProgress
        {
            get { return _cashBranchesLoadingProgress; }

            set
            {
                // Same capture-and-compare steps as PoiLoadingProgress, applied to the cash
                // factor.
                float previousLoadingProgress = LoadingProgress;
                _cashBranchesLoadingProgress = value;
                PreviousLoadingProgress = previousLoadingProgress > LoadingProgress ? 0 : previousLoadingProgress;
                RaisePropertyChanged(nameof(CashBranchesLoadingProgress));
                RaisePropertyChanged(() => LoadingProgress);
                RaisePropertyChanged(() => PreviousLoadingProgress);
                RaisePropertyChanged(() => IsLoading);
            }
        }
        #endregion // Properties

        #region Bindings

        public IMvxCommand ShowFilterMenuCommand
        {
			// Each read creates a new command instance.
			get { return new MvxCommand(_ShowFilterMenu); }
        }

        public IMvxCommand SelectPointOfInterestCommand
        {
			get { return new MvxCommand<PointOfInterest>(_OnSelectPointOfInterest); }
        }

        public IMvxCommand SelectPointOfInterestInfoCommand
        {
			get { return new MvxCommand<PointOfInterest>(_OnSelectPointOfInterestInfo); }
        }

        public IMvxCommand DeselectPointOfInterestCommand
        {
			get { return new MvxCommand<PointOfInterest>(_OnDeselectPointOfInterest); }
        }

        public IMvxCommand FindGeolocationsForSearchStringCommand
        {
			get { return new MvxCommand<string>(_FindGeolocationsForSearchStringCommand); }
        }

        public IMvxCommand MakePhoneCallCommand
        {
            get { return new MvxCommand<PointOfInterest>(_MakePhoneCall); }
        }

        public IMvxCommand OpenSystemMapApplicationCommand
        {
            get { return new MvxCommand<PointOfInterest>(_OpenSystemMapApplication); }
        }

        #endregion // Bindings

        #region Public logic

        public override async Task UpdateCurrentLocation(double latitude, double longitude)
        {
            // Points are reloaded for a location change only while the map is following the user.
            await base.UpdateCurrentLocation(latitude, longitude);

            if (_currentMapCenterType == MapCenterType.UserLocation)
            {
                await _UpdatePointsOfInterestForLatitude(latitude, longitude);
            }
        }

        public override async Task UpdateMapViewRegion(double centerLatitude, double centerLongitude)
        {
            await base.UpdateMapViewRegion(centerLatitude, centerLongitude);
            // In UserLocation mode, needsMoreEntries forces a fetch regardless of distance. In the
            // other modes, the 100 m threshold decides.
            await _UpdatePointsOfInterestForLatitude(centerLatitude, centerLongitude, _currentMapCenterType == MapCenterType.UserLocation);
        }

        public async Task UpdateMapViewRegion(double centerLatitude, double centerLongitude, double latitudeDelta, double longitudeDelta)
        {
            await base.UpdateMapViewRegion(centerLatitude, centerLongitude);
            // Same steps as the two-argument overload above.
            await _UpdatePointsOfInterestForLatitude(centerLatitude, centerLongitude, _currentMapCenterType == MapCenterType.UserLocation);
        }

		public void UpdateForShowingUserLocation()
		{
			// These three methods only change the mode; the next location or region update acts on
			// it.
			_currentMapCenterType = MapCenterType.UserLocation;
		}

		public void UpdateForShowingSearchedGeoLocation()
		{
			_currentMapCenterType = MapCenterType.SearchedGeolocation;
		}

		public void UpdateForShowingMapRegion()
		{
			_currentMapCenterType = MapCenterType.MapRegion;
		}

		public PointOfInterest GetPointOfInterestAtLocation(double latitude, double longitude)
		{
			PointOfInterest poi = null;

			// Linear scan of the filtered list; returns the first match, or null when none match.
			foreach (PointOfInterest p in PointsOfInterest)
			{
				if(MathUtils.NearlyEqual(p.Latitude, latitude, double.Epsilon) && MathUtils.NearlyEqual(p.Longitude, longitude, double.Epsilon))
				{
					poi = p;
					break;
				}
			}

			return poi;
		}
        #endregion // Public logic

        #region Private logic

		private async Task _UpdatePointsOfInterestForLatitude(double latitude, double longitude, bool needsMoreEntries = false)
		{           
            // UserLocation measures from the base class's last location, while MapRegion and
            // SearchedGeolocation measure from the last request centre. Example: a centre 150 m
            // from the last request fetches; at 80 m without needsMoreEntries no fetch runs, but
            // the cash and filter steps below still do.
            if (_currentMapCenterType == MapCenterType.UserLocation || _currentMapCenterType == MapCenterType.SearchedGeolocation || _currentMapCenterType == MapCenterType.MapRegion)
            {
                double distance = _currentMapCenterType == MapCenterType.UserLocation ? _GetMapViewDistance(latitude, longitude) : _GetDistanceForCoord(latitude, longitude);

                // only if you moved a certain distance away, request new POI's
                if (distance > _mapEdgeRequestDistance || needsMoreEntries)
                {
                    // A small nonzero value makes IsLoading true, provided the cash factor is also
                    // above 0.
                    PoiLoadingProgress = 0.01f;

                    var nearbyPois = await _pointOfInterestDataService.GetClosestPointsOfInterest(latitude, longitude, NumberOfPointsOfInterestToLoadForMapRegion);
                    _UpdateAllPointsOfInterest(nearbyPois.ToList());

                    // The request centre is recorded only after the fetch returns; if it throws,
                    // progress stays at 0.01 and the exception propagates.
                    _latitudeForRequestedClosestPois = latitude;
                    _longitudeForRequestedClosestPois = longitude;
                    PoiLoadingProgress = 1;
                }
            }
            else if (_currentMapCenterType == MapCenterType.MapEdge)
            {
                PoiLoadingProgress = 0.01f;

                // if location hasn't been set, load first x pois
                if (!HasCurrentLocationBeenSet)
                {
                    var firstPois = await _pointOfInterestDataService.GetFirstPointsOfInterest(NumberOfPointsOfInterestToLoadForMapRegion);
                    _UpdateAllPointsOfInterest(firstPois.ToList());
                }
                else
                {
                    // Switches to UserLocation and recurses with needsMoreEntries true, so the
                    // inner call fetches closest points. The inner call also runs the cash-branch
                    // and filter steps, which then run again in this outer call.
                    _currentMapCenterType = MapCenterType.UserLocation;
                    await _UpdatePointsOfInterestForLatitude(latitude, longitude, true);
                }

                PoiLoadingProgress = 1;
            }

            if (FilterType == MapFilterType.All || FilterType == MapFilterType.DRAVAVANCashBranch)
            {
                // Skips the cash-branch load only when both coordinates are exactly 0, as in
                // Init's call.
                if (latitude != 0 || longitude != 0)
                {
                    // The helper takes longitude before latitude, matching the service call it
                    // wraps.
                    CashPointsOfInterest = await _BetterGetAllCashBranchesForLatitude(longitude, latitude, NumberOfCashBranchesToLoadForMapRegion);

                    if (FilterType == MapFilterType.DRAVAVANCashBranch)
                    {
                        PointsOfInterest = CashPointsOfInterest;
                    }
                }
            }

            // Runs on every path, so the visible list always reflects the current filter
            // afterwards.
            _ReceivedAllPointsOfInterest(FilterType);
		}

		private async Task<List<PointOfInterest>> _BetterGetAllCashBranchesForLatitude(double longitude, double latitude, int desiredBranchCount)
		{
            // If the slot is not free within 250 ms, no update runs and an empty list is returned,
            // which then replaces CashPointsOfInterest in the caller.
            bool hasLock = await _pointsOfInterestLoadLockSemaphoreSlim.WaitAsync(250);

			if (hasLock)
			{
				try
				{
					// Started and Finished messages reach _CashBranchesLoadingProgressUpdated
					// through the subscription made on appear.
					_messenger.Publish(new CashBranchesProgressUpdateMessage(this, CashBranchesUpdateState.Started));

                    return await _cashBranchesProcessService.UpdateCashBranches(longitude, latitude, desiredBranchCount, TanChallengeCallback);
				}
                catch (Exception e)
                {
                    // Failures are reported and then fall through to the empty list at the end.
                    _exceptionReportingService.ReportException(e);
                }
				finally
				{
                    if (hasLock)
                    {
                        _pointsOfInterestLoadLockSemaphoreSlim.Release();
                    }

                    // Published even after a failure, so cash progress still reaches its final
                    // state.
                    _messenger.Publish(new CashBranchesProgressUpdateMessage(this, CashBranchesUpdateState.Finished));
                }
			}

            return new List<PointOfInterest>();
		}


		private void _UpdateAllPointsOfInterest(List<PointOfInterest> pointsOfInterest)
		{
			AllPointsOfInterest = pointsOfInterest;
		}

        /// <summary>
        /// Gets the distance between client location and map center
        /// </summary>
        /// <returns>Distance in meter (m).</returns>
        private double _GetMapViewDistance(double newLat, double newLong)
        {
            // Square root of a squared distance in km, times 1000, gives metres; a squared value
            // of 0.0225 gives 0.15 km, or 150 m.
            return Math.Sqrt(_locationService.CalculateSquaredApproximateDistanceInKmBetween(LastLocationLatitude, LastLocationLongitude, newLat, newLong)) * 1000;
        }

        /// <summary>
        /// Gets the distance in meter (m)
        /// </summary>
        /// <returns>Distance in meter (m).</returns>
        private double _GetDistanceForCoord(double latitude, double longitude)
        {
            // Before the first completed request, this measures from 0,0.
            return Math.Sqrt(_locationService.CalculateSquaredApproximateDistanceInKmBetween(_latitudeForRequestedClosestPois, _longitudeForRequestedClosestPois, latitude, longitude)) * 1000;
        }

		private PointOfInterest _GetClosestPointOfInterestForLatitude(double latitude, double longitude)
		{
			PointOfInterest closestPoi = null;
			// Squared distances are enough for ordering. Ties keep the earlier point, and an empty
			// list returns null.
			double closestDistance = float.MaxValue;

			foreach (PointOfInterest poi in PointsOfInterest)
			{
				// Looping through the result set: calculating whether poi is closer than the currently known closest point
				double distance = _locationService.CalculateSquaredApproximateDistanceInKmBetween(latitude, longitude, poi.Latitude, poi.Longitude);
				if (distance < closestDistance)
				{
					closestDistance = distance;
					closestPoi = poi;
				}
			}

			return closestPoi;
		}

        private void _CashBranchesLoadingProgressUpdated(CashBranchesProgressUpdateMessage message)
        {
            float progress = (int) message.State;
            // A state with integer value k maps to 0.001 + k/(N-1), where N is the number of enum
            // members. With N = 3 and k = 1, that gives 0.501. The offset keeps a 0-valued state
            // above 0, so the product can show loading, and a state with value N-1 lands just
            // above 1, ending IsLoading.
            CashBranchesLoadingProgress = 0.001f + progress / (Enum.GetValues(typeof(CashBranchesUpdateState)).Length - 1);
        }

		private void _OnSelectPointOfInterest(PointOfInterest pointOfInterest)
		{
			// Android opens the detail view directly, while other platforms only set the
			// selection.
			if(Mvx.Resolve<INMDeviceInfoService>().Platform == NMPlatform.Android)
			{
                _cashBranchesProcessService.SetCurrentCashBranch(pointOfInterest);
                bool cashBranch = pointOfInterest.Type == PointOfInterestType.DRAVAVANCashBranch;

				// Cash branches are sent with id -1; any other point needs a non-null Id, since
				// Nullable.Value throws without one.
				ShowViewModel<PointOfInterestDetailViewModel>(new PointOfInterestDetailViewModel.Input {
					PointOfInterestId = cashBranch ? -1 : pointOfInterest.Id.Value,
					IsCashBranch = cashBranch,
					StoreId = pointOfInterest.StoreId,
					HasLocationBeenSet = HasCurrentLocationBeenSet
				});
			}
			else
			{
				SelectedPointOfInterest = pointOfInterest;
			}
		}

        private void _OnSelectPointOfInterestInfo(PointOfInterest pointOfInterest)
        {
            // Registers the point as the current cash branch before navigating, as the Android
            // selection path does.
            _cashBranchesProcessService.SetCurrentCashBranch(pointOfInterest);
            bool cashBranch = pointOfInterest.Type == PointOfInterestType.DRAVAVANCashBranch;

            ShowViewModel<PoiInfoViewModel>(new PoiInfoViewModel.Input()
            {
                Id = cashBranch ? -1 : pointOfInterest.Id.Value,
                StoreId = pointOfInterest.StoreId,
                CashBranch = cashBranch
            });
        }

        /// <summary>
        /// Hide bottom sheet, if there is a selected poi in the first view of the map
        /// </summary>
        private void _OnDeselectPointOfInterest(PointOfInterest pointOfInterest)
		{
            ChangePresentation(new CloseBottomSheetPresentationHint());
        }

		private async void _FindGeolocationsForSearchStringCommand(string stringToSearch)
		{
            // An empty search clears the results without calling the geocoder.
            if (stringToSearch.Length == 0)
            {
                GeolocationSearchResults = new List<Geolocation>();
                return;
            }

			try
			{
				GeolocationSearchResults = await _reverseGeocoderService.FindGeolocationsForSearchString(stringToSearch, CurrentMapCenterLatitude, CurrentMapCenterLongitude, _mapEdgeLatitude, _mapEdgeLongitude);
			}
			catch (Exception e)
			{
				// On failure the previous results stay in place.
				_exceptionReportingService.ReportException(e);
			}
		}

		private void _MakePhoneCall(PointOfInterest poi)
		{
			// A null point is ignored; the resource strings supply the alert's title, confirm and
			// dismiss texts.
			if (poi != null)
			{			    
                _phoneCallService.StartPhoneCall(poi.PhoneNumber, true, NMResources.GetString("pointofinterestmap_details_callAlert_Title"), poi.TextPhone, NMResources.GetString("pointofinterestmap_details_callAlert_ConfirmButton"), NMResources.GetString("pointofinterestmap_details_callAlert_DismissButton"));
            }
		}

        private void _OpenSystemMapApplication(PointOfInterest poi)
        {
            // Passes the point itself along with its coordinates.
            _openMapApplicationService.OpenSystemMapApplication(poi.Latitude, poi.Longitude, poi);
        }
        #endregion // Private logic
        #endregion // Methods
    }
}
