using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using DDBAC.Net;
using DDBAC.Net.Security;

namespace NormeTo.Core {
	/// <summary>
	/// Keeps at most one passphrase-protected RDH key blob per bank contact in the local database.
	/// It also checks or changes that passphrase through the DDBAC key file built from the
	/// contact's stored BACContact XML.
	/// </summary>
	public class RdhKeyDataService : IRdhKeyDataService {
		private readonly IDatabaseService _databaseService;
		private readonly IDDBACContactDataService _ddbacContactDataService;

		public RdhKeyDataService (IDatabaseService databaseService, IDDBACContactDataService ddbacContactDataService)
		{
			_databaseService = databaseService;
			_ddbacContactDataService = ddbacContactDataService;
		}

		/// <summary>
		/// Must run before any other method here touches the RdhKey table.
		/// </summary>
		public void Initialize ()
		{
			_databaseService.InitializeTable<RdhKey> ();
		}

		/// <summary>
		///  Tries to get the rdh-key data associated with the given id.
		/// </summary>
		/// <returns>The asynchronous operation.</returns>
		/// <param name="bankContactId">Bank contact identifier.</param>
		/// <exception cref="UnexpectedDatabaseException.">Thrown whenever multiple rdh-keys have been found for the given bank-contact</exception>
		/// <exception cref="DatabaseObjectNotFoundException.">Thrown whenever no rdh-key was found for the given bank-contact</exception>
		public async Task<byte[]> GetRdhKeyDataForBankContact (int bankContactId)
		{
			var rdhKey = await GetRdhKeyForBankContact (bankContactId).ConfigureAwait (false);
			// The blob is returned as stored, still protected by the passphrase.
			return rdhKey?.KeyData;
		}

		/// <summary>
		/// Gets the rdh-key associated with the given id.
		/// </summary>
		/// <returns>The asynchronous operation.</returns>
		/// <param name="bankContactId">Bank contact identifier.</param>
		/// <exception cref="UnexpectedDatabaseException.">Thrown whenever multiple rdh-keys have been found for the given bank-contact</exception>
		/// <exception cref="DatabaseObjectNotFoundException.">Thrown whenever no rdh-key was found for the given bank-contact</exception>
		public async Task<RdhKey> GetRdhKeyForBankContact (int bankContactId)
		{
			IList<RdhKey> rdhKeysMatchingBankContactId;

			// Any failure from the database is wrapped, so callers only see
			// UnexpectedDatabaseException from the query.
			try {
				rdhKeysMatchingBankContactId = await _databaseService.GetAll<RdhKey> (key => key.BankContactId == bankContactId).ConfigureAwait (false);
			} catch (Exception e) {
				throw new UnexpectedDatabaseException ($"Failed to get rdh-key for bank-contact with id ‘{bankContactId}'. This is a problem with the local database.", e);
			}

			// A null result and an empty result both count as no key.
			if (rdhKeysMatchingBankContactId == null || rdhKeysMatchingBankContactId.Count == 0) // No rdh-keys matching the given bank-contact
				throw new DatabaseObjectNotFoundException($"No RDH-key could be found for bank-contact with id '{bankContactId}'");

			if (rdhKeysMatchingBankContactId.Count > 1) // Should definitly not be the case
				throw new UnexpectedDatabaseException($"Only one RDH-key should have been found for bank-contact with id '{bankContactId}'");

			return rdhKeysMatchingBankContactId [0];
		}

