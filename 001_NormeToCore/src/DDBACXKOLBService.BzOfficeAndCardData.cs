/*
 * Builds requests for XKOLB functions and passes them to the shared DoXkolbFunction helper,
 * returning the BACSegment each call yields. The store and device-status lookups first read the
 * application name and version from _appInfo, then wrap their inputs in XML and pass both with a
 * function code. The payment-slip and card-data calls pass only codes and plain values. No state
 * is kept between calls.
 */
using System;
using System.Xml.Linq;
using System.Threading.Tasks;
using DDBAC.Net;
using DDBAC.Net.FinTS;
using System.Globalization;

namespace NormeTo.Core
{
    /// <summary>
    /// XKOLB Service Wrapper Service für BankingOnline Apps.
    /// </summary>
    public partial class DDBACXKOLBService : IDDBACXKOLBService
    {
        /// <summary>
        /// Ermittle die Barzahlen-Filialen im angegebenen Kartenausschnitt
        /// </summary>
        async Task<BACSegment> IDDBACXKOLBService.GetBzOfficeData(double topLeftLatitude, double topLeftLongitude, double bottomRightLatitude, double bottomRightLongitude)
        {
            string applicationName = await _appInfo.GetApplicationNameForXKOLB().ConfigureAwait(false);
            string applicationVersion = await _appInfo.GetApplicationVersionForDDBAC().ConfigureAwait(false);

            // Invariant culture keeps the decimal point fixed, so 52.5 becomes "52.5" rather than
            // "52,5" under a German culture.
            XElement elementTopLeftLatitude = new XElement("topLeftLatitude", new XText(topLeftLatitude.ToString(CultureInfo.InvariantCulture)));
            XElement elementTopLeftLongitude = new XElement("topLeftLongitude", new XText(topLeftLongitude.ToString(CultureInfo.InvariantCulture)));
            XElement elementBottomRightLatitude = new XElement("bottomRightLatitude", new XText(bottomRightLatitude.ToString(CultureInfo.InvariantCulture)));
            XElement elementBottomRightLongitude = new XElement("bottomRightLongitude", new XText(bottomRightLongitude.ToString(CultureInfo.InvariantCulture)));

            // Nests the four corners as search/withinBounds, with top-left latitude and longitude
            // before bottom-right.
            XElement elementSearch = new XElement("search",
                                         new XElement("withinBounds",
                                                      elementTopLeftLatitude, elementTopLeftLongitude, elementBottomRightLatitude, elementBottomRightLongitude
                                                     )
                                        );

            // Since the method is async yet returns this call's result unawaited, this overload
            // yields a BACSegment directly.
            return this.DoXkolbFunction("BARZAHLEN_STORES", applicationName, applicationVersion, elementSearch);
        }

        /// <summary>
        /// Get Bz Payment Bar Code.
        /// </summary>
        async Task<BACSegment> IDDBACXKOLBService.GetBzPaymentBarCode(string customerId, decimal amount, string currencyCode)
        {
            // Unlike the store lookup, this overload takes the customer, amount and currency as
            // separate arguments, not as XML.
            return await this.DoXkolbFunction("PAYMENT", "BARZAHLEN_PAYMENT_SLIP", customerId, amount, currencyCode, false);
        }

        /// <summary>
        /// Get the TB status for the given device.
        /// </summary>
        public async Task<BACSegment> GetTBStatus(string deviceName)
        {
            string applicationName = await _appInfo.GetApplicationNameForXKOLB().ConfigureAwait(false);
            string applicationVersion = await _appInfo.GetApplicationVersionForDDBAC().ConfigureAwait(false);

            // XText escapes any XML-special characters in the device name.
            XElement elementDeviceName = new XElement("device_id", 
                                            new XText(deviceName));

            return DoXkolbFunction("TB_STATUS", applicationName, applicationVersion, elementDeviceName);
        }

        /// <summary>
        /// Hole Kartendaten.
        /// </summary>
        public async Task<BACSegment> GetCardData()
        {
            // Only the function code is passed here, with no application name, version or payload.
            return await this.DoXkolbFunction("GET_KARTENDATEN");
        }
    }
}
