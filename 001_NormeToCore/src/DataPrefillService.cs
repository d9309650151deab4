/*
 * Writes a fixed list of public key entries to the database through the injected database service,
 * with UpdatePrefilledData as the public entry point that awaits that single step.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NormeTo.Core
{
	public class DataPrefillService : IDataPrefillService
	{
		private IDatabaseService databaseService;

		public DataPrefillService (IDatabaseService databaseService)
		{
			this.databaseService = databaseService;
		}

		public async Task UpdatePrefilledData ()
		{	
			await UpdatePrefilledPublicKeyFingerprints ().ConfigureAwait (false);
		}

		private async Task UpdatePrefilledPublicKeyFingerprints ()
		{
			// Four hard-coded entries, three of which share the same second argument.
			List<PublicKey> publicKeyFingerprints = new List<PublicKey> {
				new PublicKey ("28020050", "B2CA7729E72713B7C2537C88E05165D670A620453751AFBB2D5386CCA0C7C795"),
				new PublicKey ("28020051", "B2CA7729E72713B7C2537C88E05165D670A620453751AFBB2D5386CCA0C7C795"),
				new PublicKey ("70035000", "D1B4796D5B1929D1D44DE8A073BF698CA18BF12749051517C7E9C44DB69E7116"),
				new PublicKey ("70035001", "B2CA7729E72713B7C2537C88E05165D670A620453751AFBB2D5386CCA0C7C795")
			};
			// ConfigureAwait(false) lets the method continue without returning to the caller's
			// synchronization context.
			await databaseService.InsertOrReplaceAll (publicKeyFingerprints).ConfigureAwait (false);
		}
	}
}
