/*
 * Converts security methods to string security-media detail IDs and back, and sorts methods into
 * PIN or RDH key-file kinds. For Pin and the three RDH key files the two conversions reverse each
 * other; other methods map to null, and unrecognised strings map to Unspecified.
 */
using DDBAC.Net;

namespace NormeTo.Core
{
	/// <summary>
	/// Extension methods dealing with security methods
	/// </summary>
	public static class SecurityMethodExtensionMethods
	{
		public const string SecurityMediaDetailIDPin = "Pin";
		public const string SecurityMediaDetailIDRDH1KeyFile = "File.RDH.DataDesign";
		public const string SecurityMediaDetailIDRDH2KeyFile = "File.RDH.Keyfile";
		public const string SecurityMediaDetailIDRDH10KeyFile = "File.RDH.10.Keyfile";

		public static string ToSecurityMediaDetailID(this SecurityMethod securityMethod)
		{
			switch (securityMethod)
			{
				case SecurityMethod.RDH2KeyFile:
					return SecurityMediaDetailIDRDH2KeyFile;
				case SecurityMethod.RDH1KeyFile:
					return SecurityMediaDetailIDRDH1KeyFile;
				case SecurityMethod.RDH10KeyFile:
					return SecurityMediaDetailIDRDH10KeyFile;
				case SecurityMethod.Pin:
					return SecurityMediaDetailIDPin;
				// Any other method, such as Unspecified, has no detail ID and yields null.
				default:
					return null;
			}
		}

		public static SecurityMethod ToSecurityMethodFromSecurityMediaDetailID(this string securityMediaDetailID)
		{
			// Equals is called on the constant, so a null argument fails each test and falls
			// through to Unspecified.
			if (SecurityMediaDetailIDRDH2KeyFile.Equals(securityMediaDetailID))
			{
				return SecurityMethod.RDH2KeyFile;
			}

			if (SecurityMediaDetailIDRDH1KeyFile.Equals(securityMediaDetailID))
			{
				return SecurityMethod.RDH1KeyFile;
			}

			if (SecurityMediaDetailIDRDH10KeyFile.Equals(securityMediaDetailID))
			{
				return SecurityMethod.RDH10KeyFile;
			}

			if (SecurityMediaDetailIDPin.Equals(securityMediaDetailID))
			{
				return SecurityMethod.Pin;
			}

			return SecurityMethod.Unspecified;
		}

		public static bool IsPinSecurityMethod(this SecurityMethod securityMethod)
		{
			return securityMethod == SecurityMethod.Pin;
		}

		public static bool IsRdhSecurityMethod(this SecurityMethod securityMethod)
		{
			// Unspecified is neither PIN nor RDH, so both checks can return false.
			return securityMethod == SecurityMethod.RDH1KeyFile
				|| securityMethod == SecurityMethod.RDH2KeyFile
				|| securityMethod == SecurityMethod.RDH10KeyFile;
		}
	}
}
