using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using System.Threading.Tasks;
using DDBAC.Net;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;

namespace NormeTo.Core
{
    /// <summary>
    /// XML marshalling class for client data order response transaction.
    /// </summary>
    class XKOLBClientDataOutputDoc
    {
        /// <summary>
        /// Gets or sets the xkolb element.
        /// </summary>
        /// <value>The <see cref="NormeTo.Core.XKOLBClientDataOutputDoc"/> element.</value>
        public XElement Xkolb { get; set; }
    }

    /// <summary>
    /// DDBAC messages service that deals with XKOLB related message creation.
    /// </summary>
    public partial class DDBACXKOLBService : IDDBACXKOLBService
    {
        /// <summary>
        /// The Iso 8601 date value format.
        /// </summary>
        private readonly DateTime _Iso8601DateOrigin = new DateTime(1970, 1, 1, 0, 0, 0);

        /// <summary>
        /// The Iso 8601 date format strings.
        /// </summary>
        private readonly string[] _dateFormatStrings =
            {
                "yyyy-MM-ddTHH:mm:ss.fffzzz",
                "yyyy-MM-ddTHH:mm:ss",
            };

        /// <summary>
        /// Contains the xkolb constant, default as XKOLB and for getting the order type.
        /// </summary>
        private const string XkolbAction = "XKOLB";

        /// <summary>
        /// Contains the iso 8859 constant.
        /// </summary>
        private const string EncodingIso88591 = "ISO-8859-1";

        /// <summary>
        /// The iso 8859-1 encoding.
        /// </summary>
        private readonly Encoding _iso88591Encoding;

        /// <summary>
        /// The DDBAC configuration service.
        /// </summary>
        private readonly IDDBACConfigurationService _ddbacConfigurationService;

        /// <summary>
        /// The telephone banking service.
        /// </summary>
        private readonly ITelephoneBankingRelatedDataDataService _telephoneBankingRelatedDataDataService;

        /// <summary>
        /// The card management service.
        /// </summary>
        private readonly ICardManagementDataService _cardManagementDataService;

        /// <summary>
        /// The card related data service.
        /// </summary>
        private readonly ICardRelatedDataDataService _cardRelatedDataDataService;

        /// <summary>
        /// Initializes a new instance of the <see cref="NormeTo.Core.DDBACXKOLBService"/> class.
        /// </summary>
        /// <param name="ddbacConfigurationService">DDBAC configuration service.</param>
        /// <param name="telephoneBankingRelatedDataDataService">Telephone banking related data service.</param>
        /// <param name="cardManagementDataService">Card management service.</param>
        /// <param name="cardRelatedDataDataService">Card related data service.</param>
        public DDBACXKOLBService(
            IDDBACConfigurationService ddbacConfigurationService,
            ITelephoneBankingRelatedDataDataService telephoneBankingRelatedDataDataService,
            ICardManagementDataService cardManagementDataService,
            ICardRelatedDataDataService cardRelatedDataDataService)
        {
            _ddbacConfigurationService = ddbacConfigurationService;
            _telephoneBankingRelatedDataDataService = telephoneBankingRelatedDataDataService;
            _cardManagementDataService = cardManagementDataService;
            _cardRelatedDataDataService = cardRelatedDataDataService;
            try
            {
                // Encoding.GetEncoding throws ArgumentException when the platform lacks this code
                // page. UTF-8 is then used both to decode responses and to encode requests, so
                // non-ASCII text changes bytes and byte lengths.
                _iso88591Encoding = Encoding.GetEncoding(EncodingIso88591);
            }
            catch (ArgumentException ax)
            {
                Mvx.TaggedWarning(XkolbAction, "Failed to get encoding {0}, using UTF8 as fallback.", EncodingIso88591, ax);
                _iso88591Encoding = Encoding.UTF8;
            }            
        }

