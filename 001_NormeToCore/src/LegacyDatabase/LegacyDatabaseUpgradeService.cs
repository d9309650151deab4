/*
 * Moves every legacy record into the current database once, when the master key's encryption
 * version shows version 1 or is missing, and reports progress from 0 to 1 along the way. Upgrade
 * reads the version from the master key service and only then runs UpgradeFromV1ToV2. That method
 * first secures a backup copy of the database file, then copies fourteen kinds of legacy records
 * one after another, and finally raises the encryption version to 2. The backup file in the file
 * store is the state shared between runs. Its presence signals an upgrade that did not finish, and
 * any failure copies it back over the database before the exception is rethrown.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using QuasaDex.Data.Sqlite;
using MvvmCross.Plugins.File;

namespace NormeTo.Core.LegacyDatabase
{
	/// <summary>
	/// The database file, legacy source, key service and helper are all injected, so this class
	/// holds no state of its own beyond the backup file on disk.
	/// </summary>
	public class LegacyDatabaseUpgradeService : ILegacyDatabaseUpgradeService
	{
		// Filename for database backup before update.
		const string BackupDatabaseFileName = "database.backup";

		readonly ILegacyDataService LegacyDataService;
		readonly IDatabaseService DatabaseService;
		readonly IMasterKeyService MasterKeyService;
		readonly IMvxFileStore FileStore;
		readonly INMDatabaseHelperService DatabaseHelperService;


		public LegacyDatabaseUpgradeService(ILegacyDataService legacyDataService,
		                                    IDatabaseService databaseService,
		                                    IMasterKeyService masterKeyService,
		                                    IMvxFileStore fileStore,
		                                    INMDatabaseHelperService databaseHelperService)
		{
			LegacyDataService = legacyDataService;
			DatabaseService = databaseService;
			MasterKeyService = masterKeyService;
			FileStore = fileStore;
			DatabaseHelperService = databaseHelperService;
		}

		public async Task Upgrade(Action<float> progress)
		{
			// A missing EncryptionVersion counts as version 1, so key data that never recorded a
			// version still goes through the upgrade.
			var keyData = await MasterKeyService.GetKeyData();
			int encryptionVersion = keyData.EncryptionVersion ?? 1;

			if (encryptionVersion == 1) {
				await UpgradeFromV1ToV2(progress);
			}
			else if (progress != null) {
				progress(1f);
			}
		}


		async Task UpgradeFromV1ToV2(Action<float> progress)
		{
			// Each record kind advances progress by 1/16, and one more step follows the last kind.
			// That makes fifteen steps, which reach 15/16 = 0.9375 before the version update; the
			// final jump to 1 comes only after the backup is removed.
			float currentProgress = 0;
			float progressIncrement = 1f / 16;

			// Restore a backup left by an interrupted update, otherwise back up the current database.
			if (FileStore.Exists(BackupDatabaseFileName)) {
				// The backup is deleted only after the version becomes 2, so finding it here means
				// an earlier run stopped part-way. The database is overwritten with that
				// pre-upgrade copy, and the move then starts again from the original data.
				if (!FileStore.TryCopy(BackupDatabaseFileName, DatabaseHelperService.DatabaseFileName, true)) {
					throw new Exception("Failed to restore database backup.");
				}
			}
			else {
				// The backup is made before any write so that the catch block has a pre-upgrade
				// file to move back.
				if (!FileStore.TryCopy(DatabaseHelperService.DatabaseFileName, BackupDatabaseFileName, true)) {
					throw new Exception("Failed to create db backup before update.");
				}
			}

			try {
				//move data
				if (progress != null) {
					progress(currentProgress += progressIncrement);
				}
				var legacyAccounts = await LegacyDataService.GetAccounts();
				// A null or empty result from the legacy source skips the write, and that record
				// kind simply adds no rows.
				if (legacyAccounts != null && legacyAccounts.Count > 0) {
					await DatabaseService.InsertOrReplaceAll(legacyAccounts.Select(d => d.ToAccount()).ToList());
				}

				if (progress != null) {
					progress(currentProgress += progressIncrement);
				}
				var legacyAccountMovements = await LegacyDataService.GetAccountMovements();
				if (legacyAccountMovements != null && legacyAccountMovements.Count > 0) {
					await DatabaseService.InsertOrReplaceAll(legacyAccountMovements.Select(d => d.ToAccountMovement()).ToList());
				}

				if (progress != null) {
					progress(currentProgress += progressIncrement);
				}
				var legacyBankContacts = await LegacyDataService.GetBankContacts();
				if (legacyBankContacts != null && legacyBankContacts.Count > 0) {
					await DatabaseService.InsertOrReplaceAll(legacyBankContacts.Select(d => d.ToBankContact()).ToList());
				}

				if (progress != null) {
					progress(currentProgress += progressIncrement);
				}
				var legacyBankContactViewConfig = await LegacyDataService.GetBankContactViewConfigs();
				if (legacyBankContactViewConfig != null && legacyBankContactViewConfig.Count > 0) {
					await DatabaseService.InsertOrReplaceAll(legacyBankContactViewConfig.Select(d => d.ToBankContactViewConfig()).ToList());
				}

				if (progress != null) {
					progress(currentProgress += progressIncrement);
				}
				var legacyDDBACContact = await LegacyDataService.GetDDBACContacts();
				if (legacyDDBACContact != null && legacyDDBACContact.Count > 0) {
					await DatabaseService.InsertOrReplaceAll(legacyDDBACContact.Select(d => d.ToDDBACContact()).ToList());
				}

				if (progress != null) {
					progress(currentProgress += progressIncrement);
				}
				var legacyHoldingsEntry = await LegacyDataService.GetHoldingsEntries();
				if (legacyHoldingsEntry != null && legacyHoldingsEntry.Count > 0) {
					await DatabaseService.InsertOrReplaceAll(legacyHoldingsEntry.Select(d => d.ToHoldingsEntry()).ToList());
				}

				if (progress != null) {
					progress(currentProgress += progressIncrement);
				}
				var legacyManuallyEnteredRemittees = await LegacyDataService.GetManuallyEnteredRemittees();
				if (legacyManuallyEnteredRemittees != null && legacyManuallyEnteredRemittees.Count > 0) {
					await DatabaseService.InsertOrReplaceAll(legacyManuallyEnteredRemittees.Select(d => d.ToManuallyEnteredRemittee()).ToList());
				}

				if (progress != null) {
					progress(currentProgress += progressIncrement);
				}
				var legacyPendingOrder = await LegacyDataService.GetPendingOrders();
				if (legacyPendingOrder != null && legacyPendingOrder.Count > 0) {
					await DatabaseService.InsertOrReplaceAll(legacyPendingOrder.Select(d => d.ToPendingOrder()).ToList());
				}

				if (progress != null) {
					progress(currentProgress += progressIncrement);
				}
				var legacyPostDocument = await LegacyDataService.GetPostDocuments();
				if (legacyPostDocument != null && legacyPostDocument.Count > 0) {
					await DatabaseService.InsertOrReplaceAll(legacyPostDocument.Select(d => d.ToPostDocument()).ToList());
				}

				if (progress != null) {
					progress(currentProgress += progressIncrement);
				}
				var legacyPublicKey = await LegacyDataService.GetPublicKeys();
				if (legacyPublicKey != null && legacyPublicKey.Count > 0) {
					await DatabaseService.InsertOrReplaceAll(legacyPublicKey.Select(d => d.ToPublicKey()).ToList());
				}

				if (progress != null) {
					progress(currentProgress += progressIncrement);
				}
				var legacyRdhKeys = await LegacyDataService.GetRdhKeys();
				if (legacyRdhKeys != null && legacyRdhKeys.Count > 0) {
					await DatabaseService.InsertOrReplaceAll(legacyRdhKeys.Select(d => d.ToRdhKey()).ToList());
				}

				if (progress != null) {
					progress(currentProgress += progressIncrement);
				}
				var legacyRemittanceTemplate = await LegacyDataService.GetRemittanceTemplates();
				if (legacyRemittanceTemplate != null && legacyRemittanceTemplate.Count > 0) {
					await DatabaseService.InsertOrReplaceAll(legacyRemittanceTemplate.Select(d => d.ToRemittanceTemplate()).ToList());
				}

				if (progress != null) {
					progress(currentProgress += progressIncrement);
				}
				var legacySettings = await LegacyDataService.GetSettings();
				if (legacySettings != null && legacySettings.Count > 0) {
                    // Each legacy settings row is turned into two records, app-usage data and
                    // settings, and both lists are written from the same source rows.
                    await DatabaseService.InsertOrReplaceAll(legacySettings.Select(d => d.ToAppUsageData()).ToList());
                    await DatabaseService.InsertOrReplaceAll(legacySettings.Select(d => d.ToSettings()).ToList());
				}

				if (progress != null) {
					progress(currentProgress += progressIncrement);
				}
				var legacyDecryptionTest = await LegacyDataService.GetDecryptionTests();
				if (legacyDecryptionTest != null && legacyDecryptionTest.Count > 0) {
					await DatabaseService.InsertOrReplaceAll(legacyDecryptionTest.Select(d => d.ToDecryptionTest()).ToList());
				}

				if (progress != null) {
					progress(currentProgress += progressIncrement);
				}

				// Update encryption version.
				await MasterKeyService.UpdateEncryptionVersion(2);

				// Remove database backup.
				FileStore.DeleteFile(BackupDatabaseFileName);
				if (progress != null) {
					progress(1f);
				}

				// Remove retrieved data.
				legacyAccounts = null;
				legacySettings = null;
			}
			catch (Exception) {
				// Restore database backup.
				FileStore.TryMove(BackupDatabaseFileName, DatabaseHelperService.DatabaseFileName, true);
				throw;
			}
		}
	}
}
