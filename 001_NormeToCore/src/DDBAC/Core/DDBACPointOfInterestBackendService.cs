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
            DateTime updateBegin = new DateTime();

            // Load the services
            BACServices bacServices = await this.GetBacServices();

            foreach (var item in (await bacServices.Resources.UpdateAsync()))
            {
                if (item.Name.ToLower().Equals("locations_32")) 
                {
                    var ub = item.LastUpdate;
                    if (ub.HasValue)
                        updateBegin = ub.Value;
                    else
                        updateBegin = new DateTime();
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
            foreach (BACLocation BACLocation in locations)
            {
                PointOfInterest pof = new PointOfInterest();
                pof.Type = ConvertPointOfInterestType(BACLocation.Type);
                pof.Name = BACLocation.Name;
                pof.Longitude = BACLocation.Long;
                pof.Latitude = BACLocation.Lat;
                pof.Address = BACLocation.Address;
                pof.PhoneNumber = BACLocation.Phone;
                pof.OpeningTimes = BACLocation.Open.UnescapeEscapedNewlines();
                pof.DateOfLastSync = DateTime.UtcNow;
                pof.AdviceHours = BACLocation.Advicehours.UnescapeEscapedNewlines();
                pof.Email = BACLocation.Email;
                pof.Equipment = BACLocation.TextEquipment.UnescapeEscapedNewlines();
                pof.Details = BACLocation.Details.UnescapeEscapedNewlines();
                pof.TextPhone = BACLocation.TextPhone.UnescapeEscapedNewlines();
                pof.DisabilityAccess = BACLocation.DisabilityAccess ?? default(bool);
                pof.HasPrinter = BACLocation.Printer ?? default(bool);
                pof.CanDeposit = BACLocation.CashDeposit ?? default(bool);
                pof.CanDispense = BACLocation.CashDispenser ?? default(bool);
                pof.HasWlan = BACLocation.Wlan ?? default(bool);
                pointOfInterestList.Add(pof);
            }

            return pointOfInterestList;
        }

        #endregion
    }
}
