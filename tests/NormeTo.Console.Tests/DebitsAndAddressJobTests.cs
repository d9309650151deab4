/*
 * Scripts two TAN orders for a contact with a saved PIN: rejecting a direct debit and changing the
 * postal address. Each test sends the order in one launch, then relaunches with Unlock and reads
 * the result back from the detail screen.
 */
using NormeTo.Core;
using Xunit;

namespace NormeTo.Console.Tests
{
    /// <summary>Reject a direct debit and change the customer address, each with a TAN, typed into the start.</summary>
    public class DebitsAndAddressJobTests
    {
        [Fact]
        public void RejectedDebit_IsReportedRejectedByTheBank()
        {
            FreshStart.Run(start =>
            {
                start.Launch(CashOrdersJobTests.DravavanContactWithSavedPin + "SelectItem 1.3\n");
                // This is the list screen that is open before the rejection, and the same object
                // must be visible afterwards.
                var list = start.Start.Presenter.Visible;
                start.Type("FilterString = gas\nShowDebitDetailsViewModel 1\nRejectDebit\nChallengeResponseString = 135790\nSendOrder\n");

                // The output shows the order's creditor and a TAN prompt for HKDSW.
                Assert.Contains("CreditorName=Online Shop", start.Output.ToString());
                Assert.Contains("ein für: HKDSW", start.Output.ToString());
                // the open list comes back (clear-top) and reloads once: no second load runs into the contact's lock
                Assert.Same(list, start.Start.Presenter.Visible);
                Assert.DoesNotContain("Parallele Nutzung", start.Output.ToString());

                start.Launch(CashOrdersJobTests.Unlock + "SelectItem 1.3\nShowDebitDetailsViewModel 2\n");

                var details = Assert.IsType<DebitDetailsViewModel>(start.Start.Presenter.Visible);
                Assert.Equal("Stadtwerke", details.CreditorName);
                Assert.True(details.IsRevoked);
                // A revoked debit can no longer be rejected.
                Assert.False(details.RejectDebitCommand.CanExecute(null));
            });
        }

        [Fact]
        public void ChangedAddress_IsSentWithTan_AfterEmptyPostcodeWasRefused_AndReadBackChanged()
        {
            FreshStart.Run(start =>
            {
                // The first ChangeAddress follows an emptied postcode and is refused. The edits
                // then set the postcode, street and email, each through its edit screen's Name
                // field, before the second ChangeAddress is sent with a TAN.
                start.Launch(CashOrdersJobTests.DravavanContactWithSavedPin + "SelectItem 3.5\nEditPostalCode\nName = \nClose\nChangeAddress\n" +
                    "EditPostalCode\nName = 10117\nClose\nEditStreet\nName = Lindenallee\nClose\nEditEmail\nName = erika@example.com\nClose\n" +
                    "ChangeAddress\nChallengeResponseString = 135790\nSendOrder\n");

                Assert.Contains("(ChangeAddressCommand cannot run now)", start.Output.ToString());
                Assert.Contains("ein für: HKADR", start.Output.ToString());

                // After a relaunch, the detail screen shows the three new values.
                start.Launch(CashOrdersJobTests.Unlock + "SelectItem 3.5\n");

                var details = Assert.IsType<AddressDetailsViewModel>(start.Start.Presenter.Visible);
                Assert.Equal("Lindenallee", details.Street);
                Assert.Equal("10117", details.PostalCode);
                Assert.Equal("erika@example.com", details.Email);
            });
        }
    }
}
