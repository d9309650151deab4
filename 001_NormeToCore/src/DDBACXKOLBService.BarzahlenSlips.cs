/*
 * Builds XKOLB order segments for Barzahlen slip operations. The two query methods first await the
 * application name and version from the configuration service, then build an XML payload and hand
 * all three to CreateXKOLBOrder with a fixed order type. SearchBarzahlenSlips assembles a search
 * element from optional filters, GetBarzahlenSlipDetails sends a single slip id, and
 * DDBACStornoReversal passes its arguments straight to CreateXKOLBTelephoneBankingSetupOrder.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Xml.Linq;
using DDBAC.Net;

namespace NormeTo.Core
{
    public partial class DDBACXKOLBService : IDDBACXKOLBService
    {
        public async Task<BACSegment> SearchBarzahlenSlips(DateTime? createdMin,
            int? latestCreatedSlipsCount)
        {
            // These filters are locals set to null, so only the two parameters can produce child
            // elements in the search payload.
            string state = null;
            DateTime? createdMax = null;
            DateTime? validUntilMin = null;
            DateTime? validUntilMax = null;
            decimal? amountMin = null;
            decimal? amountMax = null;
            string currency = null;
            DateTime? paymentTimestampMin = null;
            DateTime? paymentTimestampMax = null;
            string slipType = null;
            string transactionId = null;

            // Both configuration values are awaited before any XML is built; ConfigureAwait(false)
            // lets the method resume without the captured synchronization context.
            string applicationName = await _ddbacConfigurationService.GetApplicationNameForXKOLB().ConfigureAwait(false);
            string applicationVersion = await _ddbacConfigurationService.GetApplicationVersionForDDBAC().ConfigureAwait(false);

            XElement stateElement = null;
            if (state != null)
            {
                stateElement = new XElement("state", new XText(state));
            }

            XElement createdMinElement = null;
            if (createdMin != null)
            {
                // The invariant sortable pattern writes year-month-day, a literal T, then
                // hours-minutes-seconds, with no fractional seconds and no time zone, so the
                // DateTime's Kind is not carried into the text.
                createdMinElement = new XElement("createdMin", new XText(((DateTime)createdMin)
                    .ToString(CultureInfo.InvariantCulture.DateTimeFormat.SortableDateTimePattern)));
            }

            XElement createdMaxElement = null;
            if (createdMax != null)
            {
                createdMaxElement = new XElement("createdMax", new XText(((DateTime)createdMax)
                    .ToString(CultureInfo.InvariantCulture.DateTimeFormat.SortableDateTimePattern)));
            }

            XElement validUntilMinElement = null;
            if (validUntilMin != null)
            {
                validUntilMinElement = new XElement("validUntilMin", new XText(((DateTime)validUntilMin)
                    .ToString(CultureInfo.InvariantCulture.DateTimeFormat.SortableDateTimePattern)));
            }

            XElement validUntilMaxElement = null;
            if (validUntilMax != null)
            {
                validUntilMaxElement = new XElement("validUntilMax", new XText(((DateTime)validUntilMax)
                    .ToString(CultureInfo.InvariantCulture.DateTimeFormat.SortableDateTimePattern)));
            }

            XElement amountMinElement = null;
            if (amountMin != null)
            {
                // Unlike the dates, decimal ToString() uses the current culture, so 12.5 becomes
                // "12,5" under a culture with a comma decimal separator.
                amountMinElement = new XElement("amountMin", new XText(((decimal)amountMin).ToString()));
            }

            XElement amountMaxElement = null;
            if (amountMax != null)
            {
                amountMaxElement = new XElement("amountMax", new XText(((decimal)amountMax).ToString()));
            }

            XElement currencyElement = null;
            // Currency and transactionId are skipped when empty as well as when null, while state
            // and slipType are checked only for null, so an empty string there still yields an
            // empty element.
            if (!String.IsNullOrEmpty(currency))
            {
                currencyElement = new XElement("currency", new XText(currency));
            }

            XElement paymentTimestampMinElement = null;
            if (paymentTimestampMin != null)
            {
                paymentTimestampMinElement = new XElement("paymentTimestampMin", new XText(((DateTime)paymentTimestampMin)
                    .ToString(CultureInfo.InvariantCulture.DateTimeFormat.SortableDateTimePattern)));
            }

            XElement paymentTimestampMaxElement = null;
            if (paymentTimestampMax != null)
            {
                paymentTimestampMaxElement = new XElement("paymentTimestampMax", new XText(((DateTime)paymentTimestampMax)
                    .ToString(CultureInfo.InvariantCulture.DateTimeFormat.SortableDateTimePattern)));
            }

            XElement slipTypeElement = null;
            if (slipType != null)
            {
                slipTypeElement = new XElement("slipType", new XText(slipType));
            }

            XElement transactionIdElement = null;
            if (!String.IsNullOrEmpty(transactionId))
            {
                transactionIdElement = new XElement("transactionId", new XText(transactionId));
            }

            XElement latestCreatedSlipsCountElement = null;
            if (latestCreatedSlipsCount != null)
            {
                latestCreatedSlipsCountElement = new XElement("latestCreatedSlipsCount", new XText(((int)latestCreatedSlipsCount).ToString()));
            }

            // XElement ignores null content, so each absent filter adds no child, and the
            // remaining children keep this order; createdMin plus a count of 10 yields a search
            // element holding createdMin, then latestCreatedSlipsCount with text 10.
            var xml = new XElement("search",
                stateElement,
                createdMinElement,
                createdMaxElement,
                validUntilMinElement,
                validUntilMaxElement,
                amountMinElement,
                amountMaxElement,
                currencyElement,
                paymentTimestampMinElement,
                paymentTimestampMaxElement,
                slipTypeElement,
                transactionIdElement,
                latestCreatedSlipsCountElement);

            // The order type string selects the operation; the same name and version pattern is
            // used for the detail request below.
            return this.CreateXKOLBOrder("BARZAHLEN_SLIPS_LIST", applicationName, applicationVersion, xml);
        }

        public async Task<BACSegment> GetBarzahlenSlipDetails(string slipId)
        {
            string applicationName = await _ddbacConfigurationService.GetApplicationNameForXKOLB().ConfigureAwait(false);
            string applicationVersion = await _ddbacConfigurationService.GetApplicationVersionForDDBAC().ConfigureAwait(false);

            // The slip id becomes the root element itself rather than a child of search; a null
            // slipId makes the XText constructor throw ArgumentNullException.
            var xml = new XElement("slipId", new XText(slipId));

            return this.CreateXKOLBOrder("BARZAHLEN_SLIP_DETAIL", applicationName, applicationVersion, xml);

        }

        /// <summary>
        /// Reads no configuration here: it forwards the fixed order names PAYOUT and
        /// BARZAHLEN_PAYOUT_SLIP, the caller's logical path, amount and Verwendungszweck text, plus
        /// a constant true flag, and returns the helper's segment unchanged.
        /// </summary>
        public async Task<BACSegment> DDBACStornoReversal(
            string logicalPath,
            decimal amount,
            string verwendungszweck)
        {
            return await CreateXKOLBTelephoneBankingSetupOrder("PAYOUT", "BARZAHLEN_PAYOUT_SLIP", logicalPath, amount, verwendungszweck, true);
        }
    }
}
