/*
 * Builds the database an older app would have left, then checks two things: that unlocking
 * upgrades it, and that onboarding turns an old key file into a stored key of its bank contact.
 * CreateLegacyDatabase first lets the current program create its master key. It then replaces
 * tables with legacy-shaped ones through WriteLegacyTable, which encrypts hooked columns with the
 * converter. Clearing the key data's encryption version marks the master key as old, which is what
 * makes the next unlock run the upgrade.
 */
using System;
using System.IO;
using System.Linq;
using DDBAC.Net;
using MvvmCross.Platform;
using NormeTo.Core;
using NormeTo.Core.LegacyDatabase;
using QuasaDex.Data.Sqlite;
using SQLite;
using Xunit;

namespace NormeTo.Console.Tests
{
    /// <summary>An old app's database is upgraded, its key files become stored keys of their contacts.</summary>
    public class LegacyUpgradeJobTests
    {
        private const string AppPassword = "Alt-Geheim-1";

        /// <summary>Makes the data folder hold what the old app left: its tables with encrypted hooked columns, an unversioned master key.</summary>
        private static void CreateLegacyDatabase(FreshStart start)
        {
            start.Launch();
            // Creating the master key fills DecryptionTest with a string encrypted under it;
            // reading it back lets the legacy table carry a test string that the app password
            // still decrypts.
            start.Await(Mvx.Resolve<IMasterKeyService>().CreateMasterKey(new BACSecureString(AppPassword)));
            var testString = start.Await(Mvx.Resolve<IDatabaseService>().GetAll<DecryptionTest>()).Single().TestString;
            Mvx.Resolve<INMDatabaseHelperService>().RunWriteAction(connection =>
            {
                WriteLegacyTable(connection, new LegacyDecryptionTest { Id = 0, TestString = testString });
                WriteLegacyTable(connection, new LegacyBankContact { Id = 1, BankCode = "28020050", Name = "Alte Bank", DisplayName = "Alte Bank", UserId = "4711000001", Pin = new BACSecureString(string.Empty), KeyPassword = new BACSecureString(string.Empty), Characteristics = new BankContactCharacteristics { IsSetupFinished = true } });
                WriteLegacyTable(connection, new LegacyAccount { Id = 1, BankContactId = 1, Name = "Altes Girokonto", DisplayName = "Altes Girokonto", Iban = "DE56280200500471100001", Saldo = 815.5m, Currency = new Currency("EUR"), DateOfLastSync = DateTime.UtcNow, Characteristics = new AccountCharacteristics() });
                WriteLegacyTable(connection, new LegacyAccountMovement { Id = 1, AccountId = 1, Amount = -42m, Currency = new Currency("EUR"), RemitterName = "Hausverwaltung", IntendedUse = "Miete" });
                WriteLegacyTable(connection, new LegacyRemittanceTemplate { Id = 1, BankContactId = 1, RemitterAccountId = 1, Name = "Miete", RecipientName = "Vermieter", RecipientIban = "DE02120300000000202051", Amount = 500m, Currency = new Currency("EUR") });
                WriteLegacyTable(connection, new LegacyPendingOrder { Id = 1, BankContactId = 1, RemitterAccountId = 1, RemitteeName = "Vermieter", Amount = 500m, Currency = new Currency("EUR"), Cycle = new StandingOrderCycle() });
                WriteLegacyTable(connection, new LegacyPostDocument { Id = 1, BankContactId = 1, AccountId = 1, Name = "Kontoauszug 1/2026", Date = DateTime.UtcNow });
                // Without a version, the master key counts as the old one; the upgrade later sets
                // it to 2, as the first test checks.
                connection.Execute("update KeyData set EncryptionVersion = null");
            });
            // Marks setup as done so the next Launch asks for the unlock password instead of
            // starting onboarding.
            Mvx.Resolve<IUserPreferencesService>().IsAppSetupComplete = true;
        }

        /// <summary>Creates the table as the old app had it and writes the rows, each hooked column through its converter.</summary>
        private static void WriteLegacyTable<T>(SQLiteConnection connection, params T[] rows) where T : NMDatabaseObject
        {
            // The sqlite-net mapping of the legacy type gives the table name and the column order
            // for both the create and the insert statements, so values line up with the
            // placeholders by position.
            var mapping = connection.GetMapping(typeof(T));
            var columns = mapping.Columns;
            // Dropping first replaces any table of that name the first launch created with the
            // current schema.
            connection.Execute("drop table if exists \"" + mapping.TableName + "\"");
            // Columns are declared without types; only the primary key is marked.
            connection.Execute("create table \"" + mapping.TableName + "\" (" + string.Join(", ", columns.Select(c => "\"" + c.Name + "\"" + (c.IsPK ? " primary key" : ""))) + ")");
            var converter = new MasterKeyDDBACEncryptionHookConverter();
            // Each row becomes one insert with a placeholder per column. Hooked values pass
            // through the converter so they land encrypted under the master key; other values go
            // in unchanged.
            foreach (var row in rows)
                connection.Execute("insert into \"" + mapping.TableName + "\" values (" + string.Join(", ", columns.Select(c => "?")) + ")",
                    columns.Select(c => Attribute.IsDefined(c.PropertyInfo, typeof(NMHookConverterAttribute)) ? converter.SerializeObject(c.GetValue(row)) : c.GetValue(row)).ToArray());
        }

