/*
 * Supplies point-of-interest data from the DDBAC backend, using the BACServices object that the
 * inherited GetBacServices provides. GetLastUpdateDate runs a resource update and reports the
 * last-update time of the "locations_32" resource. GetAllPointsOfInterest loads the location
 * content for "32" and maps each BACLocation to a PointOfInterest. Both public methods run their
 * private worker on the thread pool through Task.Run and await the unwrapped result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DDBAC.Net.Services;
using MvvmCross.Platform;

namespace NormeTo.Core
{
    public class DDBACPointOfInterestBackendService : AbstractDDBACService, IPointOfInterestBackendService
    {
        /// <summary>
        /// All dependencies go unchanged to the base class, which keeps them; this class declares
        /// no fields of its own.
        /// </summary>
        public DDBACPointOfInterestBackendService(
            IConfigurationService configurationService, 
            IDDBACContactProcessService ddbacContactProcessService,
            IDDBACSecurityService ddbacSecurityService,
            IReachabilityService reachabilityService,
            ISettingsDataService settingsDataService,
            IDDBACDialogService ddbacDialogService,
            IDataContainerService dataContainerService,
            ISecurityFunctionService securityFunctionService,
            IAppLockService appLockService) : base(
                configurationService, 
                ddbacContactProcessService,
                ddbacSecurityService,
                reachabilityService,
                settingsDataService,
                ddbacDialogService,
                dataContainerService,
                securityFunctionService,
                appLockService)
        {
        }

        #region IPointOfInterestBackendService

        /// <summary>
        /// Calling this also starts a resource update on the backend, so it is not a read-only
        /// query; it returns DateTime.MinValue when the resource is missing or has no date.
        /// </summary>
        public async Task<DateTime> GetLastUpdateDate()
        {
            return await Task.Run(() => this.UpdatePointsOfInterestDataSet());
        }

        public async Task<IList<PointOfInterest>> GetAllPointsOfInterest()
        {
            return await Task.Run(() => this.GetPointsOfInterestFromDataSet());
        }

        #endregion

        #region private convenience methods

        /// <summary>
        /// Only the three listed codes map to specific types; any other string, including null,
        /// falls through the switch to CashPoint.
        /// </summary>
        private PointOfInterestType ConvertPointOfInterestType(string DDBACType) 
        {
            switch (DDBACType) 
            {
                case "34":
                    return PointOfInterestType.BrivetroBank;
                case "31":
                    return PointOfInterestType.DravavanBank;
                case "30":
                    return PointOfInterestType.DravavanCashPoint;
            }

            return PointOfInterestType.CashPoint;
        }

        private async Task<DateTime> UpdatePointsOfInterestDataSet() 
        {
            // A default DateTime is DateTime.MinValue, which is the result when no updated
            // resource matches.
            DateTime updateBegin = new DateTime();

            // Load the services
            BACServices bacServices = await this.GetBacServices();

            foreach (var item in (await bacServices.Resources.UpdateAsync()))
            {
                // The name is lowercased with the current culture before the comparison, so
                // "LOCATIONS_32" also matches.
                if (item.Name.ToLower().Equals("locations_32")) 
                {
                    var lastUpdate = item.LastUpdate;
                    if (lastUpdate.HasValue)
                        updateBegin = lastUpdate.Value;
                    else
                        updateBegin = new DateTime();
                    // The search stops at the first match, so a later resource with the same name
                    // is ignored.
                    break;
                }
            }

            return updateBegin;
        }

        private async Task<List<PointOfInterest>> GetPointsOfInterestFromDataSet()
        {
            // Load the services
            BACServices bacServices = await this.GetBacServices();

            // Load remote content
            List<BACLocation> locations = await bacServices.Locations.LoadContentAsync("32", 0d, 0d, 0d, 0d);

            // Prepare the point of interest list
            List<PointOfInterest>  pointOfInterestList = new List<PointOfInterest>();

            // Add points of interest from dataset
            foreach (BACLocation location in locations)
            {
                PointOfInterest pointOfInterest = new PointOfInterest();
                pointOfInterest.Type = ConvertPointOfInterestType(location.Type);
                pointOfInterest.Name = location.Name;
                pointOfInterest.Longitude = location.Long;
                pointOfInterest.Latitude = location.Lat;
                pointOfInterest.Address = location.Address;
                pointOfInterest.PhoneNumber = location.Phone;
                // The text fields go through UnescapeEscapedNewlines before display, while names,
                // address, phone and email are copied as they are.
                pointOfInterest.OpeningTimes = location.Open.UnescapeEscapedNewlines();
                // Each item reads DateTime.UtcNow on its own, so items in one batch can differ by
                // the time the loop takes.
                pointOfInterest.DateOfLastSync = DateTime.UtcNow;
                pointOfInterest.AdviceHours = location.Advicehours.UnescapeEscapedNewlines();
                pointOfInterest.Email = location.Email;
                pointOfInterest.Equipment = location.TextEquipment.UnescapeEscapedNewlines();
                pointOfInterest.Details = location.Details.UnescapeEscapedNewlines();
                pointOfInterest.TextPhone = location.TextPhone.UnescapeEscapedNewlines();
                // A boolean flag that the backend leaves null becomes false, so "unknown" and "no"
                // look the same to callers.
                pointOfInterest.DisabilityAccess = location.DisabilityAccess ?? default(bool);
                pointOfInterest.HasPrinter = location.Printer ?? default(bool);
                pointOfInterest.CanDeposit = location.CashDeposit ?? default(bool);
                pointOfInterest.CanDispense = location.CashDispenser ?? default(bool);
                pointOfInterest.HasWlan = location.Wlan ?? default(bool);
                pointOfInterestList.Add(pointOfInterest);
            }

            // The list has one entry per loaded location, in backend order, and is empty when no
            // locations come back.
            return pointOfInterestList;
        }

        #endregion
    }
}
