/*
 * Reads and updates address data at the bank; an update returns a TanChallenge, and once it has a
 * response it goes to ContinueTanChallenge to complete.
 */
namespace NormeTo.Core
{
	using System;
	using System.Collections.Generic;
	using System.Threading.Tasks;

	using DDBAC.Net;

	public interface IAddressDataBackendService
	{
		Task<IList<AddressData>> GetAddressData(Credentials credentials, Func<BACContact, string/*contactInfo*/, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);

		Task<TanChallenge> UpdateAddressData(Credentials credentials, AddressData addressData, Func<BACContact, string/*contactInfo*/, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);

		Task<BACMessage> ContinueTanChallenge(TanChallenge challengeWithResponse);
	}
}