        #region Create XKOLB batch transaction segment methods

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - Mobil.
        /// </summary>
        /// <returns>The XKOLB BACSegment task.</returns>
        public async Task<BACSegment> CreateXKOLBMobileOrder()
        {
            using (var segmentWebTransaction = new WebTransaction(XkolbAction, _ddbacConfigurationService))
            {
                var xkolbSegment = await segmentWebTransaction.CreateBatchTransactionSegment();
                xkolbSegment[XkolbAction](
                    new DEElement("execKey", "mobil"),
                    new DEElement("version", "1"),
                    new DEEncapsulation(xkolbSegment.SEQ,
                        new DEElement("inputDoc",
                            new DEElement("funcReference", "clientDataUI"),
                            new DEElement("execKey", "mobil"),
                            new DEElement("deviceClass", "MOBILE_PHONE"),
                            new DEElement("type", "hybrid"),
                            new DEElement("uiSizeClass", "medium")),
                        xkolbSegment.CRC));
                return xkolbSegment;
            }
        }

        /// <summary>
        /// Asynchronously creates the response batch transaction segment for XKOLB action.
        /// </summary>
        /// <returns>The XKOLB BACSegment task.</returns>
        public async Task<BACSegment> CreateXKOLBClientDataOrder()
        {
            using (var segmentWebTransaction = new WebTransaction(XkolbAction, _ddbacConfigurationService))
            {
                var xkolbSegment = await segmentWebTransaction.CreateBatchTransactionSegment();
                xkolbSegment[XkolbAction](
                    new DEBinary("FunktionsspezifischeDaten", Convert.ToBase64String(_iso88591Encoding.GetBytes("<xkolb><data><info></info></data></xkolb>")),
                                 new DEElement("lng", _iso88591Encoding.GetBytes("<xkolb><data><info></info></data></xkolb>").Length.ToString(CultureInfo.InvariantCulture)),
                                 new DEElement("enc", "BASE64")));
                return xkolbSegment;
            }
        }

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - ipcost.
        /// </summary>
        /// <returns>The XKOLB BACSegment task.</returns>
        public async Task<BACSegment> CreateXKOLBGetInstantPaymentCostOrder()
        {
            using (var segmentWebTransaction = new WebTransaction(XkolbAction, _ddbacConfigurationService))
            {
                var xkolbSegment = await segmentWebTransaction.CreateBatchTransactionSegment();
                xkolbSegment[XkolbAction](
                    new DEElement("execKey", "ipcost"),
                    new DEElement("version", "1"));
                return xkolbSegment;
            }
        }

