/*
 * Backend calls that fetch telephone banking status and one-time password parameters for given
 * credentials and a device id. Both take a callback that receives the contact, a string and
 * challenge data and returns the response as a secure string.
 */
using DDBAC.Net;
using System;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public interface ITelephoneBankingBackendService
    {
        Task<TelephoneBankingStatus> GetTelephoneBankingStatus(Credentials credentials, string deviceId, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);

        Task<TelephoneBankingOneTimePasswordParameters> GetTelephoneBankingOneTimePasswordParameters(Credentials credentials, string deviceId, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);
    }
}
