using System.Linq;
using DDBAC.Net;

namespace NormeTo.Core
{
    /// <summary>
    /// Adds useful methods to the <see cref="DDBAC.Net.BankInfo"/> class
    /// </summary>
    public static class BankInfoExtensionMethods
    {
        #region public interface

        /// <summary>
        /// Checks if key file data is provided and expected (per default, since users private key is derived from key file data)
        /// </summary>
        /// <returns><c>true</c>, if handling of given configuration uses key file data, <c>false</c> otherwise.</returns>
        /// <param name="bankInfo">Bank info to test</param>
        public static bool IsKeyDataMethodSupported(this BankInfo bankInfo)
		{
			// Starts false, so a bank with no security methods reports no key file support; the
			// first RDH method found is enough and ends the loop.
			bool supportsKeyFiles = false;
			foreach (var securityMethod in bankInfo.SecurityMethods) {
                if (securityMethod.IsRdhSecurityMethod()) {
					supportsKeyFiles = true;
					break;
				}
			}
			return supportsKeyFiles;
		}

		#endregion
	}

}
