/*
 * Builds XKOLB request segments and parses XKOLB response segments into telephone-banking
 * one-time-password parameters and card lists. The request methods either await configuration
 * values and pass them to CreateXKOLBOrder, or hand a key to LoadOverview. The parsing methods
 * walk the response segments of the given transactions and read the binary data element
 * "FunktionsspezifischeDaten". They decode it with _iso88591Encoding and read the XML under the
 * "xkolb" root. Parsing runs synchronously, and results are wrapped in completed tasks. Card
 * parsing logs and skips a segment that fails, while OTP parsing throws on the first failure.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

using DDBAC.Net;
using DDBAC.Net.FinTS;

using MvvmCross.Platform;

using QuasaDex.Core;

#endregion

namespace NormeTo.Core
{
	/// <summary>
	/// This class provides XKOLB specific DDBAC services
	/// </summary>
	public partial class DDBACXKOLBService : IDDBACXKOLBService
	{
		#region IDDBACXKOLBService implementation

		/// <summary>
		/// Gets the ip costs.
		/// </summary>
		/// <returns>The ip costs.</returns>
		public async Task<BACSegment> GetIPCosts ()
		{
			// The name and the version are awaited one after the other before the order is built;
			// ConfigureAwait(false) lets each continuation run off the captured context.
			var applicationName = await _ddbacConfigurationService.GetApplicationNameForXKOLB().ConfigureAwait(false);
			var applicationVersion = await _ddbacConfigurationService.GetApplicationVersionForDDBAC().ConfigureAwait(false);
			// The last argument is passed as null for this order.
			return CreateXKOLBOrder ("GETDATA#IPKOSTEN", applicationName, applicationVersion, null);
		}

		/// <summary>
		/// Gets the customer address.
		/// </summary>
		/// <returns>The customer address.</returns>
		public async Task<BACSegment> GetCustomerAddress ()
		{
			return await LoadOverview ("GETDATA#KUNDENADRESSDATEN");
		}

		/// <summary>
		/// Gets the mobile data.
		/// </summary>
		/// <returns>The mobile data.</returns>
		public async Task<BACSegment> GetMobileData ()
		{
			return await LoadOverview ("mobile");
		}

		/// <summary>
		/// Gets the telephone banking one time password parameters.
		/// </summary>
		/// <returns>The telephone banking one time password parameters.</returns>
		/// <param name="transactions">DDBAC segment transactions.</param>
		public Task<TelephoneBankingOneTimePasswordParameters> GetTelephoneBankingOneTimePasswordParameters (BACTransactions transactions)
		{
			ArgAssertion.AssertArgumentIsNotNull (transactions, "transactions",
				"/Users/developer/Desktop/normeto-v3.6.3.0/NormeTo.Core/Classes/DDBAC/Services/Implementations/DDBACXKOLBService.cs", "GetTelephoneBankingOneTimePasswordParameters", 851);

			// One result object is filled by every segment in turn, so when several segments
			// parse, the values from the last one remain. With no segments, it is returned with
			// default values.
			var result = new TelephoneBankingOneTimePasswordParameters ();

			foreach (var transaction in transactions) {
				foreach (var segment in transaction.ResponseSegments) {
					try {
						var dataBytes = segment.GetDEBinary("FunktionsspezifischeDaten", 1);
						// The bytes are decoded with _iso88591Encoding into text before XML
						// parsing, so text that is not well-formed XML throws here and goes to the
						// catch.
						XDocument document = XDocument.Parse (_iso88591Encoding.GetString(dataBytes, 0, dataBytes.Length));

						// If the xkolb, tb_id or otp element is missing, Element returns null and
						// the next member access throws, which also ends in the catch.
						var telephoneBankingId = document.Element ("xkolb").Element ("tb_id").Value;
						result.TelephoneBankingId = telephoneBankingId;

						var otp = document.Element ("xkolb").Element ("otp");
						// The seed must be valid Base64, and validity_period_ms and length must
						// parse as int; otherwise the catch is reached.
						result.Seed = System.Convert.FromBase64String(otp.Element ("seed").Value);
						result.Algorithm = otp.Element ("algorithm").Value;
						result.ValidityPeriodMS = int.Parse (otp.Element ("validity_period_ms").Value);
						result.Length = int.Parse (otp.Element ("length").Value);
					} catch (Exception exception) {
						var text = string.Format(
							"Failed to get Telephone Banking Create Account for transaction {0}: {1}", "transaction", exception.Message);
						Mvx.TaggedError("XKOLB", text);
						// The original exception is only logged, and the thrown exception does not
						// carry it.
						throw new TelephoneBankingInitialisationFailedException();
					}
				}
			}

			return Task.FromResult<TelephoneBankingOneTimePasswordParameters>(result);
		}

		/// <summary>
		/// Gets the xkolb cards.
		/// </summary>
		/// <returns>The cards.</returns>
		/// <param name="transactions">DDBAC segment transactions</param>
		public Task<List<Card>> GetCards (
			BACTransactions transactions)
		{
			ArgAssertion.AssertArgumentIsNotNull (transactions, "transactions",
				"/Users/developer/Desktop/normeto-v3.6.3.0/NormeTo.Core/Classes/DDBAC/Services/Implementations/DDBACXKOLBService.cs", "GetCards", 885);

			// Stays null when there are no segments or every segment fails; each successful parse
			// replaces it, so the last parseable segment wins.
			List<Card> result = null;

			foreach (var transaction in transactions) {
				foreach (var segment in transaction.ResponseSegments) {
					try {
						// A segment that fails to parse is logged and skipped, and the loop
						// continues with the next one.
						result = this.ParseCards (segment);
					} catch (Exception exception) {
						var text = string.Format("Failed to get Cards for transaction {0}: {1}", "transaction", exception.Message);
						Mvx.TaggedError("XKOLB", text);
					}
				}
			}

			return Task.FromResult(result);
		}

		/// <summary>
		/// Gets the xkolb cards.
		/// </summary>
		/// <returns>The cards.</returns>
		/// <param name="transaction">DDBAC batch transaction</param>
		public Task<List<Card>> GetCards (
			BACBatchTransaction transaction)
		{
			ArgAssertion.AssertArgumentIsNotNull (transaction, "transaction",
				"/Users/developer/Desktop/normeto-v3.6.3.0/NormeTo.Core/Classes/DDBAC/Services/Implementations/DDBACXKOLBService.cs", "GetCards", 908);

			List<Card> result = null;

			// Follows the same last-wins, log-and-skip rule as the overload above, over the
			// segments of a single batch transaction.
			foreach (var meg in transaction.ResponseSegments) {
				try {
					result = this.ParseCards (meg);
				} catch (Exception exception) {
					var text = string.Format("Failed to get Cards for transaction {0}: {1}", "transaction", exception.Message);
					Mvx.TaggedError("XKOLB", text);
				}
			}

			return Task.FromResult(result);
		}

		#endregion

		#region private

		/// <summary>
		/// Builds one Card from each card element under xkolb/cards. An empty cards element yields
		/// an empty list, while a missing xkolb or cards element throws to the caller.
		/// </summary>
		private List<Card> ParseCards (BACSegment segment)
		{
			byte[] data = segment.GetDEBinary ("FunktionsspezifischeDaten", 1);
			var xml = XDocument.Parse (_iso88591Encoding.GetString (data, 0, data.Length));
			var cardsEl = xml.Element ("xkolb").Element ("cards").Elements ("card");
			return (from rt in cardsEl select new Card (rt)).ToList();
		}

		#endregion
	}
}
