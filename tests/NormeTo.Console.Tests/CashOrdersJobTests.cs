/*
 * Scripts cash-slip orders for a contact with a saved PIN and checks the output and screens. Each
 * test first launches with DravavanContactWithSavedPin, which sets the app password, adds the
 * contact and ends on tab 5. Later it relaunches with Unlock, which also ends on tab 5, so the
 * same SelectItem lines work in both launches.
 */
using NormeTo.Core;
using Xunit;

namespace NormeTo.Console.Tests
{
    /// <summary>Cash slips (terms, payout with TAN, payment, overview filter, details with barcode), typed into the start.</summary>
    public class CashOrdersJobTests
    {
        internal const string DravavanContactWithSavedPin =
            "ShowOnBoardingEnterAppPasswordViewModel\nNewPassword = Geheim-2026\nNewPasswordValidation = Geheim-2026\nSetAppPassword\nDone\n" +
            "ShowAddBankContactRootViewModel\nDravavanUserId = 4711000001\nShowDravavanUserId\nShowPinTanMethodViewModel\n" +
            "Pin = 24680\nShouldSavePin = true\n2\nSendUserData\nShowFinancesViewModel\ntab 5\n";

        internal const string Unlock = "PasswordInput = Geheim-2026\nValidatePassword\ntab 5\n";

        [Fact]
        public void Payout_AfterAcceptingTerms_IsCreatedWithTan_AndShowsItsBarcode()
        {
            FreshStart.Run(start =>
            {
                start.Launch(DravavanContactWithSavedPin + "SelectItem 1.2\nAcceptToS\nShowPayoutView\n" +
                    "CustomAmountString = 20\nSubmitOrder\nCustomAmountString = 120\nSubmitOrder\nChallengeResponseString = 135790\nSendOrder\n");

                // The amount 20 is refused before the 120 order is sent with a TAN, and the prompt
                // text names the order type.
                Assert.Contains("(SubmitOrderCommand cannot run now)", start.Output.ToString());
                Assert.Contains("ein für: XKOLB:ccashout", start.Output.ToString());
                Assert.DoesNotContain("NullReferenceException", start.Output.ToString());

                // A relaunch starts a new Output, so the Pending check below sees this launch
                // only.
                start.Launch(Unlock + "SelectItem 1.2\nShowCashSlipDetails 3\n");

                var details = Assert.IsType<CashDetailsViewModel>(start.Start.Presenter.Visible);
                Assert.Equal("120.00 €", details.AmountDisplayString);
                // The barcode has 33 characters, and its overlay starts hidden.
                Assert.Equal(33, details.Barcode.Length);
                Assert.False(details.ShowBarcodeOverlay);
                Assert.False(string.IsNullOrEmpty(details.ExpirationDateDisplayString));
                Assert.Contains("Pending", start.Output.ToString());
            });
        }

        [Fact]
        public void Payment_AppearsInOverview_AndFilterNarrowsTheSlips()
        {
            FreshStart.Run(start =>
            {
                start.Launch(DravavanContactWithSavedPin + "SelectItem 1.2\nAcceptToS\nShowPaymentView\n" +
                    "CustomAmountString = 1000\nSubmitOrder\nCustomAmountString = 75.50\nSubmitOrder\n");

                // After the amounts 1000 and 75.50, the default view holds a single slip, the
                // 75.50 one. AllItems also holds one paid slip, which the PAID filter shows, while
                // INVALIDATED shows none.
                var overview = Assert.IsType<CashOverviewViewModel>(start.Start.Presenter.Visible);
                Assert.Equal(2, overview.AllItems.Count);
                var pending = Assert.Single(overview.Items);
                Assert.Equal("75.50 €", pending.AmountDisplayString);
                Assert.True(pending.IsAmountPositive);

                overview.FilterType = CashOverviewViewModel.CashOverviewFilterType.PAID;
                Assert.Equal(CashSlipState.Paid, Assert.Single(overview.Items).State);
                overview.FilterType = CashOverviewViewModel.CashOverviewFilterType.INVALIDATED;
                Assert.Empty(overview.Items);
            });
        }
    }
}
