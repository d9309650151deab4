/*
 * Scripts adding bank contacts and administering an existing PIN/TAN contact through the console
 * start, then checks screens, console output, stored data and bank.json. Tests that need a TAN on
 * every sync call AskTanOnSync before the first launch, so the program reads the edited bank.json
 * that FreshStart's environment variable points at. The constants build on each other:
 * AddDravavanPinTanContact unlocks and adds the contact, EditFirstContact opens its edit screen,
 * and each test appends its own commands and answers.
 */
using System.IO;
using System.Linq;
using MvvmCross.Platform;
using NormeTo.Core;
using QuasaDex.Data.Sqlite;
using Xunit;
using static NormeTo.Console.Tests.FreshStart;

namespace NormeTo.Console.Tests
{
    /// <summary>Adding a bank contact (easy-setup code, ordinary bank) and administering a PIN/TAN contact.</summary>
    public class BankContactJobTests
    {

        private const string AddDravavanPinTanContact =
            Unlock + "ShowAddBankContactRootViewModel\nDravavanUserId = 4711000001\nShowDravavanUserId\nShowPinTanMethodViewModel\n" +
            "Pin = 24680\nSendUserData\n";

        private const string EditFirstContact = "ShowFinancesViewModel\nEdit\nSelectBankContact 1\n";

        /// <summary>The stand-in bank asks for a TAN when the DRAVAVAN PIN/TAN user synchronises.</summary>
        private static void AskTanOnSync(FreshStart start)
        {
            // Nothing has created the data folder before the first launch, and File.WriteAllText
            // does not create directories.
            Directory.CreateDirectory(start.DataFolder);
            using (var shipped = typeof(DDBAC.Net.BACSecureString).Assembly.GetManifestResourceStream("DDBAC.Net.Bank.bank.json"))
            using (var reader = new StreamReader(shipped))
            {
                var data = reader.ReadToEnd();
                // The flag search starts at this user's entry, so only the first TanOnSync after
                // it changes. 18 is the length of the removed text, "TanOnSync": false with its
                // quotes. If either text is missing, IndexOf returns -1 and the next call throws.
                var user = data.IndexOf("\"UserId\": \"4711000001\"");
                var tanOnSync = data.IndexOf("\"TanOnSync\": false", user);
                File.WriteAllText(Path.Combine(start.DataFolder, "bank.json"), data.Remove(tanOnSync, 18).Insert(tanOnSync, "\"TanOnSync\": true"));
            }
        }

        [Fact]
        public void AddContact_RefusesBrokenEasySetupCodeAndMalformedBankCode_ThenAddsOrdinaryBankByItsBic()
        {
            FreshStart.Run(start =>
            {
                start.Launch(OnBoarding);

                // The QR text is refused and its error dialog is closed with 1. A bank code
                // containing a letter is then judged formally incorrect, so ShowCustomBankCode
                // cannot run.
                start.Launch(Unlock + "ShowAddBankContactRootViewModel\n" +
                    "ShowQrCodeScannerViewModel\nQrCodeText = I+001+2802005X+4711000002\nClose\n1\n" +
                    "SwitchToCustomBankCodeEntry\nBankCode = 9990A000\nShowCustomBankCode\n");

                Assert.Contains("QR-Code-Fehler", start.Output.ToString());
                var onBoarding = Assert.IsType<AddBankContactOnBoardingViewModel>(start.Start.Presenter.Visible);
                Assert.Equal(AddBankContactOnBoardingViewModel.BankCodeValidation.FormallyIncorrect, onBoarding.BankCodeValidationState);
                Assert.Contains("ShowCustomBankCodeCommand cannot run now", start.Output.ToString());

                // A second launch adds a contact by a well-formed bank code with a user id and
                // PIN. The finances screen then shows that one contact with two accounts.
                start.Launch(Unlock + "ShowAddBankContactRootViewModel\nSwitchToCustomBankCodeEntry\nBankCode = 79990000\nShowCustomBankCode\n" +
                    "UserID = muster\nPin = 12345\nSendUserData\nShowFinancesViewModel\n");

                var contact = Assert.IsType<FinancesViewModel>(start.Start.Presenter.Visible).BankContactItems.Single();
                Assert.Equal("79990000", contact.BankContact.BankCode);
                Assert.Equal(2, contact.AccountItems.Count);
            });
        }

