/*
 * Adds extension methods to BACMessage that classify a response. HasUnderlyingStatusCode checks
 * the message acknowledgement first, then each signature's header acknowledgement. The other three
 * methods test ResultDisplayString against regular expressions that the static constructor builds
 * once and all calls share.
 */
using System.Text.RegularExpressions;
using DDBAC.Net;

namespace NormeTo.Core
{
	public static class BACMessageExtensionMethods
	{
		#region Fields

		static readonly Regex _signatureErrorRegex;
		static readonly Regex _customerIdErrorRegex;
		static readonly Regex _serverTimeoutRegex;

		#endregion

		#region Constructors

		/// <summary>
		/// Each pattern puts .* between its words, so the words must appear in that order within a
		/// single line of the display string, with any text between them.
		/// </summary>
		static BACMessageExtensionMethods ()
		{
			_signatureErrorRegex = new Regex (@".*Dialog.*abgebrochen.*Signatur.*falsch.*");
			_customerIdErrorRegex = new Regex (@".*Dialog.*abgebrochen.*Kundensystem-ID.*ungültig.*");
			_serverTimeoutRegex = new Regex (@".*melden.*Sie.*sich.*erneut.*an.*");
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Determines if the acknowledgement of this message or any (of possibly many) of its message signatures has the given status code.
		/// </summary>
		/// <returns><c>true</c> if this instance has any status code the specified message statusCode; otherwise, <c>false</c>.</returns>
		public static bool HasUnderlyingStatusCode(this BACMessage message, int statusCode)
		{
			// A null message yields false instead of throwing.
			if (message == null)
				return false;

			// A match on the acknowledgement returns at once, so the signatures are not scanned.
			if (message.Acknowledgement.HasStatusCode (statusCode))
				return true;

			// With null or empty signatures, only the acknowledgement could have matched, so the
			// answer is false.
			if (message.Signatures == null || message.Signatures.Count == 0)
				return false;

			using (var enumerator = message.Signatures.GetEnumerator ()) {
				var aHasStatus = false;

				// The loop stops at the first signature header acknowledgement with the code: with
				// three signatures where the second matches, the third is never inspected.
				while (enumerator.MoveNext ()) {
					if (enumerator.Current.SignatureHeaderAcknowledgement.HasStatusCode (statusCode)) {
						aHasStatus = true;
						break;
					}
				}

				return aHasStatus;
			}
		}

		public static bool ResultDisplayStringProbablyReportsSignatureError(this BACMessage bacMessage)
		{
			// bacMessage and its ResultDisplayString must be non-null, because Regex.IsMatch
			// throws ArgumentNullException on a null input string.
			return _signatureErrorRegex.IsMatch (bacMessage.ResultDisplayString);
		}

		public static bool ResultDisplayStringProbablyReportsCustomerIdError(this BACMessage bacMessage)
		{
			return _customerIdErrorRegex.IsMatch (bacMessage.ResultDisplayString);
		}

		public static bool ResultDisplayStringProbablyReportsServerTimeout(this BACMessage bacMessage)
		{
			return _serverTimeoutRegex.IsMatch (bacMessage.ResultDisplayString);
		}

		#endregion
	}
}
