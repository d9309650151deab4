/*
 * Drives new remittances through the console: typed with a TAN, refused for a wrong TAN, a bad
 * IBAN or too high an amount, filled from a GiroCode, sent as an instant payment, and sent to an
 * own account; it also covers the IBAN calculator. Each test first onboards and adds a contact
 * with a PIN in one start. It then relaunches with Unlock and the remittance input, and reads the
 * resulting balance of account 1, which the tests show starting at 1520.40.
 */
using System.Linq;
using MvvmCross.Platform;
using NormeTo.Core;
using Xunit;
using static NormeTo.Console.Tests.FreshStart;

namespace NormeTo.Console.Tests
{
    /// <summary>A new remittance with TAN, typed, from a GiroCode, instant, to an own account.</summary>
    public class NewRemittanceJobTests
    {
        /// <summary>
        /// Onboarding and a PIN/TAN contact in a single start; the program must be launched again
        /// and unlocked before the remittance input.
        /// </summary>
        private const string OnBoardingAndDravavanContact =
            "ShowOnBoardingEnterAppPasswordViewModel\nNewPassword = Geheim-2026\nNewPasswordValidation = Geheim-2026\nSetAppPassword\nDone\n" +
            "ShowAddBankContactRootViewModel\nDravavanUserId = 4711000001\nShowDravavanUserId\nShowPinTanMethodViewModel\nPin = 24680\nSendUserData\n";

        // remittee typed in the search, then IBAN (item 1.2), amount and purpose (item 1.3)
        private static string Typed(string iban, string amount) =>
            "tab 2\nOpenSearch\nFilterString = Max Mustermann\nSelectNewRemitteeInSearch\n1.2.Value = " + iban + "\nAmount.Value = " + amount + "\n1.3.Value = Miete Dezember\n";

        // from the overview: send, PIN (not saved), TAN
        private static string SendWithTan(string tan) => "SendRemittance\n24680\n1\nChallengeResponseString = " + tan + "\nSendOrder\n";

        /// <summary>
        /// Reads the saved balance of the account with that id, which the tests use to tell booked
        /// orders from refused ones.
        /// </summary>
        private static decimal Balance(FreshStart start, int accountId) => start.Await(Mvx.Resolve<IAccountDataService>().GetAccountById(accountId)).Saldo;

        [Fact]
        public void TypedTransfer_WithTan_IsBooked_AndSavedAsTemplate()
        {
            FreshStart.Run(start =>
            {
                start.Launch(OnBoardingAndDravavanContact);

                start.Launch(Unlock + Typed("DE89370400440532013000", "25.50") +
                    "SendRemittance\nShouldSaveAsTemplate true\nTemplateNameSelectionViewModel\nName = Miete Max\nClose\n" + SendWithTan("135790"));

                // 1520.40 minus the 25.50 sent gives 1494.90.
                Assert.Equal(1494.90m, Balance(start, 1));
                var template = start.Await(Mvx.Resolve<IRemittanceTemplatesDataService>().GetTemplates()).Single();
                Assert.Equal("Miete Max", template.Name);
                Assert.Equal(25.50m, template.Amount);
            });
        }

        [Fact]
        public void HarmlessMistakes_AreRefusedWithTheMessage_AndNothingIsBooked()
        {
            FreshStart.Run(start =>
            {
                start.Launch(OnBoardingAndDravavanContact);

                // Each attempt goes back twice, from the TAN step and the overview to the form,
                // then changes one field. First comes a wrong TAN, then an IBAN whose check digits
                // no longer match, then an amount above the balance.
                start.Launch(Unlock + Typed("DE89370400440532013000", "25.50") + "SendRemittance\n" + SendWithTan("999999") +
                    "back\nback\n1.2.Value = DE88370400440532013000\nSendRemittance\n" + SendWithTan("135790") +
                    "back\nback\n1.2.Value = DE89370400440532013000\nAmount.Value = 5000\nSendRemittance\n" + SendWithTan("135790"));

                var output = start.Output.ToString();
                Assert.Contains("ErrorMessage: TAN ungültig", output);
                Assert.Contains("ErrorMessage: Die IBAN des Empfängers ist ungültig.", output);
                Assert.Contains("ErrorMessage: Deckung nicht ausreichend.", output);
                // None of the three was booked, so the balance stays at 1520.40.
                Assert.Equal(1520.40m, Balance(start, 1));
            });
        }

        [Fact]
        public void GiroCode_FillsTheRemittance_AndInstantIsOfferedOnlyWhereTheRecipientTakesIt()
        {
            FreshStart.Run(start =>
            {
                start.Launch(OnBoardingAndDravavanContact);

                // a bank that takes no instant payments
                start.Launch(Unlock + "tab 2\nqr BCD|002|1|SCT||Elektro Meier|DE54100200301234567890|EUR10|||Rechnung 7\n");
                var remittance = Assert.IsType<NewRemittanceViewModel>(start.Start.Presenter.Visible);
                Assert.False(remittance.Items.SelectMany(s => s.RemittanceItems).OfType<InstantPaymentItem>().Single().Enabled);

                // Item 2.2 switches instant payment on. The order goes out as HKIPZ, and the
                // expected balance also loses 0.50 beyond the 42.17 sent.
                start.Launch(Unlock + "tab 2\nqr BCD|002|1|SCT|COBADEFFXXX|Stadtwerke Musterstadt|DE89370400440532013000|EUR42.17|||Abschlag Strom\n" +
                    "2.2.Value = true\nSendRemittance\n" + SendWithTan("135790"));

                Assert.Contains("HKIPZ 42,17 EUR an Stadtwerke Musterstadt", start.Output.ToString());
                Assert.Equal(1520.40m - 42.17m - 0.50m, Balance(start, 1));
            });
        }

        [Fact]
        public void TransferToOwnAccount_CreditsIt_FromTheChosenRemitterAccount()
        {
            FreshStart.Run(start =>
            {
                start.Launch(OnBoardingAndDravavanContact);

                // the remitter account is chosen (Sparkonto), then back to the Girokonto; the remittee is the Sparkonto found in the search (item 6)
                start.Launch(Unlock + "tab 2\nShowChooseRemitterAccountViewModel\nSelectAccount 1.2\nShowChooseRemitterAccountViewModel\nSelectAccount 1.1\n" +
                    "OpenSearch\nSelectRemitteeInSearch 6\nAmount.Value = 100\n1.2.Value = Sparen\nSendRemittance\n" + SendWithTan("135790"));

                // 100 leaves account 1, taking it from 1520.40 to 1420.40, and arrives on account
                // 2, which ends at 5100.00.
                Assert.Contains("HKCUM 100,00 EUR an Erika Musterfrau (DE29280200500471100002)", start.Output.ToString());
                Assert.Equal(1420.40m, Balance(start, 1));
                Assert.Equal(5100.00m, Balance(start, 2));
            });
        }

        [Fact]
        public void IbanCalculator_TurnsBankCodeAndAccountNumberIntoAGermanIban()
        {
            FreshStart.Run(start =>
            {
                start.Launch(OnBoardingAndDravavanContact);

                // The account number is padded to ten digits behind the eight-digit bank code, and
                // the check digits 89 complete the IBAN.
                start.Launch(Unlock + "tab 2\nShowIBanCalculatorViewModel\nBankCode = 37040044\nAccountNumber = 532013000\n");

                Assert.Equal("DE89370400440532013000", Assert.IsType<IBanCalculatorViewModel>(start.Start.Presenter.Visible).CalculatedIBan);
            });
        }
    }
}
