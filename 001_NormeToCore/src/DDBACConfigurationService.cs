/*
 * Gives the DDBAC library the product name and version it reports, and hands out the app name and
 * version strings as completed tasks. ConfigureDDBAC does its work synchronously before returning.
 * The session setup builds a resource key from the device platform and turns the version code into
 * a number before passing both to BACBanking.
 */
using DDBAC.Net;
using MvvmCross.Platform;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Misc.Core.Version;
using QuasaDex.Network.Core;
using QuasaDex.Resources.Core;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public class DDBACConfigurationService : IDDBACConfigurationService
    #region DDBAC configuration
    {
        /// <summary>
        /// Tag under which the configuration trace is written.
        /// </summary>
        private const string DDBACLogTag = "DDBAC";

        private readonly INMVersionService m_versionService;
        private readonly INMDeviceInfoService m_deviceInfoService;
    
        public DDBACConfigurationService(INMVersionService versionService, INMDeviceInfoService deviceInfoService)
        {
            m_versionService = versionService;
            m_deviceInfoService = deviceInfoService;
        }
    
        public Task ConfigureDDBAC()
        {
            ConfigureDDBACSession();
            return Task.FromResult(true);
        }
    
        public Task<string> GetApplicationNameForDDBAC()
        {
            return Task.FromResult(NMResources.GetString("app_name"));
        }
    
        public Task<string> GetApplicationNameForXKOLB()
        {
            return Task.FromResult(NMResources.GetString("app_name_xkolb"));
        }
    
        public Task<string> GetApplicationVersionForDDBAC()
        {
            return Task.FromResult(m_versionService.CurrentVersionName);
        }
    
        #region DDBAC session
    
        private void ConfigureDDBACSession()
        {
            // On Android the resource key becomes "app_name_hbci_Android", on iOS
            // "app_name_hbci_iOS", and on any other platform plain "app_name_hbci".
            string appPlatformName = m_deviceInfoService.Platform == NMPlatform.iOS ? "_iOS" : m_deviceInfoService.Platform == NMPlatform.Android ? "_Android" : "";
            string appNameForDDBAC = NMResources.GetString("app_name_hbci" + appPlatformName);
            int appVersionCode = 0;
            // A missing or non-numeric version code falls back to 0.
            if (!int.TryParse(m_versionService.CurrentVersionCode, out appVersionCode))
            {
                appVersionCode = 0;
            }
            // The version is passed as the parsed integer's text, so a code of "0042" is reported
            // as "42".
            BACBanking.SetProductNameAndVersion(appNameForDDBAC, appVersionCode.ToString());
            Mvx.TaggedTrace(DDBACLogTag, "Configured DDBAC with app-name '{0}' and version-code '{1}'", appNameForDDBAC, appVersionCode);
        }
    
        #endregion
    }
    #endregion
}
