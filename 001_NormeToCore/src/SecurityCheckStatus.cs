/*
 * Steps of a security check: waiting for a fingerprint or passphrase and their failures, sending
 * the order, receiving and answering a challenge, then Success, SuccessDelayed or Failure.
 */
namespace NormeTo.Core
{
    public enum SecurityCheckStatus
    {
        Initialized,
        WaitingForFingerprint,
        FingerprintFailed,
        WaitingForPassphrase,
        PassphraseFailed,
        SendingOrder,
        ReceivedChallenge,
        SendingChallengeResponse,
        Success,
        SuccessDelayed,
        Failure
    }
}
