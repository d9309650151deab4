/*
 * Drives the console start through scripted lines and checks the screens that result for account
 * movements, account details and the depot. Each test launches once to set the app password, then
 * relaunches with Unlock and further commands. Type feeds more lines to the app that is already
 * running, so view models taken earlier stay live and can be checked again. bank.json in the data
 * folder can be edited between launches so the bank reports new bookings.
 */
using System;
using System.IO;
using System.Linq;
using MvvmCross.Platform;
using Newtonsoft.Json.Linq;
using NormeTo.Core;
using Xunit;
using static NormeTo.Console.Tests.FreshStart;

namespace NormeTo.Console.Tests
{
    /// <summary>Account movements, movement and account details, depot, typed into the program's start.</summary>
    public class AccountMovementsJobTests
    {

        /// <summary>
        /// Adds a contact through the user-id path with a PIN and returns to the finances screen.
        /// Its single SendUserData line is the anchor that the trend test replaces.
        /// </summary>
        internal const string AddDravavanContact =
            "ShowAddBankContactRootViewModel\nDravavanUserId = 4711000001\nShowDravavanUserId\nShowPinTanMethodViewModel\n" +
            "Pin = 24680\nSendUserData\nShowFinancesViewModel\n";

        /// <summary>Types more lines into the running app.</summary>
        internal static void Type(FreshStart start, string lines)
        {
            // Unlike Launch, this keeps the current ConsoleStart and its Output, and it begins
            // from the UI's StartBatch task.
            new ConsoleLoop(start.Start, new StringReader(lines), true).Run(start.Start.Ui.StartBatch());
        }

        /// <summary>Lets the app work until <paramref name="condition"/> holds.</summary>
        internal static void WaitFor(FreshStart start, Func<bool> condition)
        {
            // Polls for at most 60 seconds, running pending UI work in 20 ms slices. The final
            // assertion turns a timeout into a test failure rather than an exception.
            var until = DateTime.UtcNow.AddSeconds(60);
            while (!condition() && DateTime.UtcNow < until)
                start.Start.Ui.RunPending(TimeSpan.FromMilliseconds(20));
            Assert.True(condition());
        }

        [Fact]
        public void Movements_ListedNewestFirst_SearchNarrows_MovementOpensWithDetails()
        {
            FreshStart.Run(start =>
            {
                start.Launch(OnBoarding);
                start.Launch(Unlock + AddDravavanContact + "SelectAccount 1.2\n");
                var list = Assert.IsType<AccountMovementListViewModel>(start.Start.Presenter.Visible);
                // The expected order is newest first. The fourth entry, Gehalt, is the one that
                // SelectAccountMovement 4 opens at the end.
                Assert.Equal(new[] { "Bestellung 0815", "Abschlag Gas", "Miete", "Gehalt" }, list.AccountMovementItems.Select(m => m.IntendedUse));

                // The lowercase filter still leaves exactly one movement, so the match does not
                // depend on the capital G in the purpose.
                Type(start, "FilterString = gas\n");
                Assert.Equal("Stadtwerke", Assert.Single(list.AccountMovementItems).RemitterName);

                Type(start, "FilterString = xyzzy\n");
                Assert.Empty(list.AccountMovementItems);
                // A filter that matches nothing gives an empty list and no alert.
                Assert.DoesNotContain("[alert]", start.Output.ToString());

                Type(start, "FilterString = \nSelectAccountMovement 4\n");
                var detail = Assert.IsType<AccountMovementDetailViewModel>(start.Start.Presenter.Visible);
                Assert.Equal("Muster AG", detail.RemitterName);
                Assert.Equal("Gehalt", detail.IntendedUse);
                Assert.True(detail.IsAmountPositive);
            });
        }