		/// <summary>
		/// Updates the rdh-key associated with the given bank-contact-id. An optional parameter decides if an existant rdh-key should be overwritten.
		/// Another optional parameter determenes wheter the data is encoded or not. This is relevant for getting the matching RDH-key data.
		/// </summary>
		/// <exception cref="UnexpectedDatabaseException">Thrown whenever multiple rdh-keys have been found for the given bank-contact</exception>
		/// <exception cref="DatabaseObjectExistsException">Thrown whenever an rdh-key for the given bank-contact exists and overwriting is turned off.</exception>
		/// <param name="bankContactId">Bank contact identifier.</param>
		/// <returns>The asynchronous operation.</returns>
		public async Task UpdateRdhKeyDataForBankContact (int bankContactId, byte [] rdhKeyData, bool overwrite = false, bool isPassphraseEncoded = false)
		{
			// Unlike the write below, a failure in this query is not wrapped.
			var rdhKeysMatchingBankContactId = await _databaseService.GetAll<RdhKey> (key => key.BankContactId == bankContactId).ConfigureAwait (false);
			RdhKey rdhKey;

			if (rdhKeysMatchingBankContactId != null && rdhKeysMatchingBankContactId.Count > 1) // Should definitly not be the case
				throw new UnexpectedDatabaseException ($"Multiple RDH-keys have been found for the bank-contact with id '{bankContactId}'. That shouldn't happen!");

			// A new record is created with a null Id. An existing record keeps its Id, so the
			// write replaces that row instead of adding a second key for the contact.
			if (rdhKeysMatchingBankContactId == null || rdhKeysMatchingBankContactId.Count == 0) { // No rdh-keys matching the given bank-contact
				rdhKey = new RdhKey {
					Id = null,
					BankContactId = bankContactId,
					KeyData = rdhKeyData,
					IsPassphraseEncoded = isPassphraseEncoded
				};
			} else {
				// With the default overwrite of false, this method can only insert and never
				// replaces an existing key.
				if (!overwrite)
					throw new DatabaseObjectExistsException ($"An RDH-key exists for the bank-contact with id '{bankContactId}'. To overwrite, set the optional overwrite-parameter to true.");

				rdhKey = rdhKeysMatchingBankContactId [0];
				rdhKey.KeyData = rdhKeyData;
				// The encoded flag is replaced together with the data, because it describes how
				// the passphrase for this very blob must be prepared.
				rdhKey.IsPassphraseEncoded = isPassphraseEncoded;
			}

			try {
				await _databaseService.InsertOrReplace (rdhKey).ConfigureAwait (false);
			} catch (Exception e) {
				throw new UnexpectedDatabaseException ($"An unexpected, unknown exception was thrown while trying to update the RDH-key for bank-contact with id '{bankContactId}'", e);
			}
		}

		/// <summary>
		/// Updates the given rdh-key in the database.
		/// </summary>
		/// <exception cref="UnexpectedDatabaseException">Thrown whenever an unexpected database exception occurred.</exception>
		/// <param name="rdhKey">Rdh key.</param>
		public async Task UpdateRdhKey (RdhKey rdhKey)
		{
			try {
				await _databaseService.InsertOrReplace (rdhKey).ConfigureAwait (false);
			} catch (Exception e) {
				throw new UnexpectedDatabaseException ($"An unexpected, unknown exception was thrown while trying to update the RDH-key for bank-contact with id '{rdhKey.BankContactId}'", e);
			}
		}

		/// <summary>
		/// Uses the rdh-key data associated with the given bank-contact. Updates the rdh-key data with the encrypted (with the new passphrase) version.
		/// </summary>
		/// <param name="bankContactId">Bank contact identifier.</param>
		/// <param name="newPassphrase">New passphrase.</param>
		/// <returns>The asynchronous task.</returns>
		public async Task ChangePassphraseOfRdhKeyForBankContact (int bankContactId, BACSecureString currentPassphrase, BACSecureString newPassphrase)
		{
			if (currentPassphrase == null || currentPassphrase.Length == 0)
				throw new System.ArgumentException ($"The given current passphrase must not be empty.");
			if (newPassphrase == null || newPassphrase.Length == 0)
				throw new System.ArgumentException ($"The given new passphrase must not be empty");

			IBACSecurityKeyfile securityKeyFile = null;

			try {
				securityKeyFile = await GetIBACSecureKeyfileForBankContact (bankContactId).ConfigureAwait (false);
			} catch (Exception e) {
				throw new DecryptionException ($"Failed to retrieve encrypted key-data from database for bank-contact with id '{bankContactId}'", e);
			}

			// The key is first decrypted with the current passphrase. Only if that succeeds is it
			// re-encrypted with the new passphrase and stored, so a wrong current passphrase
			// leaves the stored key unchanged.
			await LoadDataIntoIBACSecureKeyfile (bankContactId, securityKeyFile, currentPassphrase).ConfigureAwait (false);
			await EncryptKeyDataForIBACSecurityKeyFile (bankContactId, securityKeyFile, newPassphrase).ConfigureAwait (false);
		}

		/// <summary>
		/// Determines whether the passphrase given is the correct passphrase for the rdh-key data for the given bank-contact.
		/// </summary>
		/// <returns><c>true</c>, if using the given passphrase did not throw an exception, <c>false</c> otherwise.</returns>
		/// <param name="passphrase">The passphrase.</param>
		/// <param name="bankContactId">The bank-contact.</param>
		public async Task<bool> IsCorrectRdhKeyPassphrase (BACSecureString passphrase, int bankContactId)
		{
			ArgAssertion.AssertArgumentIsNotNull (passphrase, "passphrase", "/Users/builduser/Desktop/normeto-v3.6.3.0/NormeTo.Core/Classes/Services/Data/Implementations/RdhKeyDataService.cs", "IsCorrectRdhKeyPassphrase", 154);

			IBACSecurityKeyfile securityKeyFile = null;

			// Any exception counts as a wrong passphrase, including a missing key, a missing
			// contact or an unreadable contact XML.
			try {
				securityKeyFile = await GetIBACSecureKeyfileForBankContact (bankContactId).ConfigureAwait (false);

				await LoadDataIntoIBACSecureKeyfile (bankContactId, securityKeyFile, passphrase).ConfigureAwait (false);
				return true;
			} catch (Exception) {
				return false;
			}
		}

