/*
 * Looks up bank information by bank code or user id and checks whether an IBAN can receive instant
 * payments; one code lookup returns the DDBAC BACBankInfo instead of BankInfo.
 */
namespace NormeTo.Core
{
	using System.Threading.Tasks;
	using DDBAC.Net;

	public interface IBankInfoBackendService
	{
		// Exceptions: BackendConnectionException, BankInfoNotFoundException
		Task<BankInfo> GetBankInfoForBankWithBankCode(string bankCode);

		// Exceptions: UnexpectedResultBackendException, BankInfoNotFoundException
		Task<BACBankInfo> GetBacBankInfoForBankWithBankCode(string bankCode);

		// Exceptions: BackendConnectionException, BankInfoNotFoundException
		Task<BankInfo> GetBankInfoForDravavanUserId(string dravavanUserId);

		// Exceptions: BackendConnectionException
		Task<bool> IsValidInstantPaymentRecipient(string iban);
	}
}
