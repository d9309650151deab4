/*
 * Builds outgoing banking segments and reads incoming ones whose "FunktionsspezifischeDaten"
 * binary element carries an XML document rooted at "xkolb". Outgoing orders wrap a "func" element,
 * with an id attribute and an optional data set, into that XML. The XML is encoded as UTF-8 into
 * the segment, next to the Funktion, Clientname and Clientversion fields. Incoming segments are
 * decoded with the shared ISO-8859-1 encoding field, then mapped either to cash-branch points of
 * interest or to a telephone banking status with its topics. Small helpers turn optional text
 * values into nullable dates and minute counts.
 */
namespace NormeTo.Core
{
	using DDBAC.Net;
	using System;
	using System.Collections.Generic;
	using System.Net.Http;
	using System.Text;
	using System.Threading.Tasks;
	using System.Xml.Linq;
	#region docxy 10160
	using System.Runtime.CompilerServices;
	using MvvmCross.Platform;
	using System.Globalization;
	#endregion

	#region docxy 10133
	public partial class DDBACXKOLBService : IDDBACXKOLBService
	#endregion
	{
		#region docxy 10134
		/// <summary>
		/// Stores are counted across every transaction and segment, and the method returns as soon
		/// as the count reaches maxNumberOfPois. For example, with a maximum of 2 and a first
		/// segment of 3 stores, the list holds 2 entries. A maximum of 0 or less still yields one
		/// store, because the check runs after each add.
		/// </summary>
		public Task<List<PointOfInterest>> GetCashBranches(BACTransactions transactions, int maxNumberOfPois)
		{
			#region docxy 4052
			ArgAssertion.AssertArgumentIsNotNull(transactions, nameof(transactions));
			#endregion
			var oStoresList = new List<PointOfInterest>();
			int iStoreCounter = 0;

			foreach (BACTransaction oTransaction in transactions)
			{
				foreach (BACSegment oSegment in oTransaction.ResponseSegments)
				{
					if (!"XIOLB".Equals(oSegment.Type) || 1 != oSegment.Version) continue;
					// The try covers one segment at a time, so a bad segment is logged and
					// skipped. Stores already added from that segment before the failure stay in
					// the list.
					try
					{
						#region docxy 10159
						byte[] oDEBinary = oSegment.GetDEBinary("FunktionsspezifischeDaten", 1);
						#endregion
						#region docxy 10255
						// A missing "xkolb" or "stores" element makes the Element chain throw
						// NullReferenceException, which the catch below handles.
						foreach (XElement oStoreResult in XDocument.Parse(_iso88591Encoding.GetString(oDEBinary, 0, oDEBinary.Length)).Element("xkolb").Element("stores").Elements("store"))
						#endregion
						{
							#region docxy 10261
							#region docxy 10259
							var oStore = new PointOfInterest();
							oStore.Type = PointOfInterestType.DRAVAVANCashBranch;
							#endregion
							oStore.Name = oStoreResult.Element("title")?.Value;
							oStore.Email = null; //not defined
							// Longitude and latitude are required: without them .Value throws. The
							// invariant culture makes "8.5" parse with a dot whatever the device
							// culture is.
							oStore.Longitude = double.Parse(oStoreResult.Element("longitude").Value, CultureInfo.InvariantCulture);
							oStore.Latitude = double.Parse(oStoreResult.Element("latitude").Value, CultureInfo.InvariantCulture);
							// Missing parts become empty strings in the concatenation. For
							// example, "Main St 1", "12345" and "Town" give "Main St 1, 12345
							// Town", while none at all gives ",  ".
							oStore.Address = oStoreResult.Element("streetAndNo")?.Value + ", " + oStoreResult.Element("zipcode")?.Value
											+ " " + oStoreResult.Element("city")?.Value;
							oStore.PhoneNumber = oStoreResult.Element("phone")?.Value;
							oStore.OpeningTimes = oStoreResult.Element("openingHours")?.Value;
							oStore.AdviceHours = null; //not defined
							oStore.Equipment = null; //not defined
							oStore.Details = null; //not defined
							oStore.TextPhone = null; //not defined
							oStore.CanDeposit = false;
							oStore.CanDispense = false;
							oStore.HasPrinter = false;
							oStore.HasWlan = false;
							oStore.DisabilityAccess = false;
							oStore.StoreId = oStoreResult.Element("storeId")?.Value;
							oStore.LogoUrl = oStoreResult.Element("logoThumbnailUrl")?.Value;
							// A missing or non-numeric value becomes null rather than throwing.
							oStore.MinutesUntilClose = ParseMinutesUntilClose(oStoreResult.Element("minutesUntilClose")?.Value);
							#endregion
							oStore.DateOfLastSync = DateTime.Now;
							oStoresList.Add(oStore);

							if (++iStoreCounter >= maxNumberOfPois)
							{
								return Task.FromResult(oStoresList);
							}
						}
					}
					catch (Exception eExc)
					{
						Mvx.TaggedError("XKOLB", string.Format("Failed to get cash branches for transaction {0}: {1}", "transaction", eExc.Message));
					}
				}
			}

			return Task.FromResult(oStoresList);
		}
		#endregion

		#region docxy 10135
		/// <summary>
		/// Topics are read only when a "status" element exists. Otherwise response.status keeps its
		/// old value and Topics becomes an empty list. Exceptions from missing mandatory elements,
		/// or from bool.Parse on values other than true/false, reach the caller.
		/// </summary>
		private void ReadStatusAndTopicsFromXKOLBResponse(TelephoneBankingStatus response, BACSegment xkolbSegment)
		{
			var topics = new List<TelephoneBankingStatusTopic>();
			#region docxy 10157
			byte[] responseDataSetAsByteArray = xkolbSegment.GetDEBinary("FunktionsspezifischeDaten", 1);
			var xdocument = XDocument.Parse(_iso88591Encoding.GetString(responseDataSetAsByteArray, 0, responseDataSetAsByteArray.Length));
			#endregion
			#region docxy 10273
			XElement volbStatus = xdocument.Element("xkolb").Element("status");
			#endregion
			string statusText;
			if (null != volbStatus)
			{
				#region docxy 10270
				statusText = volbStatus.Value;
				#endregion
				#region docxy 10256
				// Once status is present, a "topics" element is mandatory.
				foreach (var oTopicElement in xdocument.Element("xkolb").Element("topics").Elements("topic"))
				{
					#region docxy 10269
					var topic = new TelephoneBankingStatusTopic() { TopicId = oTopicElement.Element("topic_id").Value };
					topic.Name = oTopicElement.Element("name")?.Value;
					topic.Number = oTopicElement.Element("number").Value;
					topic.Info = oTopicElement.Element("info")?.Value;
					topic.ServiceId = oTopicElement.Element("service_id").Value;
					topic.RequiredCallRecording = bool.Parse(oTopicElement.Element("call_recording").Value);
					topic.RequiredSchufaConsent = bool.Parse(oTopicElement.Element("schufa_consent").Value);
					topics.Add(topic);
					#endregion
				}
				#endregion
			}
			else
			{
				statusText = null;
			}
			if (null != statusText)
			{
				// Enum.Parse ignores case, but an empty or unknown name throws ArgumentException.
				// An element with no text gives "" here, not null.
				response.status = (TelephoneBankingSetupStatus)Enum.Parse(typeof(TelephoneBankingSetupStatus), statusText, true);
			}
			response.Topics = topics;
		}
		#endregion

		#region docxy 10136
		/// <summary>
		/// Sends a "store" order with an empty List data set as the segment's string form. The
		/// HttpClient is disposed after the post completes, and the returned segment is built here,
		/// not from the reply.
		/// </summary>
		private async Task<BACSegment> LoadOverview(string clientVersion)
		{
			BACSegment oStoreOrderSegment = CreateXKOLBOrder("store", "YOUR_CLIENT_NAME", clientVersion, new XElement("List"));

			using (var oHttpClient = new HttpClient())
			{
				HttpResponseMessage oStoresListResult = await oHttpClient.PostAsync("https://api.maps.example/getxmlv2.php", new StringContent(oStoreOrderSegment.ToString()));

				return new BACSegment("XIKOLB", 1);
			}
		}
		#endregion

		#region docxy 10137
		/// <summary>
		/// For functionId "otp" and &lt;List&gt;&lt;DeviceID&gt;d&lt;/DeviceID&gt;&lt;/List&gt;,
		/// the XML is &lt;xkolb&gt;&lt;func
		/// id="otp"&gt;&lt;List&gt;&lt;DeviceID&gt;d&lt;/DeviceID&gt;&lt;/List&gt;&lt;/func&gt;&lt;/xkolb&gt;.
		/// A null data set leaves func holding only its id attribute.
		/// </summary>
		private BACSegment CreateXKOLBOrder(string functionId, string clientName, string clientVersion, XElement functionSpecificDataSet = null)
		{
			var functionElement = new XElement("func", new XAttribute("id", functionId), functionSpecificDataSet);
			var xdocument = new XDocument(new XElement("xkolb", functionElement));
			var commonDataSegment = new BACSegment("XKOLB", 1);
			#region docxy 10165
			commonDataSegment["Funktion", 1] = functionId;
			commonDataSegment.SetDEBinary("FunktionsspezifischeDaten", 1, Encoding.UTF8.GetBytes(xdocument.ToString()));
			commonDataSegment["Clientname", 1] = clientName;
			commonDataSegment["Clientversion", 1] = clientVersion;
			#endregion
			return commonDataSegment;
		}
		#endregion

		#region docxy 10138
		/// <summary>
		/// Same XML shape as CreateXKOLBOrder, but the segment type is XKOLT.
		/// </summary>
		private BACSegment CreateXKOLBTAnswerOrder(string functionId, string clientName, string clientVersion, XElement functionSpecificDataSet = null)
		{
			var functionElement = new XElement("func", new XAttribute("id", functionId), functionSpecificDataSet);
			var xdocument = new XDocument(new XElement("xkolb", functionElement));
			var commonDataSegment = new BACSegment("XKOLT", 1);
			#region docxy 10166
			commonDataSegment["Funktion", 1] = functionId;
			commonDataSegment.SetDEBinary("FunktionsspezifischeDaten", 1, Encoding.UTF8.GetBytes(xdocument.ToString()));
			commonDataSegment["Clientname", 1] = clientName;
			commonDataSegment["Clientversion", 1] = clientVersion;
			#endregion
			return commonDataSegment;
		}
		#endregion

		#region docxy 10139
		/// <summary>
		/// For example, serviceId 12, confirmation "A1" and isSetup true give
		/// &lt;List&gt;&lt;TxId&gt;A1&lt;/TxId&gt;&lt;ServiceId&gt;12&lt;/ServiceId&gt;&lt;IsSetup&gt;true&lt;/IsSetup&gt;&lt;/List&gt;.
		/// The work runs synchronously, so the task is already complete.
		/// </summary>
		private async Task<BACSegment> CreateXKOLBTelephoneBankingSetupOrder(string functionId, string clientName, string clientVersion, decimal serviceId, string confirmationNumber, bool isSetup)
		{
			var oTXml = new XElement("TxId", confirmationNumber);
			var oSXml = new XElement("ServiceId", serviceId);
			var oIXml = new XElement("IsSetup", isSetup);
			return CreateXKOLBTAnswerOrder(functionId, clientName, clientVersion, new XElement("List", oTXml, oSXml, oIXml));
		}
		#endregion

		/// <summary>
		/// Null or empty input gives null. Text matching none of _dateFormatStrings throws
		/// FormatException, and a date at or before _Iso8601DateOrigin also gives null.
		/// </summary>
		private DateTime? ParseDateTime(string sDateTime)
		{
			DateTime? oResult;
			if (string.IsNullOrEmpty(sDateTime))
				return null;

			DateTime oParsedDateTime = DateTime.ParseExact(sDateTime, _dateFormatStrings, CultureInfo.InvariantCulture, DateTimeStyles.None);
			if (oParsedDateTime <= _Iso8601DateOrigin)
				return null;
			oResult = oParsedDateTime;
			return oResult;
		}

		/// <summary>
		/// "45" gives 45, while "" or "abc" give null. int.TryParse also accepts surrounding
		/// whitespace and a sign, so " -5 " gives -5.
		/// </summary>
		private int? ParseMinutesUntilClose(string sMinutesUntilClose)
		{
			int? oMinutes;
			if (string.IsNullOrEmpty(sMinutesUntilClose))
				return null;

			if (!int.TryParse(sMinutesUntilClose, out int oResult))
				return null;
			oMinutes = oResult;
			return oMinutes;
		}

		#region docxy 10140
		/// <summary>
		/// Only builds the "otp" order carrying the device id with client version "3.6.3"; sending
		/// it is left to the caller.
		/// </summary>
		public async Task<BACSegment> CreateXKOLBTelephoneBankingOneTimePasswordParametersOrder(string deviceId)
		#endregion
		{
			var xkolbOrderSegment = CreateXKOLBOrder("otp", "YOUR_CLIENT_NAME", "3.6.3", new XElement("List", new XElement("DeviceID", deviceId)));

			return xkolbOrderSegment;
		}
	}
}
