/*
 * Stores one confirmed fingerprint per bank code through the database service, wrapping failures
 * in UnexpectedDatabaseException. Initialize sets up the PublicKey table.
 */
using System;
using System.Threading.Tasks;

namespace NormeTo.Core
{
	/// <summary>
	/// Keeps the fingerprint of each bank's RDH public key (per bank code) that the user has confirmed.
	/// </summary>
	public class PublicKeyDataService : IPublicKeyDataService
	{
		private readonly IDatabaseService _databaseService;

		public PublicKeyDataService(IDatabaseService databaseService)
		{
			_databaseService = databaseService;
		}

		public void Initialize()
		{
			_databaseService.InitializeTable<PublicKey>();
		}

		public async Task<string> GetPublicKeyFingerPrint(string bankCode)
		{
			try
			{
				// Looked up with the bank code as key; when the lookup gives null, the method
				// answers null, so no fingerprint is stored.
				var publicKey = await _databaseService.Get<PublicKey>(bankCode).ConfigureAwait(false);

				return publicKey?.Value;
			}
			catch (Exception ex)
			{
				throw new UnexpectedDatabaseException($"Failed to get the public-key fingerprint for bank-code '{bankCode}'", ex);
			}
		}

		public async Task UpdatePublicKeyFingerPrint(string bankCode, string fingerprint)
		{
			try
			{
				// Insert-or-replace overwrites a row with the same key, so a bank code keeps only
				// its latest confirmed fingerprint.
				await _databaseService.InsertOrReplace(new PublicKey(bankCode, fingerprint)).ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				throw new UnexpectedDatabaseException($"Failed to update the public-key fingerprint for bank-code '{bankCode}'", ex);
			}
		}
	}
}
