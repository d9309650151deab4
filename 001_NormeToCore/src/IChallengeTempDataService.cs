namespace NormeTo.Core
{
	using System.Threading.Tasks;

	public interface IChallengeTempDataService
	{
		/// <summary>
		/// The returned string is the token later passed to GetChallenge.
		/// </summary>
		string StoreChallenge(TanChallenge challenge, string contactInfo, TaskCompletionSource<TanChallengeResult> completionSource, bool needsFullKeyBoard);

		/// <returns>A object containing a challenge and the associated response, as soon as a response is available.</returns>
		ChallengeAndResponse GetChallenge(string challengeToken);
	}
}