        [Fact]
        public void PinTanContact_ChosenTanMethodIsUsedByTheBank_RenameKeepsAccounts_UnsavedPinIsAskedFor()
        {
            FreshStart.Run(start =>
            {
                AskTanOnSync(start);
                start.Launch(OnBoarding);

                // The contact is added while the bank asks for a TAN, and the second TAN method is
                // chosen. A sync then gets its PIN, choice and TAN, and the contact is renamed,
                // saved and its TAN screen reopened.
                start.Launch(AddDravavanPinTanContact + "ChallengeResponseString = 135790\nSendResponse\n" + EditFirstContact +
                    "EditTan\nSelectTanMethod 2\nback\nSynchronizeContact\n24680\n1\nChallengeResponseString = 135790\nSendResponse\n" +
                    "EditName\nName = Mein Giro\nClose\nUpdateContactAndCloseViewModel\nSelectBankContact 1\nEditTan\n");

                // Output covers this launch only. The prompt text shows the sync used the chosen
                // method, and "[input] PIN" shows the unsaved PIN was asked for.
                Assert.Contains("Bitte geben Sie die TAN (photoTAN) ein", start.Output.ToString());
                Assert.Contains("[input] PIN", start.Output.ToString());
                Assert.DoesNotContain("NullReferenceException", start.Output.ToString());
                // Index 1 is the second entry, the one chosen by SelectTanMethod 2.
                Assert.True(Assert.IsType<BankContactChooseTanMethodViewModel>(start.Start.Presenter.Visible).AvailableTanMethods[1].IsSelected);
                var contact = start.Await(Mvx.Resolve<IBankContactDataService>().GetBankContacts(true)).Single();
                Assert.Equal("Mein Giro", contact.DisplayName);
                Assert.Equal("photoTAN", contact.SelectedTANMethod.DisplayString);
                Assert.Null(contact.Pin);
                // The contact still has its three stored accounts after the rename.
                Assert.Equal(3, start.Await(Mvx.Resolve<IAccountDataService>().GetAccountsByBankContactId(contact.Id.Value)).Count);
            });
        }

        [Fact]
        public void PinTanContact_SynchronizedWithTanFromItsDetails_CanBeSynchronizedAgain()
        {
            FreshStart.Run(start =>
            {
                AskTanOnSync(start);
                start.Launch(OnBoarding);

                start.Launch(AddDravavanPinTanContact + "ChallengeResponseString = 135790\nSendResponse\n" + EditFirstContact +
                    "SynchronizeContact\n24680\n1\nChallengeResponseString = 135790\nSendResponse\nSynchronizeContact\n24680\n1\n");

                // A second sync straight after the first must not be refused as parallel use, and
                // it reaches the security check again.
                Assert.DoesNotContain("Parallele Nutzung", start.Output.ToString());
                Assert.IsType<SCASecurityCheckViewModel>(start.Start.Presenter.Visible);
            });
        }

        [Fact]
        public void PinTanContact_LockedAtTheBankIsRefused_AndRemovingItDeletesAllItsData()
        {
            FreshStart.Run(start =>
            {
                start.Launch(OnBoarding);

                // The lock is confirmed with the PIN and dialog answers. The sync typed afterwards
                // is refused by the bank.
                start.Launch(AddDravavanPinTanContact + EditFirstContact +
                    "ShowServiceViewModel\nLockBankContact\n1\n24680\n1\n1\n\nSynchronizeContact\n24680\n1\n1\n");

                // The lock is recorded in the bank's data file, not only in the app.
                Assert.Contains("\"Locked\": true", File.ReadAllText(Path.Combine(start.DataFolder, "bank.json")));
                Assert.Contains("Der Zugang ist gesperrt.", start.Output.ToString());

                start.Launch(Unlock + "Edit\nSelectBankContact 1\nRemoveBankContact\n1\n");

                Assert.IsType<FinancesViewModel>(start.Start.Presenter.Visible);
                var database = Mvx.Resolve<INMDatabaseHelperService>();
                // After the removal, each listed table must hold zero rows.
                foreach (var table in new[] { "BankContact", "BankContactViewConfig", "Account", "AccountViewConfig", "AccountMovement", "PendingOrder", "HoldingsEntry", "DDBACContact", "CardRelatedData", "TelephoneBankingRelatedData" })
                    Assert.Equal(0, database.RunReadAction(c => c.ExecuteScalar<int>("select count(*) from " + table)));
            });
        }
    }
}
