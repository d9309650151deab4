using System;
using System.Threading.Tasks;
using DDBAC.Net;

namespace NormeTo.Core
{
	/// <summary>
	/// SendOrder returns a TanChallenge. Once that challenge holds the response, ContinueOrder
	/// carries the order on. By default a failed first try is retried after the bank contact is
	/// re-synchronized.
	/// </summary>
	public interface IOrderProcessService
	{
		/// <summary>
		/// Executes an HBCI order with the given information.
		/// </summary>
		/// <returns>An Task that represents the asynchronous operation.</returns>
		/// <param name="credentials">Users Credentials.</param>
		/// <param name="remitterAccountId">The id of the Account that should be used as the remitter Account.</param>
		/// <param name="orderInformation">OrderInformation.</param>
		/// <param name="challengeResponseCallback">Challenge response callback.</param>
		/// <param name="retryWithRdhSyncAfterError">Should the bank contact went be re-synchronized before retrying to send the order a second time if the first try failed?</param>
		Task<TanChallenge> SendOrder(Credentials credentials, int remitterAccountId, OrderInformation orderInformation, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, bool retryWithRdhSyncAfterError = true);

		/// <summary>
		/// Continues the Order after a transaction was started, asking for a tan first.
		/// </summary>
		/// <param name="challengeWithResponse">TanChallenge with response</param>
		Task ContinueOrder(TanChallenge challengeWithResponse);
	}
}
