/*
 * Fetches and rejects debits using Credentials and a challenge-response callback that maps a
 * BACContact, a string and BACChallengeResponseData to a BACSecureString. RejectDebit returns a
 * TanChallenge, which ContinueTanChallenge takes back and turns into a BACMessage.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DDBAC.Net;

namespace NormeTo.Core
{
	public interface IDebitDataBackendService
	{
		Task<IList<DebitData>> GetDebitData (Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);

		Task<TanChallenge> RejectDebit (Credentials credentials, DebitData debitData, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);

		Task<BACMessage> ContinueTanChallenge (TanChallenge challengeWithResponse);
	}
}
