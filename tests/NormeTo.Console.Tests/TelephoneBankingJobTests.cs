/*
 * Runs telephone banking from the side menu after onboarding and adding the contact. The first
 * test raises the warning counter so hints are skipped, then dials a topic without consent needs.
 * It then tries a topic needing SCHUFA and call-recording consent, which is not dialled until both
 * are ticked. The six digits in that dial string are verified as a SHA-1 TOTP, and the stored
 * consents and an Active setup status are checked. The second test swaps the status in the
 * embedded bank data to Blocked before the first start and expects the blocked screen without any
 * initialisation step.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using MvvmCross.Platform;
using NormeTo.Core;
using SecureMessaging.Crypto;
using Xunit;
using static NormeTo.Console.Tests.FreshStart;

namespace NormeTo.Console.Tests
{
    /// <summary>Telephone banking on the stand-in bank's XKOLB data of the DRAVAVAN PIN/TAN user.</summary>
    public class TelephoneBankingJobTests
    {

        /// <summary>
        /// Unlocks with the app password, adds the contact with its user id and PIN, and goes back
        /// to the finances screen.
        /// </summary>
        internal const string UnlockAndAddDravavanContact =
            "PasswordInput = Geheim-2026\nValidatePassword\nShowAddBankContactRootViewModel\nDravavanUserId = 4711000001\nShowDravavanUserId\n" +
            "ShowPinTanMethodViewModel\nPin = 24680\nSendUserData\nShowFinancesViewModel\n";

        /// <summary>Runs a side-menu command of the DRAVAVAN contact's user and answers the PIN prompt (PIN kept).</summary>
        internal static void OpenWithPin(FreshStart start, string command)
        {
            start.Type("tab 5\n" + command + "\n");
            // Typing waits until a dialog is open, so the PIN reaches the prompt and not the menu.
            start.Until(() => start.Start.Dialogs.AnyOpen);
            start.Type("24680\n2\n");
        }

        [Fact]
        public void Call_RefusedWithoutConsent_ThenDialsHotlineWithTotpFromBankParameters()
        {
            FreshStart.Run(start =>
            {
                start.Launch(OnBoarding);
                start.Launch(UnlockAndAddDravavanContact);
                OpenWithPin(start, "ShowTelephoneBankingView");
                // The topic list loads asynchronously; its two entries are the topics 1 and 2 used
                // below.
                start.Until(() => (start.Start.Presenter.Visible as TelephoneBankingViewModel)?.Items?.Count == 2);

                // past the first five calls' hints, a topic without required consents dials at once
                Mvx.Resolve<IUserPreferencesService>().TelephoneBankingWarningShowedTimes = 5;
                start.Type("InitiateTelephoneBanking 1\n");
                start.Until(() => start.Output.ToString().Contains("(dial "));
                // Matched by pattern because the six-digit code in the dial string changes with
                // time.
                Assert.Matches(@"\(dial \+49301234567,1\*TB-4711000001\*\d{6}\*101\*0#\)", start.Output.ToString());

                // the credit topic needs SCHUFA and call-recording consent: the call is refused, the warning asks for both
                start.Type("InitiateTelephoneBanking 2\n");
                start.Until(() => (start.Start.Presenter.Visible as TelephoneBankingOptionsWarningViewModel)?.ShouldShowSchufaOption == true);
                var warning = (TelephoneBankingOptionsWarningViewModel)start.Start.Presenter.Visible;
                Assert.True(warning.ShouldShowCallRecordingOption);
                Assert.False(warning.IsSchufaSelected);
                // Topic 2's code must not have been dialled yet.
                Assert.DoesNotContain("*202*", start.Output.ToString());

                // Ticks both consents, confirms the choice and starts the call.
                start.Type("IsSchufaSelected = true\nIsCallRecordingSelected = true\nChangeUserSelectedOption\nStartCal\n");
                start.Until(() => start.Output.ToString().Contains("*202*"));

                // The six digits are captured for the one-time code check; on failure the
                // assertion shows the whole output.
                var dial = Regex.Match(start.Output.ToString(), @"\(dial \+49301234568,1\*TB-4711000001\*(\d{6})\*202\*3#\)");
                Assert.True(dial.Success, start.Output.ToString());
                var seed = Convert.FromBase64String("MTIzNDU2Nzg5MDEyMzQ1Njc4OTA=");
                // The digits must be a valid time-based code for the seed, with a 30000 time step
                // and six digits.
                Assert.True(TOTPCrypto.VerifySHA1TOTP(Encoding.ASCII.GetBytes(dial.Groups[1].Value), seed, 30000, 6));
                // Consents are stored per topic, here under the key "2".
                var kept = start.Await(Mvx.Resolve<ITelephoneBankingProcessService>().GetUserSelectedTelephoneBankingTopicOptionsAsync("2"));
                Assert.True(kept.IsSchufaConsentAccepted && kept.IsCallRecordingAccepted);
                Assert.Equal(TelephoneBankingSetupStatus.Active, start.Await(Mvx.Resolve<ITelephoneBankingProcessService>().GetCurrentTelephoneBankingSetupStatus()));
            });
        }

        [Fact]
        public void BlockedStatusFromBank_ShowsBlockedScreen()
        {
            FreshStart.Run(start =>
            {
                string shipped;
                // Takes the bank data embedded in the assembly as the starting point.
                using (var reader = new StreamReader(typeof(DDBAC.Net.BACSecureString).Assembly.GetManifestResourceStream("DDBAC.Net.Bank.bank.json")))
                    shipped = reader.ReadToEnd();
                // The folder is created here because nothing has launched yet. The edited
                // bank.json therefore lies in place before the first start, with status Active
                // turned into Blocked.
                Directory.CreateDirectory(start.DataFolder);
                File.WriteAllText(Path.Combine(start.DataFolder, "bank.json"), shipped.Replace("<status>Active</status>", "<status>Blocked</status>"));

                start.Launch(OnBoarding);
                start.Launch(UnlockAndAddDravavanContact);
                OpenWithPin(start, "ShowTelephoneBankingView");
                start.Until(() => start.Start.Presenter.Visible is TelephoneBankingBlockedViewModel);

                // The blocked screen comes instead of initialisation: no initialisation view may
                // be anywhere on the path.
                Assert.DoesNotContain(start.Start.Presenter.Path, vm => vm is TelephoneBankingInitialisationViewModel);
                Assert.Equal(TelephoneBankingSetupStatus.Blocked, start.Await(Mvx.Resolve<ITelephoneBankingProcessService>().GetCurrentTelephoneBankingSetupStatus()));
            });
        }
    }
}
