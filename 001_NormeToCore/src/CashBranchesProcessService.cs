/*
 * Finds cash-capable points of interest near a coordinate, using a small time-limited in-memory
 * cache, and holds a current branch selection. UpdateCashBranches first asks
 * GetBestMatchingCacheValue for a fresh nearby entry. On a miss it picks one bank contact in two
 * passes, gets its credentials, publishes a progress message, builds a bounding box around the
 * point and asks the cash backend for branches. It then stores the result through
 * UpdateCacheWithNewList. The cache list and the selected branch are instance state shared by
 * every call on the same instance.
 */
using System;
using System.Threading.Tasks;
using DDBAC.Net;
using DDBAC.Net.Services;
using System.Collections.Generic;
using System.Linq;

namespace NormeTo.Core
{
    public class CashBranchesProcessService : ICashBranchesProcessService
    {
        /// <summary>
        /// Size passed to GeoUtils.GetBoundingCoordinates for the search box around the requested
        /// point.
        /// </summary>
        private const double searchWidth = 7.5;

        private IBankContactDataService _bankContactDataService;
        private IAccountDataService _accountDataService;
        private ICredentialsService _credentialsService;
        private ICashBackendService _cashBackendService;
        private ISecurityFunctionService _securityFunctionService;
        private IDDBACContactProcessService _ddbacContactProcessService;
        private ILocationService _locationService;
        private MvvmCross.Plugins.Messenger.IMvxMessenger _messenger;

        /// <summary>
        /// Cached backend results, newest first: UpdateCacheWithNewList inserts at index 0 and
        /// trims from the end, and GetBestMatchingCacheValue drops expired entries before reading.
        /// </summary>
        private List<CacheEntry> _cacheList = new List<CacheEntry>();
        /// <summary>
        /// Branch chosen through SetCurrentCashBranch; it stays null until set and is independent
        /// of the cache.
        /// </summary>
        private PointOfInterest _selectedPointOfInterest = null;

        public CashBranchesProcessService(IBankContactDataService bankContactDataService, IAccountDataService accountDataService, ICredentialsService credentialsService, ICashBackendService cashBackendService, ISecurityFunctionService securityFunctionService, IDDBACContactProcessService ddbacContactProcessService, ILocationService locationService, MvvmCross.Plugins.Messenger.IMvxMessenger messenger)
        {
            _bankContactDataService = bankContactDataService;
            _accountDataService = accountDataService;
            _credentialsService = credentialsService;
            _cashBackendService = cashBackendService;
            _securityFunctionService = securityFunctionService;
            _ddbacContactProcessService = ddbacContactProcessService;
            _locationService = locationService;
            _messenger = messenger;
        }

        /// <summary>
        /// Returns the held selection whatever storeId is, so every store id gets the same branch,
        /// or null if none was set.
        /// </summary>
        public Task<PointOfInterest> GetCurrentCashBranch(string storeId)
        {
            return Task.FromResult(_selectedPointOfInterest);
        }

        /// <summary>
        /// Stores the selection and returns an already completed task.
        /// </summary>
        public Task SetCurrentCashBranch(PointOfInterest pointOfInterest)
        {
            _selectedPointOfInterest = pointOfInterest;
            return Task.FromResult(0);
        }

