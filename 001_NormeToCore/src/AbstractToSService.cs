/*
 * Reads the terms-of-service version from a fetched info text and tracks whether the user has
 * accepted it. Each public call fetches the info text again by the id given at construction and
 * pulls a version number from its meta tag. Checking or accepting then loads the app usage data
 * record. Subclasses decide how acceptance is read from or written to that record.
 */
using System;
using System.Threading.Tasks;
using System.Text.RegularExpressions;

namespace NormeTo.Core
{
    public abstract class AbstractToSService
    {
        /// <summary>
        /// Captures the digits of a tag such as meta name="version" content="3", yielding "3"; only
        /// the first match is used.
        /// </summary>
        private readonly Regex versionFinder = new Regex("meta\\s*name=\"version\"\\s*content=\"([0-9]+)\"");

        private readonly IWebserviceResourcesProcessService webserviceResourcesProcessService;
        private readonly IAppUsageDataDataService appUsageDataDataService;
        private readonly string infoTextId;

        public AbstractToSService(IWebserviceResourcesProcessService webserviceResourcesProcessService, IAppUsageDataDataService appUsageDataDataService, string infoTextId)
        {
            this.webserviceResourcesProcessService = webserviceResourcesProcessService;
            this.appUsageDataDataService = appUsageDataDataService;
            this.infoTextId = infoTextId;
        }

        public async Task<Tuple<InfoText, int>> GetCurrentToS()
        {
            var infoText = await this.GetInfoText();
            // A missing or unparsable version is reported as 0 rather than null.
            var version = this.GetVersionFromInfoText(infoText?.Content) ?? 0;

            return new Tuple<InfoText, int>(infoText, version);
        }


        public async Task<bool> HasAcceptedCurrentToS()
        {
            var infoText = await this.GetInfoText();
            var version = this.GetVersionFromInfoText(infoText?.Content);

            // Without a readable version nothing can count as accepted, so the usage data is never
            // loaded.
            if(!version.HasValue)
            {
                return false;
            }

            var usageData = await this.appUsageDataDataService.GetOrCreateAppUsageData();

            return this.CheckAppUsageData(usageData, version.Value);
        }

        public virtual async Task AcceptCurrentToS(int version)
        {
            var infoText = await this.GetInfoText();
            var currentVersion = this.GetVersionFromInfoText(infoText.Content) ?? 0;

            // Acceptance is rejected unless the caller passes the version served now; content with
            // no version counts as 0 here.
            if(version == currentVersion)
            {
                var usageData = await this.appUsageDataDataService.GetOrCreateAppUsageData();

                this.CheckAndUpdateAppUsageData(usageData, version);

                // Saves the record after the subclass has changed it; without this the acceptance
                // is lost.
                await this.appUsageDataDataService.InsertOrReplace(usageData);
            }
            else
            {
                throw new Exception($"Failed to accept ToS: version = {version} != {currentVersion} = currentVersion.");
            }
        }

        private Task<InfoText> GetInfoText()
        {
            return this.webserviceResourcesProcessService.GetInfoText(this.infoTextId);
        }

        private int? GetVersionFromInfoText(string infoTextContent)
        {
            if(string.IsNullOrEmpty(infoTextContent))
            {
                return null;
            }

            var match = this.versionFinder.Match(infoTextContent);

            if(match.Groups[1].Success)
            {
                var number = 0;

                // Digit strings too large for an int fail to parse and give null.
                if(int.TryParse(match.Groups[1].Value, out number))
                {
                    return number;
                }
                else
                {
                    return null;
                }
            }

            return null;
        }

        protected abstract bool CheckAppUsageData(AppUsageData data, int currentVersion);
        protected abstract void CheckAndUpdateAppUsageData(AppUsageData appUsageData, int version);
    }
}