        [Fact]
        public void Unlock_UpgradesLegacyDatabase_AndShowsItsData()
        {
            FreshStart.Run(start =>
            {
                CreateLegacyDatabase(start);

                // Unlocking with the legacy password starts the upgrade, Done leaves its screen,
                // and the finances then show the old account.
                start.Launch($"PasswordInput = {AppPassword}\nValidatePassword\nDone\n");

                Assert.Contains("Progress: 1", start.Output.ToString());
                Assert.Contains("FinishedUpgrade: True", start.Output.ToString());
                Assert.IsType<FinancesViewModel>(start.Start.Presenter.Visible);
                Assert.DoesNotContain("(unhandled", start.Output.ToString());
                Assert.Contains("Altes Girokonto", start.Output.ToString());
                Assert.Equal(2, start.Await(Mvx.Resolve<IMasterKeyService>().GetKeyData()).EncryptionVersion);
                // Every migrated table keeps its row: the movement, template, pending order and
                // post document are each read back through the current types.
                var database = Mvx.Resolve<IDatabaseService>();
                Assert.Equal("Hausverwaltung", start.Await(database.GetAll<AccountMovement>()).Single().RemitterName);
                Assert.Equal("Miete", start.Await(database.GetAll<RemittanceTemplate>()).Single().Name);
                Assert.Equal("Vermieter", start.Await(database.GetAll<PendingOrder>()).Single().RemitteeName);
                Assert.Equal("Kontoauszug 1/2026", start.Await(database.GetAll<PostDocument>()).Single().Name);

                // the master key is of the current version now: the next unlock skips the upgrade and goes on
                start.Launch($"PasswordInput = {AppPassword}\nValidatePassword\n");
                Assert.IsType<FinancesViewModel>(start.Start.Presenter.Visible);
                Assert.DoesNotContain("UpgradeDatabaseViewModel", start.Output.ToString());
            });
        }

        [Fact]
        public void OnBoarding_MigratesOldKeyFile_IntoStoredKeyOfItsContact()
        {
            FreshStart.Run(start =>
            {
                start.Launch();
                // the old app's key file, made by DDBAC for the key-file user of the stand-in bank
                var contact = new BACContact { BankCode = "28020050", UserID = "4711000002", SecurityMediaDetailID = "File.RDH.10.Keyfile" };
                // DDBAC creates the key-file security for the contact. The first synchronisation
                // fetches the bank key, and its hash is set as BankHash so the second
                // synchronisation runs with that bank key confirmed.
                var security = DDBAC.Net.Security.Manager.Create(contact, null);
                security.setParameter("BankHash", contact.Synchronize(security, new BACTicket()).BankKeyHash);
                contact.Synchronize(security, new BACTicket());
                contact.GenerateIniLetter(security, null, "HTML");
                var keyFiles = Directory.CreateDirectory(Path.Combine(start.DataFolder, "keyfiles")).FullName;
                // The key file is saved under its user id in the keyfiles folder, protected by the
                // old key password, where onboarding finds it.
                using (var file = File.Create(Path.Combine(keyFiles, "4711000002.key")))
                    ((IBACSecurityKeyfile)security).SaveFile(file, new BACSecureString("Alt-Schluessel-1"));

                start.Launch("ShowOnBoardingEnterAppPasswordViewModel\nNewPassword = Geheim-2026\nNewPasswordValidation = Geheim-2026\nSetAppPassword\n");

                Assert.IsType<OnBoardingSupportViewModel>(start.Start.Presenter.Visible);
                var bankContact = start.Await(Mvx.Resolve<IBankContactDataService>().GetBankContacts()).Single();
                Assert.Equal(("28020050", "4711000002", true), (bankContact.BankCode, bankContact.UserId, bankContact.Characteristics.IsMigrated));
                Assert.NotNull(start.Await(Mvx.Resolve<IRdhKeyDataService>().GetRdhKeyForBankContact(bankContact.Id.Value)).KeyData);
                // The migration removes the key file once its key is stored.
                Assert.Empty(Directory.GetFiles(keyFiles));

                // the migrated contact synchronises with the old key password: the key file holds the confirmed bank key
                AccountMovementsJobTests.Type(start, "Done\nSynchronizeBankContact 1\nAlt-Schluessel-1\n1\n");
                var finances = Assert.IsType<FinancesViewModel>(start.Start.Presenter.Visible);
                AccountMovementsJobTests.WaitFor(start, () => finances.BankContactItems.Single().AccountItems.Count == 1);
                Assert.Equal("DE98 2802 0050 0471 1000 21", finances.BankContactItems.Single().AccountItems.Single().InfoText);
            });
        }
    }
}
