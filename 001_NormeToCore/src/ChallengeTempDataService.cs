/*
 * Holds pending TAN challenges in memory under random GUID string tokens. StoreChallenge saves a
 * challenge with its contact info, completion source and keyboard flag, and returns the token.
 * GetChallenge later hands that entry back once and removes it.
 */
using MvvmCross.Plugins.File;
using QuasaDex.Data.Core.UserPreferences;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NormeTo.Core;

namespace NormeTo.Core
{
	public class ChallengeTempDataService : IChallengeTempDataService
	{
		private readonly Dictionary<string, ChallengeAndResponse> _challenges;

		public ChallengeTempDataService(INMUserPreferencesService userPreferencesStorageService)
		{
			this._challenges = new Dictionary<string, ChallengeAndResponse>();
		}

		public ChallengeAndResponse GetChallenge(string challengeToken)
		{
			// An unknown or already-retrieved token throws KeyNotFoundException. The removal that
			// follows makes each token single-use.
			var response = _challenges[challengeToken];
            _challenges.Remove(challengeToken);
			return response;
		}

		public string StoreChallenge(TanChallenge challenge, string contactInfo, TaskCompletionSource<TanChallengeResult> completionSource, bool needsFullKeyBoard)
		{
			// A fresh GUID per call makes token collisions practically impossible.
			var guid = Guid.NewGuid();
			var challengeToken = guid.ToString();
            _challenges[challengeToken] = new ChallengeAndResponse
			{
				Challenge = challenge,
				ContactInfo = contactInfo,
                CompletionSource = completionSource,
                NeedsFullKeyboard = needsFullKeyBoard
			};
			return challengeToken;
		}

	}

	public class ChallengeAndResponse
	{
		public TanChallenge Challenge { get; set; }

		public string ContactInfo { get; set; }

		public TaskCompletionSource<TanChallengeResult> CompletionSource { get; set; }

        public bool NeedsFullKeyboard { get; set; }
	}

}
