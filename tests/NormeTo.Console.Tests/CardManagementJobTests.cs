/*
 * Checks card management for a PIN/TAN contact in the running console app. Cards appear masked,
 * the app password unmasks one card, and the details screen and the bank website link work.
 * Between typed lines, Until runs the UI thread's pending work until the awaited screen or state
 * appears, because results arrive only after that work has run.
 */
using MvvmCross.Platform;
using NormeTo.Core;
using Xunit;
using static NormeTo.Console.Tests.FreshStart;

namespace NormeTo.Console.Tests
{
    /// <summary>Card management on the stand-in bank's XKOLB cards of the DRAVAVAN PIN/TAN user.</summary>
    public class CardManagementJobTests
    {
        [Fact]
        public void Cards_ListedMasked_UnmaskOnlyWithAppPassword_DetailsWithIban_NewCardUrl()
        {
            FreshStart.Run(start =>
            {
                start.Launch(OnBoarding);
                start.Launch(TelephoneBankingJobTests.UnlockAndAddDravavanContact);
                // back in the foreground, the app loads the bank's web-service resources, the card images among them
                start.Type("bg\nfg\n");
                start.Until(() => start.Await(Mvx.Resolve<ICardImageDataService>().CountCardImages()) > 0);
                TelephoneBankingJobTests.OpenWithPin(start, "ShowCardManagementViewModel");
                start.Until(() => (start.Start.Presenter.Visible as CardManagementViewModel)?.Items?.Count == 2);
                var cards = (CardManagementViewModel)start.Start.Presenter.Visible;
                var debit = cards.Items[0];
                // When masked, only the last four digits show and the expiry is all X. The second
                // card has no image.
                Assert.Equal("XXXX XXXX XXXX 1234", debit.CardNumber);
                Assert.Equal("XX/XX", debit.CardExpiry);
                Assert.Equal("card_debit_dravavan", debit.Image.Name);
                Assert.Null(cards.Items[1].Image);

                // a wrong app password leaves the card masked and says so
                start.Type("MaskUnmaskCard 1\nFalsch-2026\n1\n");
                // The wrong password ends in a dialog, and the answer 1 closes it before the alert
                // text is checked.
                start.Until(() => start.Start.Dialogs.AnyOpen);
                start.Type("1\n");
                Assert.Contains("[alert] Falsches App-Passwort", start.Output.ToString());
                Assert.True(debit.ShouldMaskCard);

                // The app password set at onboarding unmasks the first card only, and the second
                // stays masked.
                start.Type("MaskUnmaskCard 1\nGeheim-2026\n1\n");
                start.Until(() => !debit.ShouldMaskCard);
                Assert.Equal("6703 2802 0050 1234", debit.CardNumber);
                Assert.Equal("12/28", debit.CardExpiry);
                Assert.True(cards.Items[1].ShouldMaskCard);

                start.Type("ShowCardDetails 1\n");
                start.Until(() => start.Start.Presenter.Visible is CardDetailsViewModel);
                var details = (CardDetailsViewModel)start.Start.Presenter.Visible;
                Assert.Equal("Kreditkarte", details.CardType);
                // The details screen shows the credit card's full number even though its list
                // entry stays masked.
                Assert.Equal("4917 2802 0050 5678", details.CardNumber);
                Assert.Equal("DE56 2802 0050 0471 1000 01", details.IBANValue);
                Assert.Equal("05/29", details.CardExpiry);
                Assert.Equal("2000 EUR", details.CreditLimit);

                start.Type("back\nOpenBankWebsite\n");
                // Opening the website appears in the output as a browser line. The test waits for
                // that line before checking the address prefix.
                start.Until(() => start.Output.ToString().Contains("(browser: "));
                Assert.Contains("(browser: https://www.bank.example/privatkunden/konten-und-karten/", start.Output.ToString());
            });
        }
    }
}