        public async Task<List<PointOfInterest>> UpdateCashBranches(double longitude, double latitude, int maxNumberOfPois, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
        {
            // A non-null hit is an unexpired entry within range, and its list is returned without
            // touching bank contacts or the backend.
            CacheEntry newCacheEntry = GetBestMatchingCacheValue(longitude, latitude);
            if (newCacheEntry != null)
            {
                return newCacheEntry.PointOfInterestList;
            }

            IList<BankContact> allBankContactList = await _bankContactDataService.GetBankContacts(false).ConfigureAwait(false);
            Credentials credentials = null;
            // Records per contact id whether any account allows cash payment or payout, so the
            // second pass does not reload accounts for contacts the first pass already checked.
            Dictionary<int, bool> decoupledPminBankContacts = new Dictionary<int, bool>();
            // First pass: take the first approved contact whose key uses the app password or that
            // has a stored PIN, and that passes the remaining checks.
            foreach (BankContact bankContact in allBankContactList)
            {
                if (!bankContact.Characteristics.IsApproved)
                {
                    continue;
                }

                if (!bankContact.Characteristics.IsAppPasswordUsedForKey && bankContact.Pin == null)
                {
                    continue;
                }

                // For PIN-based security methods the BAC contact is loaded to learn its security
                // function, and contacts whose function is blocked for their bank code are
                // skipped.
                if (SecurityMethodExtensionMethods.IsPinSecurityMethod(bankContact.Characteristics.SecurityMethod))
                {
                    BACContact bacContact = await _ddbacContactProcessService.GetBACContact(bankContact, true, false, false).ConfigureAwait(false);
                    if (_securityFunctionService.ShouldBlockSecurityFunction(bankContact.BankCode, bacContact.SecurityFunction))
                    {
                        continue;
                    }
                }

                bool hasCashAccount;
                if (!decoupledPminBankContacts.TryGetValue(bankContact.Id.Value, out hasCashAccount))
                {
                    IList<Account> accounts = await _accountDataService.GetAccountsByBankContactId(bankContact.Id.Value);
                    hasCashAccount = accounts.Any(account => account.Characteristics.CanBeUsedForCashPayment || account.Characteristics.CanBeUsedForCashPayout);
                    decoupledPminBankContacts[bankContact.Id.Value] = hasCashAccount;
                }

                if (!hasCashAccount)
                {
                    continue;
                }

                credentials = await _credentialsService.GetCredentialsForBankContact(bankContact, false).ConfigureAwait(false);
                // Stops at the first qualifying contact; later contacts are not examined.
                break;
            }

            // Second pass repeats the checks without the app-password or stored-PIN requirement,
            // so a contact lacking both can still be picked; it also runs if the first pass got
            // null credentials back.
            if (credentials == null)
            {
                foreach (BankContact bankContact in allBankContactList)
                {
                    if (!bankContact.Characteristics.IsApproved)
                    {
                        continue;
                    }

                    if (SecurityMethodExtensionMethods.IsPinSecurityMethod(bankContact.Characteristics.SecurityMethod))
                    {
                        BACContact bacContact = await _ddbacContactProcessService.GetBACContact(bankContact, true, false, false).ConfigureAwait(false);
                        if (_securityFunctionService.ShouldBlockSecurityFunction(bankContact.BankCode, bacContact.SecurityFunction))
                        {
                            continue;
                        }
                    }

                    bool hasCashAccount;
                    if (!decoupledPminBankContacts.TryGetValue(bankContact.Id.Value, out hasCashAccount))
                    {
                        IList<Account> accounts = await _accountDataService.GetAccountsByBankContactId(bankContact.Id.Value);
                        hasCashAccount = accounts.Any(account => account.Characteristics.CanBeUsedForCashPayment || account.Characteristics.CanBeUsedForCashPayout);
                        decoupledPminBankContacts[bankContact.Id.Value] = hasCashAccount;
                    }

                    if (!hasCashAccount)
                    {
                        continue;
                    }

                    credentials = await _credentialsService.GetCredentialsForBankContact(bankContact, false).ConfigureAwait(false);
                    break;
                }
            }

            // No usable contact: an empty list is returned and nothing is cached, so the next call
            // searches again.
            if (credentials == null)
            {
                return new List<PointOfInterest>();
            }

            // Published only once credentials exist, just before the backend query.
            _messenger.Publish<CashBranchesProgressUpdateMessage>(new CashBranchesProgressUpdateMessage(this, CashBranchesUpdateState.BankContactFound));

            double northEastLatitude;
            double northEastLongitude;
            double southWestLatitude;
            double southWestLongitude;

            // The four corners computed here bound the backend query below.
            GeoUtils.GetBoundingCoordinates(longitude, latitude, searchWidth, out northEastLatitude, out northEastLongitude, out southWestLongitude, out southWestLatitude);

            List<PointOfInterest> newPointOfInterestList = await _cashBackendService.GetCashBranches(credentials, southWestLatitude, northEastLatitude, southWestLongitude, northEastLongitude, maxNumberOfPois, challengeResponseCallback);

            // The result is cached under the requested coordinate, not the box, so later calls
            // near this point reuse it for ten minutes.
            UpdateCacheWithNewList(longitude, latitude, newPointOfInterestList);

            return newPointOfInterestList;
        }

        /// <summary>
        /// Returns the nearest unexpired entry whose distance value from the location service is at
        /// most 6, or null when the cache is empty or nothing is close enough.
        /// </summary>
        private CacheEntry GetBestMatchingCacheValue(double longitude, double latitude)
        {
            const int maxDistanceInKm = 6;

            // Purging first means expired entries can never be returned and do not count toward
            // the size limit in UpdateCacheWithNewList, which only runs after this method on a
            // miss.
            _cacheList.RemoveAll(entry => entry.ExpirationDate <= DateTime.UtcNow);

            CacheEntry bestMatch = null;
            double bestDistance = double.MaxValue;

            foreach (CacheEntry entry in _cacheList)
            {
                double localDistance = _locationService.CalculateSquaredApproximateDistanceInKmBetween(entry.Latitude, entry.Longitude, latitude, longitude);
                // The strict comparison keeps the earlier, newer entry on equal distances.
                // Example: entries with values 4 and 2 pick the second; a lone entry at 7 yields
                // null.
                if (localDistance < bestDistance && localDistance <= maxDistanceInKm)
                {
                    bestDistance = localDistance;
                    bestMatch = entry;
                }
            }

            return bestMatch;
        }

        /// <summary>
        /// Keeps at most five entries: with five present, the last and oldest inserted one is
        /// dropped before the new entry goes to the front, so a sixth result replaces the oldest.
        /// </summary>
        private void UpdateCacheWithNewList(double longitude, double latitude, List<PointOfInterest> newList)
        {
            const int maxCacheListSize = 5;
            const int lifetimeInSeconds = 60 * 10; // 10 minutes

            if (_cacheList.Count >= maxCacheListSize)
            {
                _cacheList.Remove(_cacheList.Last());
            }

            // Expiry is ten minutes from now in UTC, matching the UtcNow check in
            // GetBestMatchingCacheValue.
            CacheEntry newCacheEntry = new CacheEntry()
            {
                PointOfInterestList = newList,
                ExpirationDate = DateTime.UtcNow.AddSeconds(lifetimeInSeconds),
                Longitude = longitude,
                Latitude = latitude
            };

            _cacheList.Insert(0, newCacheEntry);
        }

        /// <summary>
        /// Plain holder for one cached backend result, the coordinate it was requested for and its
        /// UTC expiry time.
        /// </summary>
        private class CacheEntry
        {
            List<PointOfInterest> _pointOfInterestList;
            public List<PointOfInterest> PointOfInterestList
            {
                get { return _pointOfInterestList; }
                set { _pointOfInterestList = value; }
            }

            DateTime _expirationDate;
            public DateTime ExpirationDate
            {
                get { return _expirationDate; }
                set { _expirationDate = value; }
            }

            double _latitude;
            public double Latitude
            {
                get { return _latitude; }
                set { _latitude = value; }
            }

            double _longitude;
            public double Longitude
            {
                get { return _longitude; }
                set { _longitude = value; }
            }
        }
    }
}
