/*
 * Handles two migrations of RDH key data. Migrate moves key files into the database and reports
 * any failure as a MigrationException. MigrateEncodedRdhKeyPassphrase rewrites one bank contact's
 * stored key so that its passphrase is no longer flagged as encoded.
 */
using System;
using System.Threading.Tasks;

namespace NormeTo.Core
{
    public class MigrationService : IMigrationService
    {
        private readonly IRDHKeyFileMigrator _rdhKeyFileMigrator;

        private readonly IRdhKeyDataService _rdhKeyDataService;

        public MigrationService(IRDHKeyFileMigrator rdhKeyFileMigrator, IRdhKeyDataService rdhKeyDataService)
        {
            _rdhKeyFileMigrator = rdhKeyFileMigrator;
            _rdhKeyDataService = rdhKeyDataService;
        }

        public async Task Migrate()
        {
            try
            {
                await _rdhKeyFileMigrator.MigrateKeyFilesToDatabase();
            }
            catch (Exception e)
            {
                // Any exception from the awaited migration is wrapped, with the original kept as
                // the inner exception, so callers only need to catch one type.
                throw new MigrationException(string.Format("Failed to migrate RDH-key-files."), e);
            }
        }

        public async Task MigrateEncodedRdhKeyPassphrase(Credentials credentials)
        {
            // The old and new passphrase are both the given password, so the key is stored again
            // under the same passphrase. Id.Value throws if the contact has no Id. Errors in this
            // method are not wrapped.
            await _rdhKeyDataService.ChangePassphraseOfRdhKeyForBankContact(credentials.BankContact.Id.Value, credentials.Password, credentials.Password);
            RdhKey rdhKey = await _rdhKeyDataService.GetRdhKeyForBankContact(credentials.BankContact.Id.Value);
            rdhKey.IsPassphraseEncoded = false;
            await _rdhKeyDataService.UpdateRdhKey(rdhKey);
        }
    }
}
