/*
 * Handles cash terms of service through the shared base, registered with the key
 * "CashTermsOfService". It decides from stored usage data whether the accepted version is current
 * and records a new acceptance. It also issues one-time navigation tokens: random GUID strings
 * kept in memory per instance, which a later call consumes so each token passes the check only
 * once.
 */
using System;
using System.Collections.Generic;

namespace NormeTo.Core
{
    public class CashToSService : AbstractToSService, ICashToSService
    {
        readonly ISet<String> _navigationTokens;

        public CashToSService(IWebserviceResourcesProcessService webserviceResourcesProcessService,
                              IAppUsageDataDataService appUsageDataDataService)
            : base(webserviceResourcesProcessService, appUsageDataDataService, "CashTermsOfService")
        {
            _navigationTokens = new HashSet<string>();
        }

        protected override bool CheckAppUsageData(AppUsageData data, int currentVersion)
        {
            // Both a date and a version must be stored, and then, for example, accepted version 3
            // passes for current version 3 but not for 4.
            if (!data.AcceptedCashToSDate.HasValue) return false;
            if (!data.AcceptedCashToSVersion.HasValue) return false;
            return data.AcceptedCashToSVersion.Value >= currentVersion;
        }

        protected override void CheckAndUpdateAppUsageData(AppUsageData appUsageData, int version)
        {
            // A stored version is never lowered, and the acceptance date is local time.
            if (appUsageData.AcceptedCashToSVersion.HasValue && appUsageData.AcceptedCashToSVersion.Value >= version) return;
            appUsageData.AcceptedCashToSVersion = version;
            appUsageData.AcceptedCashToSDate = DateTime.Now;
        }

        public string AddNavigationToken()
        {
            var newToken = Guid.NewGuid().ToString();
            _navigationTokens.Add(newToken);
            return newToken;
        }

        public bool GetAndClearNavigationToken(string token)
        {
            if (string.IsNullOrEmpty(token)) return false;

            if (_navigationTokens.Contains(token))
            {
                _navigationTokens.Remove(token);
                return true;
            }

            return false;
        }
    }
}
