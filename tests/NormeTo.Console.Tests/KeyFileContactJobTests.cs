/*
 * Sets up a key-file contact from an easy-setup code and checks what the program does with it. The
 * key password must pass its rules before SubmitKey runs, and the contact waits unapproved with no
 * accounts until the INI letter is provided; after that it synchronises one account. A second test
 * reads the key information, changes the key password and locks the contact. Each Launch restarts
 * the program on the same data folder, so every later input begins with Unlock.
 */
using System.IO;
using System.Linq;
using DDBAC.Net;
using MvvmCross.Platform;
using NormeTo.Core;
using Xunit;
using static NormeTo.Console.Tests.FreshStart;

namespace NormeTo.Console.Tests
{
    /// <summary>The key-file contact of the DRAVAVAN user 4711000002.</summary>
    public class KeyFileContactJobTests
    {

        // the easy-setup code hands bank code and user id in; the bank key's fingerprint is confirmed with 1
        private const string SubmitKeyFromEasySetupCode =
            Unlock + "ShowAddBankContactRootViewModel\nShowQrCodeScannerViewModel\nQrCodeText = I+001+28020050+4711000002\nClose\n" +
            "SaveUserData\nKeyPasswordType = NewPassword\nShouldSavePassword = true\n2\n";

        [Fact]
        public void KeyFileContact_WaitsForTheIniLetter_ThenSynchronisesItsAccounts()
        {
            FreshStart.Run(start =>
            {
                start.Launch(OnBoarding);

                start.Launch(SubmitKeyFromEasySetupCode +
                    "KeyPassword = schluessel\nKeyPasswordValidation = schluessel\nSubmitKey\n" +
                    "KeyPassword = Schluessel-7\nKeyPasswordValidation = Schluessel-7\nSubmitKey\n1\nShowFinancesViewModel\n");

                // The first, weaker key password leaves SubmitKey unable to run; only the second
                // one goes through to the bank key's fingerprint.
                Assert.Contains("SubmitKeyCommand cannot run now", start.Output.ToString());
                Assert.Contains("Fingerabdruck des Bankschlüssels von DRAVAVAN Bank", start.Output.ToString());
                var waiting = Assert.IsType<FinancesViewModel>(start.Start.Presenter.Visible).BankContactItems.Single();
                Assert.False(waiting.IsApproved);
                Assert.Empty(waiting.AccountItems);

                // Synchronising the unapproved contact leads to the INI letter. Providing it with
                // no address, then with a malformed one, is refused, and the 1 dismisses the
                // message. Only a valid address writes the letter, followed by back and a new
                // synchronisation.
                start.Launch(Unlock + "SelectBankContact 1\nSynchronizeBankContact\nSelectBankContact 1\nProvideIniLetter\n" +
                    "EMailAddress = hans@example\nProvideIniLetter\n1\nEMailAddress = hans@example.org\nProvideIniLetter\nback\nSynchronizeBankContact 1\n");

                Assert.Contains("Ungültige E-Mail-Adresse", start.Output.ToString());
                // The letter is written as HTML into the shared folder, so its umlauts appear as
                // numeric character references.
                Assert.Contains("Hashwert des &#246;ffentlichen Schl&#252;ssels", File.ReadAllText(Path.Combine(start.DataFolder, "shared", "ini-letter-4711000002.html")));
                var approved = Assert.IsType<FinancesViewModel>(start.Start.Presenter.Visible).BankContactItems.Single();
                Assert.True(approved.IsApproved);
                Assert.Equal("DE98 2802 0050 0471 1000 21", approved.AccountItems.Single().InfoText);
            });
        }

        [Fact]
        public void KeyFileContact_ShowsKeyInfo_ChangedPasswordReplacesTheOld_LockedContactIsShownBlocked()
        {
            FreshStart.Run(start =>
            {
                start.Launch(OnBoarding);
                start.Launch(SubmitKeyFromEasySetupCode + "KeyPassword = Schluessel-7\nKeyPasswordValidation = Schluessel-7\nSubmitKey\n1\n" +
                    "EMailAddress = hans@example.org\nProvideIniLetter\nShowFinancesViewModel\n");

                start.Launch(Unlock + "Edit\nSelectBankContact 1\nShowServiceViewModel\nShowKeyInfo\n1\nback\n" +
                    "ShowPasswordSettingsViewModel\nShowChangePasswordViewModel\nOldPassword = Schluessel-7\n" +
                    "NewPassword = Neu-Schluessel-8\nNewPasswordValidation = Neu-Schluessel-8\nChangePassword\n1\n");

                Assert.Contains("Sicherheitsverfahren: RDH-10", start.Output.ToString());
                Assert.Contains("Schlüsselnummer: 1", start.Output.ToString());
                var keys = Mvx.Resolve<IRdhKeyDataService>();
                // After the change, the old passphrase no longer opens key 1 and the new one does.
                Assert.False(start.Await(keys.IsCorrectRdhKeyPassphrase(new BACSecureString("Schluessel-7"), 1)));
                Assert.True(start.Await(keys.IsCorrectRdhKeyPassphrase(new BACSecureString("Neu-Schluessel-8"), 1)));

                // Locking is confirmed through the prompts that follow; then editing ends and the
                // contact is opened again, which now shows the blocked detail because the lock was
                // saved in bank.json.
                start.Launch(Unlock + "Edit\nSelectBankContact 1\nShowServiceViewModel\nLockBankContact\n1\n\n1\nback\nFinishEditing\nSelectBankContact 1\n");

                Assert.IsType<BlockedBankContactDetailViewModel>(start.Start.Presenter.Visible);
                Assert.Contains("\"Locked\": true", File.ReadAllText(Path.Combine(start.DataFolder, "bank.json")));
            });
        }
    }
}
