/*
 * Rebuilds a BACContact by loading the XML stored on a DDBACContact, returning null when the
 * contact or its XML string is null or empty.
 */
using DDBAC.Net;

namespace NormeTo.Core
{
	public static class DDBACContactExtensionMethods
	{
		public static BACContact ToBACContact(this DDBACContact ddbacContact)
		{
			// Verify
			if (ddbacContact == null) return null;
			if (string.IsNullOrEmpty (ddbacContact.BACContactXMLString)) return null;

			// Reconstruct
			var bacContact = new BACContact ();
			bacContact.LoadXml (ddbacContact.BACContactXMLString);
			return bacContact;
		}
	}
}
