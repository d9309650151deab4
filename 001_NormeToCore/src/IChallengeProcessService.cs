/*
 * Answers bank challenges: the callback hands a security check input to viewPresenter and returns
 * the response, while CreateChallenge also reports through an out flag whether a full keyboard is
 * needed.
 */
namespace NormeTo.Core
{
	using System.Threading.Tasks;

	using DDBAC.Net;

	public interface IChallengeProcessService
	{
		Task<BACSecureString> ChallengeProcessCallback(BACContact bacContact, string contactInfo, BACChallengeResponseData bacChallengeData, System.Action<SCASecurityCheckViewModel.Input> viewPresenter);

		TanChallenge CreateChallenge(BACContact bacContact, BACChallengeResponseData bacChallengeData, out bool needsFullKeyboard);
	}
}