        /// <summary>The balance before a sync that brought new bookings stays for the trend, whichever sync follows.</summary>
        [Fact]
        public void Synchronization_ThatBringsNewBookings_KeepsThePreviousBalanceAndTheCountForTheTrend()
        {
            FreshStart.Run(start =>
            {
                start.Launch(OnBoarding);
                // The same contact is added, but with ShouldSavePin set and the prompt that
                // follows answered with 2 before the data is sent.
                start.Launch(Unlock + AddDravavanContact.Replace("SendUserData", "ShouldSavePin = true\n2\nSendUserData"));

                // the bank books 100 € on the Girokonto
                var data = JObject.Parse(File.ReadAllText(Path.Combine(start.DataFolder, "bank.json")));
                var girokonto = data["Accounts"].First(a => (string)a["AccountId"] == "0471100001");
                // Worked numbers: the account is set to 1620.40 and gets one new booking of 100.
                // The balance before the sync is therefore 1620.40 − 100 = 1520.40, and the sync
                // brought 1 movement; these are the two values asserted at the end.
                girokonto["Balance"] = 1620.40m;
                ((JArray)girokonto["Bookings"]).Add(JObject.FromObject(new { Hash = "DR-0100", EntryDate = DateTime.Today, ValueDate = DateTime.Today, Amount = 100m, Name = "Max Mustermann", Purpose = "Rückzahlung" }));
                File.WriteAllText(Path.Combine(start.DataFolder, "bank.json"), data.ToString());

                start.Launch(Unlock + "SynchronizeAllBankContacts\n");
                Assert.Equal(AccountBalanceTrend.Up, Assert.IsType<FinancesViewModel>(start.Start.Presenter.Visible).BankContactItems[0].AccountItems[0].BalanceTrend);

                // A second sync, this time of the account alone, follows. The assertions require
                // that the previous balance and the movement count from the earlier sync survive
                // it.
                start.Launch(Unlock + "SelectAccount 1.2\nSynchronizeAccount\n");
                var account = Assert.IsType<AccountMovementListViewModel>(start.Start.Presenter.Visible).Account;
                Assert.Equal(1520.40m, account.LastSaldo);
                Assert.Equal(1, account.NumberOfMovementsInLastSync);
            });
        }

        [Fact]
        public void AccountDetail_RenameKeptAfterRestart_IbanShared_HiddenAccountLeavesTotal()
        {
            FreshStart.Run(start =>
            {
                start.Launch(OnBoarding);
                start.Launch(Unlock + AddDravavanContact +
                    "SelectAccount 1.2\nShowAccountDetail\nEditName\nName = Haushalt\nClose\nShareAccountDetail\nback\nback\n" +
                    "SelectAccount 1.3\nShowAccountDetail\nToggleAccountVisibility\n1\nClose\nback\n");

                // ShareAccountDetail writes a file into the shared folder, and Single fails unless
                // there is exactly one.
                var shared = File.ReadAllText(Directory.GetFiles(Path.Combine(start.DataFolder, "shared")).Single());
                Assert.Contains("IBAN: DE56280200500471100001", shared);
                var finances = Assert.IsType<FinancesViewModel>(start.Start.Presenter.Visible);
                // The overlay total leaves out account 1.3, which was hidden just before.
                Assert.Equal("6,006.90 €", finances.OverlaySumValueLabel);

                // After a relaunch the rename is read back from storage. The hidden account is
                // missing from the list, leaving the renamed account and the depot.
                start.Launch(Unlock);
                finances = Assert.IsType<FinancesViewModel>(start.Start.Presenter.Visible);
                Assert.Equal(new[] { "Haushalt", "Depot" }, finances.BankContactItems.Single().AccountItems.Select(a => a.DisplayName));
            });
        }

        [Fact]
        public void Depot_ListsHoldingsAndTotal_ItsSynchronizationKeepsOtherAccountsOrders()
        {
            FreshStart.Run(start =>
            {
                start.Launch(OnBoarding);
                start.Launch(Unlock + AddDravavanContact + "SelectAccount 1.4\n");
                var depot = Assert.IsType<DepotListViewModel>(start.Start.Presenter.Visible);
                Assert.Equal(new[] { "iShares Core MSCI World", "Bundesanleihe 2024/2034" }, depot.DepotItems.Select(d => d.StockName));
                Assert.Equal("4,486.50 €", depot.OverlaySumValueLabel);
                var dateOrders = Mvx.Resolve<IPendingOrdersDataService>();
                // One date order exists before the depot sync. After the sync, the single
                // remaining order must still name Online Shop.
                Assert.Single(start.Await(dateOrders.GetPendingOrders(OrderType.DateOrder)));

                // 24680 answers the PIN prompt and 1 answers the choice that follows. WaitFor then
                // lets the sync run to its end.
                Type(start, "SynchronizeDepot\n24680\n1\n");
                WaitFor(start, () => !depot.IsSynchronizing);

                Assert.Equal(2, depot.DepotItems.Count);
                Assert.Equal("Online Shop", Assert.Single(start.Await(dateOrders.GetPendingOrders(OrderType.DateOrder))).RemitteeName);
            });
        }
    }
}