        /// <summary>
        /// Asynchronously creates a get cash slips list batch transaction segment for the XKOLB action - slipList.
        /// </summary>
        /// <param name="createdFromDate">The cash slips destruction date from which the cash slips were created.</param>
        /// <param name="latestCreatedSlipsCount">The count for the latest created cash slips.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        public async Task<BACSegment> CreateXKOLBGetCashSlipsListOrder(DateTime? createdFromDate, int? latestCreatedSlipsCount)
        {
            using (var segmentWebTransaction = new WebTransaction(XkolbAction, _ddbacConfigurationService))
            {
                var xkolbSegment = await segmentWebTransaction.CreateBatchTransactionSegment();
                xkolbSegment[XkolbAction](
                    new DEElement("execKey", "slipList"),
                    new DEElement("version", "1.4"),
                    new DEEncapsulation(xkolbSegment.SEQ,
                        new DEElement("inputDoc",
                                      createdFromDate.HasValue ? new DEElement("createdfrom", WebUtility.UrlEncode(createdFromDate.Value.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz", CultureInfo.InvariantCulture))) : null,
                                      latestCreatedSlipsCount.HasValue ? new DEElement("nslips", latestCreatedSlipsCount.Value.ToString(CultureInfo.InvariantCulture)) : null),
                            xkolbSegment.CRC));
                return xkolbSegment;
            }
        }

        /// <summary>
        /// Asynchronously creates a get cash slip details batch transaction segment for the XKOLB action - tokendetails.
        /// </summary>
        /// <param name="slipId">The cash slip id.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        public async Task<BACSegment> CreateXKOLBGetCashSlipDetailsOrder(string slipId)
        {
            using (var segmentWebTransaction = new WebTransaction(XkolbAction, _ddbacConfigurationService))
            {
                var xkolbSegment = await segmentWebTransaction.CreateBatchTransactionSegment();
                xkolbSegment[XkolbAction](
                    new DEElement("execKey", "tokendetails"),
                    new DEElement("version", "1.3"),
                    new DEEncapsulation(xkolbSegment.SEQ,
                        new DEElement("inputDoc",
                            new DEElement("slipId", slipId)),
                            xkolbSegment.CRC));
                return xkolbSegment;
            }
        }

        /// <summary>
        /// Asynchronously creates a create cash payout batch transaction segment for the XKOLB action - ccashout.
        /// </summary>
        /// <param name="iban">The target IBAN without country code prefix.</param>
        /// <param name="amount">The amount.</param>
        /// <param name="currency">The currency.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        public async Task<BACSegment> CreateXKOLTCreateCashPayoutOrder(string iban, decimal amount, string currency)
        {
            using (var segmentWebTransaction = new WebTransaction(XkolbAction, _ddbacConfigurationService))
            {
                var xkolbSegment = await segmentWebTransaction.CreateBatchTransactionSegment();
                xkolbSegment[XkolbAction](
                    new DEElement("execKey", "ccashout"),
                    new DEElement("version", "1"),
                    new DEEncapsulation(xkolbSegment.SEQ,
                        new DEElement("inputDoc",
                            new DEElement("iban", WebUtility.UrlEncode(iban)),
                            new DEElement("amount", amount.ToString(CultureInfo.InvariantCulture)),
                            new DEElement("currency", WebUtility.UrlEncode(currency))),
                            xkolbSegment.CRC));
                return xkolbSegment;
            }
        }

        /// <summary>
        /// Asynchronously creates a create cash payment batch transaction segment for the XKOLB action - csdep.
        /// </summary>
        /// <param name="iban">The target IBAN without country code prefix.</param>
        /// <param name="amount">The amount.</param>
        /// <param name="currency">The currency.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        public async Task<BACSegment> CreateXKOLBCreateCashPaymentOrder(string iban, decimal amount, string currency)
        {
            using (var segmentWebTransaction = new WebTransaction(XkolbAction, _ddbacConfigurationService))
            {
                var xkolbSegment = await segmentWebTransaction.CreateBatchTransactionSegment();
                xkolbSegment[XkolbAction](
                    new DEElement("execKey", "csdep"),
                    new DEElement("version", "1"),
                    new DEEncapsulation(xkolbSegment.SEQ,
                        new DEElement("inputDoc",
                            new DEElement("targetIBAN", WebUtility.UrlEncode(iban)),
                            new DEElement("amount", amount.ToString(CultureInfo.InvariantCulture)),
                            new DEElement("currency", WebUtility.UrlEncode(currency))),
                            xkolbSegment.CRC));
                return xkolbSegment;
            }
        }

        /// <summary>
        /// Asynchronously creates a get cash branches within bounds batch transaction segment for the XKOLB action - atmlist.
        /// </summary>
        /// <param name="topLeftLatitude">The top left bounds latitude.</param>
        /// <param name="topLeftLongitude">The top left bounds longitude.</param>
        /// <param name="bottomRightLatitude">The bottom right bounds latitude.</param>
        /// <param name="bottomRightLongitude">The bottom right bounds longitude.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        public async Task<BACSegment> CreateXKOLBGetCashBranchesWithinBoundsOrder(double topLeftLatitude, double topLeftLongitude,
                                                                                  double bottomRightLatitude,
                                                                                  double bottomRightLongitude)
        {
            using (var segmentWebTransaction = new WebTransaction(XkolbAction, _ddbacConfigurationService))
            {
                var xkolbSegment = await segmentWebTransaction.CreateBatchTransactionSegment();
                xkolbSegment[XkolbAction](
                    new DEElement("execKey", "atmlist"),
                    new DEElement("version", "1"),
                    new DEEncapsulation(xkolbSegment.SEQ,
                        new DEElement("inputDoc",
                            new DEElement("top_left_latitude", topLeftLatitude.ToString(CultureInfo.InvariantCulture)),
                            new DEElement("top_left_longitude", topLeftLongitude.ToString(CultureInfo.InvariantCulture)),
                            new DEElement("bottom_right_latitude", bottomRightLatitude.ToString(CultureInfo.InvariantCulture)),
                            new DEElement("bottom_right_longitude", bottomRightLongitude.ToString(CultureInfo.InvariantCulture))),
                            xkolbSegment.CRC));
                return xkolbSegment;
            }
        }

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - status.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        /// <returns>The XKOLB BACSegment task.</returns>
        public async Task<BACSegment> CreateXKOLBTelephoneBankingStatusOrder(string deviceId)
        {
            using (var segmentWebTransaction = new WebTransaction(XkolbAction, _ddbacConfigurationService))
            {
                var xkolbSegment = await segmentWebTransaction.CreateBatchTransactionSegment();
                xkolbSegment[XkolbAction](
                    new DEElement("execKey", "status"),
                    new DEElement("version", "1"),
                    new DEEncapsulation(xkolbSegment.SEQ,
                        new DEElement("inputDoc",
                            new DEElement("deviceId", deviceId)),
                        xkolbSegment.CRC));
                return xkolbSegment;
            }
        }

        /// <summary>
        /// Asynchronously creates the batch transaction segment for XKOLB action - cards.
        /// </summary>
        /// <returns>The XKOLB BACSegment task.</returns>
        public async Task<BACSegment> CreateXKOLBCardsOrder()
        {
            using (var segmentWebTransaction = new WebTransaction(XkolbAction, _ddbacConfigurationService))
            {
                var xkolbSegment = await segmentWebTransaction.CreateBatchTransactionSegment();
                xkolbSegment[XkolbAction](
                    new DEElement("execKey", "cards"),
                    new DEElement("version", "1"),
                    new DEEncapsulation(xkolbSegment.SEQ,
                        new DEElement("inputDoc"),
                        xkolbSegment.CRC));
                return xkolbSegment;
            }
        }

        #endregion

        /// <summary>
        /// Asynchronously gets the XKOLB - Mobil's result.
        /// </summary>
        /// <param name="xkolbTransaction">The XKOLB batch transaction - Mobil.</param>
        /// <returns>XKOLB - Mobil's result task.</returns>
        public async Task<XKOLBMobileResult> GetXKOLBMobileResult(BACBatchTransaction xkolbTransaction)
        {
            // This reads data element index 0, while the other parsers use index 1. XDocument.Load
            // takes the encoding from the document itself, not from _iso88591Encoding. Nothing in
            // this method catches, so parse errors reach the caller.
            ArgAssertion.AssertArgumentIsNotNull(xkolbTransaction, "xkolbTransaction");

            XElement xkolbElement;
            using (var inputStream =
                new System.IO.MemoryStream(xkolbTransaction.ResponseSegments[0].GetDEBinary("FunktionsspezifischeDaten", 0)))
            {
                xkolbElement = XDocument.Load(inputStream).Element("xkolb");
            }
            var dataXmlElement = xkolbElement.Element("data");
            XKOLBClientDataOutputDoc outputDoc;
            using (var outputStream = new System.IO.MemoryStream())
            using (var writer = new System.IO.StreamWriter(outputStream))
            using (var reader = new System.IO.StreamReader(outputStream))
            {
                // The data element is written out as text and cut at the first literal "<xkolb>",
                // which drops the XML declaration and the data wrapper before deserialising. If
                // that tag carries attributes or inner whitespace, IndexOf returns -1 and
                // Substring throws ArgumentOutOfRangeException.
                dataXmlElement.Save(writer);
                writer.Flush();
                // The reader shares the writer's stream, so it must be rewound to see what was
                // written.
                outputStream.Position = 0;
                var tempXml = reader.ReadToEnd();
                outputDoc = Xml.SerializerExtensions.FromXml<XKOLBClientDataOutputDoc>(
                    tempXml.Substring(tempXml.IndexOf("<xkolb>", StringComparison.Ordinal)));
            }

            var customerElementsSummary = new List<XKOLBMobileResult.CustomerElementSummary>();
            var mobileSettingsElement = outputDoc.Xkolb.Element("mobileSettings");
            if (mobileSettingsElement != null)
            {
                // A customer without a number attribute throws. Convert.ToBoolean(null) gives
                // false for an absent value; only "true" or "false", in any case, are accepted,
                // and other text throws FormatException.
                foreach (var customerElement in mobileSettingsElement.Elements("customers").Elements("customer"))
                {
                    // Iterate on the customer element first.
                    var customerElementSummary = new XKOLBMobileResult.CustomerElementSummary
                    {
                        CustomerNumber = customerElement.Attribute("number").Value,
                        Active = Convert.ToBoolean(customerElement.GetAttributeValueOrDefault("active")),
                        Subscribed = Convert.ToBoolean(customerElement.GetAttributeValueOrDefault("subscribed"))
                    };

                    // Iterate on the config element that is part of the customer element.
                    var configElement = customerElement.Element("config");
                    if (configElement != null)
                    {
                        customerElementSummary.Service = configElement.GetAttributeValueOrDefault("service");
                        customerElementSummary.IOSBadgeMode = configElement.GetAttributeValueOrDefault("iosBadgeMode");
                    }

                    // At this point has to be inside the customers element loop because it has to constantly change in foreach loop.
                    customerElementsSummary.Add(customerElementSummary);
                }
            }
            
            // XKOLB call result with mapped properties from XML documents.
            var cashElement = outputDoc.Xkolb.Element("cash");
            var telephoneBankingElement = outputDoc.Xkolb.Element("telephoneBanking");
            var cardManagementElement = outputDoc.Xkolb.Element("cardManagement");
            // The IBAN lists are null when cash or its payout/payment child is missing, and empty
            // when that child has no iban. The flags are false when their element or attribute is
            // absent, because ?. yields null and Convert.ToBoolean(null) is false.
            return new XKOLBMobileResult
            {
                CustomerElementsSummary = customerElementsSummary,
                CashPayoutIbans = cashElement?.Element("payout")?.Elements("iban").Select(e => e.Value).ToList(),
                CashPaymentIbans = cashElement?.Element("payment")?.Elements("iban").Select(e => e.Value).ToList(),
                TelephoneBankingEnabled = Convert.ToBoolean(telephoneBankingElement?.GetAttributeValueOrDefault("enabled")),
                TelephoneBankingHighlighted = Convert.ToBoolean(telephoneBankingElement?.GetAttributeValueOrDefault("highlighted")),
                CardManagementEnabled = Convert.ToBoolean(cardManagementElement?.GetAttributeValueOrDefault("enabled")),
                CardManagementHighlighted = Convert.ToBoolean(cardManagementElement?.GetAttributeValueOrDefault("highlighted"))
            };
        }

		/// <summary>
		/// Only a transaction named exactly "xkolb_ipcost" (ordinal, case-sensitive) is read; any
		/// other gives an empty list. Errors are logged and never thrown, and accounts parsed
		/// before a failure stay in the result.
		/// </summary>
		public Task<IList<InstantPaymentCostInfo>> GetInstantPaymentCost(int bankContactId, BACBatchTransaction xkolbTransaction)
		{
			ArgAssertion.AssertArgumentIsNotNull(xkolbTransaction, "xkolbTransaction");

			IList<InstantPaymentCostInfo> result = new List<InstantPaymentCostInfo>();
			string accountId;
			string ipCostCurrency;
			decimal ipCostAmount;

            if (!xkolbTransaction.Name.Equals("xkolb_ipcost"))
            {
                return Task.FromResult(result);
            }

			try
			{
				byte[] responseSegmentBytes = xkolbTransaction.ResponseSegments[0]
					.GetDEBinary("FunktionsspezifischeDaten", 1);

				XDocument resultDoc = XDocument
					.Parse(_iso88591Encoding.GetString(responseSegmentBytes, 0, responseSegmentBytes.Length));

				foreach (XElement accountElement in
					resultDoc
						.Element("xkolb")
						.Element("data")
						.Element("konten")
						.Elements("konto")
						.ToArray())
				{
					accountId = accountElement.Attribute("value").Value;

					XElement ipCostElement = accountElement.Element("ipKosten");

					// A missing ipKosten element or currency attribute throws and ends the loop;
					// accounts already added are kept.
					ipCostCurrency = ipCostElement.Attribute("currency").Value;

					// An account whose amount does not parse, such as "n/a", is skipped without
					// failing the rest of the response.
					if (!decimal.TryParse(ipCostElement.Value, NumberStyles.Number, CultureInfo.InvariantCulture, out ipCostAmount))
					{
						continue;
					}

					result.Add(new InstantPaymentCostInfo(
						bankContactId,
						accountId,
						ipCostAmount,
						ipCostCurrency));
				}
			}
			catch (Exception ex)
			{
				string message = string.Format("Failed to get instant payment cost from {0}: {1}", "xkolbTransaction", ex.Message);
				Mvx.TaggedError(XkolbAction, message);
			}

			return Task.FromResult(result);
		}

        /// <summary>
        /// Reads customers from every XIOLB version 1 segment. One failing customer drops the rest
        /// of that segment, while entries added before it are kept and the error is only logged.
        /// </summary>
        public Task<IList<AddressData>> GetAddressData(BankContact bankContact, BACTransactions transactions)
		{
			ArgAssertion.AssertArgumentIsNotNull(transactions, "transactions");

			IList<AddressData> result = new List<AddressData>();

			foreach (BACTransaction transaction in transactions)
			{
				foreach (BACSegment segment in transaction.ResponseSegments)
				{
					if (!"XIOLB".Equals(segment.Type) || (1 != segment.Version))
					{
						continue;
					}

					AddressData addressData;

					try
					{
						byte[] contentBytes = segment.GetDEBinary("FunktionsspezifischeDaten", 1);


						foreach (XElement userElement in
							XDocument
								.Parse(_iso88591Encoding.GetString(contentBytes, 0, contentBytes.Length))
								.Element("xkolb")
								.Element("data")
								.Element("kunden")
								.Elements("kunde")
								.ToArray())
						{
							// DisplayName is used unless it is null; an empty DisplayName is kept
							// as is.
							addressData = new AddressData
							{
								BankContactId = bankContact.Id.Value,
								BankContactName = bankContact.DisplayName ?? bankContact.Name,
								CustomerId = userElement.Attribute("value").Value
							};

							// A missing adresse element throws for this customer; single missing
							// fields simply stay null.
							XElement addressElement = userElement.Element("adresse");

							addressData.Street = addressElement.Element("strasse")?.Value;
							addressData.StreetNr = addressElement.Element("hausnummer")?.Value;
							addressData.PostalCode = addressElement.Element("plz")?.Value;
							addressData.City = addressElement.Element("ort")?.Value;
                            addressData.EmailAddress = addressElement.Element("email")?.Value;

							foreach (XElement phoneNoElement in addressElement.Elements("telefon").ToArray())
							{
								XAttribute typeAttribute = phoneNoElement.Attribute("type");

								// Only the first telephone entry typed exactly "privat" is taken,
								// and untyped or other entries are ignored. PhoneNumber stays null
								// when none matches; string != compares values in C#.
								if ((null == typeAttribute) || ("privat" != typeAttribute.Value))
								{
									continue;
								}

								addressData.PhoneNumber = phoneNoElement.Value;

								break;
							}

							result.Add(addressData);
						}
					}
					catch (Exception ex)
					{
						string message = string.Format("Failed to get address data for transaction {0}: {1}", "transaction", ex.Message);
						Mvx.TaggedError(XkolbAction, message);
					}
				}
			}

			return Task.FromResult(result);
		}        
    }
}
