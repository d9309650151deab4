/*
 * Checks the photo transfer. A photo line hands in the extracted IBAN, amount, recipient and
 * purpose, and the remittance is sent with PIN and TAN and booked. A second photo without an IBAN
 * fills the form but cannot be sent. The terms are accepted in the first run only.
 */
using System.Linq;
using MvvmCross.Platform;
using NormeTo.Core;
using Xunit;
using static NormeTo.Console.Tests.FreshStart;

namespace NormeTo.Console.Tests
{
    /// <summary>The photo transfer through the Eldarel capture (the photo line plays its extractions).</summary>
    public class PhotoTransferJobTests
    {
        private const string OnBoardingAndDravavanContact = OnBoarding + "Done\n" +
            "ShowAddBankContactRootViewModel\nDravavanUserId = 4711000001\nShowDravavanUserId\nShowPinTanMethodViewModel\nPin = 24680\nSendUserData\n";

        [Fact]
        public void Photo_FillsTheTransfer_WhichIsBooked_AndAPhotoWithoutIbanCannotBeSent()
        {
            FreshStart.Run(start =>
            {
                start.Launch(OnBoardingAndDravavanContact);

                start.Launch(Unlock + "tab 2\nStartEldarelWorkflow\nAcceptToS\n" +
                    "photo iban=DE89370400440532013000; amount=42.17; recipient=Stadtwerke Müllheim; purpose=Abschlag Strom\n" +
                    "SendRemittance\nSendRemittance\n24680\n1\nChallengeResponseString = 135790\nSendOrder\n");

                // The umlaut in the recipient appears transliterated in the order line, and the
                // balance loses just the amount.
                Assert.Contains("HKCCS 42,17 EUR an Stadtwerke Muellheim (DE89370400440532013000)", start.Output.ToString());
                Assert.Equal(1520.40m - 42.17m, start.Await(Mvx.Resolve<IAccountDataService>().GetAccountById(1)).Saldo);

                // the terms are accepted already; no IBAN on the slip
                start.Type("tab 2\nStartEldarelWorkflow\nphoto amount=12.50; recipient=Elektro Meier; purpose=Rechnung 7\nSendRemittance\n");

                var remittance = Assert.IsType<NewRemittanceViewModel>(start.Start.Presenter.Visible);
                var items = remittance.Items.SelectMany(s => s.RemittanceItems).ToList();
                Assert.Equal("Elektro Meier", items.OfType<RemitteeNameItem>().Single().Value);
                Assert.Null(items.OfType<RemitteeIbanItem>().Single().Value);
                Assert.Equal(12.50m, remittance.Amount.Value);
                Assert.False(remittance.CanMakeRemittance);
                // The terms screen appeared exactly once, so the second workflow skipped it.
                Assert.Single(start.Output.ToString().Split("== EldarelToSViewModel ==").Skip(1));
            });
        }
    }
}
