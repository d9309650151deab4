/*
 * SendOrder takes Credentials, a remitter account id, order data and a challenge callback and
 * returns a TanChallenge. ContinueTanChallenge takes that challenge back and yields a BACMessage.
 */
using System;
using System.Threading.Tasks;
using DDBAC.Net;

namespace NormeTo.Core
{
	public interface IOrderBackendService
	{
		Task<TanChallenge> SendOrder(Credentials credentials, int remitterAccountId, OrderInformation orderInformation, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);

		Task<BACMessage> ContinueTanChallenge(TanChallenge challengeWithResponse);
	}
}
