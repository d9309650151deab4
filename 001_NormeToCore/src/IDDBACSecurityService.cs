/*
 * Creates an IBACSecurity from a BACContact and Credentials, and clears it again by bank contact
 * id.
 */
using DDBAC.Net;
using System.Threading.Tasks;

namespace NormeTo.Core
{
	public interface IDDBACSecurityService
	{
		Task<IBACSecurity> CreateBACSecurity (BACContact bacBankContact, Credentials credentials);

		void ClearBACSecurity (int bankContactId);
	}
}