		private async Task LoadDataIntoIBACSecureKeyfile (int bankContactId, IBACSecurityKeyfile securityKeyFile, BACSecureString passphrase)
		{
			try {
				var rdhKey = await GetRdhKeyForBankContact (bankContactId).ConfigureAwait (false);
				var keyData = rdhKey?.KeyData;

				// Keys flagged as encoded were protected with the encoded form of the passphrase,
				// so the typed passphrase is converted before the file is loaded.
				if (rdhKey.IsPassphraseEncoded)
					passphrase = BACSecureStringExtensionMethods.EncodePassphrase (passphrase);

				using (var contentStream = new MemoryStream (keyData)) {
					securityKeyFile.LoadFile (contentStream, passphrase);
				}
			} catch (Exception e) {
				throw new DecryptionException ($"Failed to decrypt RDH-key-data for passphrase-change for bank-contact with id '{bankContactId}'", e);
			}
		}

		/// <summary>
		/// Must follow LoadDataIntoIBACSecureKeyfile on the same key file object, which holds the
		/// decrypted keys. The blob is written under the raw passphrase, so the stored flag is
		/// reset to not encoded.
		/// </summary>
		private async Task EncryptKeyDataForIBACSecurityKeyFile (int bankContactId, IBACSecurityKeyfile securityKeyFile, BACSecureString passphrase)
		{
			try {
				using (var contentStream = new MemoryStream ()) {
					securityKeyFile.SaveFile (contentStream, passphrase);

					// Even if we set the rdh-key to be encoded we have to forget about it since this is the new encrypted data. 
					await UpdateRdhKeyDataForBankContact (bankContactId, contentStream.ToArray (), true /* Needs to be overwritten */, false).ConfigureAwait (false);
				}
			} catch (Exception e) {
				throw new EncryptionException ($"Failed to encrypt RDH-key-data for passphrase-change for bank-contact with id '{bankContactId}'", e);
			}
		}

		private async Task<IBACSecurityKeyfile> GetIBACSecureKeyfileForBankContact (int bankContactId)
		{
			IBACSecurityKeyfile securityKeyFile;
			var bacContact = await GetBACContactForBankContact (bankContactId).ConfigureAwait (false);

			// A security handler that is not an IBACSecurityKeyfile becomes null here and is
			// reported as an error below.
			securityKeyFile = Manager.Create (bacContact, null) as IBACSecurityKeyfile;

			if (securityKeyFile == null)
				throw new UnexpectedDatabaseException ($"Failed to create IBACSecurityKeyFile for bank-contact with id '{bankContactId}'");

			return securityKeyFile;
		}

		private async Task<BACContact> GetBACContactForBankContact (int bankContactId)
		{
			var ddbacContact = await GetDDBACContactForBankContact (bankContactId).ConfigureAwait (false);

			BACContact bacContact = new BACContact ();

			try {
				// The BACContact is rebuilt from the XML kept with the DDBAC contact. A parse
				// failure is reported as a database problem.
				bacContact.LoadXml (ddbacContact.BACContactXMLString);
			} catch (Exception e) {
				throw new UnexpectedDatabaseException ($"Failed to get BACContact for bank-contact with id '{bankContactId}'", e);
			}

			return bacContact;
		}

		private async Task<DDBACContact> GetDDBACContactForBankContact (int bankContactId)
		{
			DDBACContact ddbacContact = await _ddbacContactDataService.GetDDBACContact (bankContactId).ConfigureAwait (false);

			if (ddbacContact == null)
				throw new DatabaseObjectNotFoundException ($"Failed to find a DDBACContact for bank-contact with id '{bankContactId}'");

			return ddbacContact;
		}

		/// <summary>
		/// Removes an rdh-key matching the given bank-contact-id from the database.
		/// </summary>
		/// <returns>The asynchronous operation.</returns>
		/// <param name="bankContactId">Bank contact identifier.</param>
		public async Task RemoveRdhKey (int bankContactId)
		{
			try {
				// Every matching row is deleted, so duplicate keys for the contact are removed as
				// well.
				var rdhKeysMatchingBankContactId = await _databaseService.GetAll<RdhKey> (key => key.BankContactId == bankContactId).ConfigureAwait (false);

				await _databaseService.DeleteAll (rdhKeysMatchingBankContactId).ConfigureAwait (false);
			} catch (Exception e) {
				throw new UnexpectedDatabaseException ($"Failed to remove RDH-key for bank-contact with id '{bankContactId}'", e);
			}
		}
	}
}
