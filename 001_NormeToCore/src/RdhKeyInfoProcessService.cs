using System.Threading.Tasks;
using DDBAC.Net;
using DDBAC.Net.Security;

namespace NormeTo.Core
{
	/// <summary>
	/// Service to process rdh key informations
	/// </summary>
	public class RdhKeyInfoProcessService : IRdhKeyInfoProcessService
	{
		private readonly IDDBACContactProcessService _ddbacContactProcessService;
		private readonly IDDBACSecurityService _ddbacSecurityService;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:NormeTo.Core.RdhKeyInfoProcessService"/> class
		/// </summary>
		/// <param name="ddbacContactProcessService">Ddbac contact process service</param>
		/// <param name="ddbacSecurityService">Ddbac security service</param>
		public RdhKeyInfoProcessService(IDDBACContactProcessService ddbacContactProcessService, IDDBACSecurityService ddbacSecurityService)
		{
			_ddbacContactProcessService = ddbacContactProcessService;
			_ddbacSecurityService = ddbacSecurityService;
		}

		/// <summary>
		/// Gets the RDH key info for bank contact
		/// </summary>
		/// <returns>The RDH key info for bank contact</returns>
		/// <param name="credentials">Contact for getting the rdh key info</param>
		public async Task<RdhKeyInfo> GetRdhKeyInfoForBankContact(Credentials credentials)
		{
			BACContact bankContact = await _ddbacContactProcessService.GetBACContact(credentials.BankContact, true, true, false).ConfigureAwait(false);

			IBACSecurity security = await _ddbacSecurityService.CreateBACSecurity(bankContact, credentials);

			// The procedure is the code and version joined by a hyphen, so code "X" with version 2
			// gives "X-2".
			var securityProcedure = string.Format("{0}-{1}", security.GetSecurityProcedureCode(), security.GetSecurityProcedureVersion());

			// Only the number and version of the public encryption key are reported; the key
			// material itself is not returned.
			BACPublicKey publicKey = security.GetKey(BACKeyIDs.RDHV_PubEncrKey);

			// Formatting with "{0}" turns each value into text, and a null value becomes an empty
			// string.
			var klNummer = string.Format("{0}", publicKey.KeyNumber);
			var kvNummer = string.Format("{0}", publicKey.KeyVersion);

			return new RdhKeyInfo(securityProcedure, klNummer, kvNummer);
		}
	}
}
