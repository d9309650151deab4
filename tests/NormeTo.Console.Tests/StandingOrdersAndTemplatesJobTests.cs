/*
 * Exercises pending orders and remittance templates end to end. Each test onboards and adds the
 * contact in one script, then launches once per step with typed commands. Results are read back
 * through the pending-orders and templates data services rather than from the screen. Helpers
 * supply the recurring pieces: the PIN answer, the TAN entry, and a new remittee with IBAN, amount
 * and purpose. Orders need PIN and TAN, while template changes need only the PIN and are awaited
 * by polling.
 */
using System;
using System.Globalization;
using System.Linq;
using MvvmCross.Platform;
using NormeTo.Core;
using Xunit;
using static NormeTo.Console.Tests.FreshStart;

namespace NormeTo.Console.Tests
{
    /// <summary>Standing orders, date orders and templates: list, create, edit, delete.</summary>
    public class StandingOrdersAndTemplatesJobTests
    {
        /// <summary>
        /// One script sets the app password Geheim-2026 and adds the contact with PIN 24680, so
        /// each step can unlock and sign.
        /// </summary>
        private const string OnBoardingAndDravavanContact =
            "ShowOnBoardingEnterAppPasswordViewModel\nNewPassword = Geheim-2026\nNewPasswordValidation = Geheim-2026\nSetAppPassword\nDone\n" +
            "ShowAddBankContactRootViewModel\nDravavanUserId = 4711000001\nShowDravavanUserId\nShowPinTanMethodViewModel\nPin = 24680\nSendUserData\n";

        /// <summary>
        /// Typed at an order's PIN prompt: the contact's PIN, then 1 for the choice that follows
        /// it.
        /// </summary>
        private const string Pin = "24680\n1\n";

        /// <summary>
        /// Enters a fixed TAN and sends the order.
        /// </summary>
        private const string Tan = "ChallengeResponseString = 135790\nSendOrder\n";

        /// <summary>
        /// Picks a new remittee by name in the search, sets the fixed IBAN as field 1.2, the given
        /// amount and the purpose Miete as 1.3. Callers append further fields such as 2.1 or 2.3
        /// before sending.
        /// </summary>
        private static string Remittee(string name, string amount) =>
            "OpenSearch\nFilterString = " + name + "\nSelectNewRemitteeInSearch\n1.2.Value = DE02120300000000202051\nAmount.Value = " + amount + "\n1.3.Value = Miete\n";

        /// <summary>
        /// Reads the stored orders of one type straight from the data service, whatever the screen
        /// shows.
        /// </summary>
        private static PendingOrder[] Orders(FreshStart start, OrderType type) =>
            start.Await(Mvx.Resolve<IPendingOrdersDataService>().GetPendingOrders(type)).ToArray();

        // a template needs no TAN here: the order, the synchronisation after it and the way back go on once the typed lines are done
        private static RemittanceTemplate[] TemplatesOnceSynchronized(FreshStart start, Func<RemittanceTemplate[], bool> done)
        {
            RemittanceTemplate[] templates;
            var waited = 0;
            // Polls every 200 ms until the predicate holds and no security check screen is on top,
            // for about 100 rounds, some 20 seconds. On timeout it returns the last list read, so
            // the caller's assertion reports the failure.
            while ((!done(templates = start.Await(Mvx.Resolve<IRemittanceTemplatesDataService>().GetTemplates()).ToArray()) || start.Start.Presenter.Visible is OrderSecurityCheckViewModel) && waited++ < 100)
                start.Await(System.Threading.Tasks.Task.Delay(200));
            return templates;
        }

        [Fact]
        public void StandingAndDateOrders_AreCreatedWithTan_Listed_Edited_AndDeleted()
        {
            FreshStart.Run(start =>
            {
                start.Launch(OnBoardingAndDravavanContact);

                // first execution today: the bank wants a day's lead time, the app moves it to tomorrow
                start.Launch(Unlock + "tab 2\n" + Remittee("Hausverwaltung Nord", "750") + "2.3.Value = true\nSendRemittance\n1\nSendRemittance\n" + Pin + Tan);
                Assert.Contains("[alert] Ausführungsdatum angepasst", start.Output.ToString());
                var standing = Assert.Single(Orders(start, OrderType.StandingOrder));
                // Compared as dates, tomorrow counted from the UTC date.
                Assert.Equal(DateTime.UtcNow.Date.AddDays(1), standing.DateOfExecution.Date);

                // Editing goes through the pending list, detail 1.1 and EditOrder. The form is
                // sent twice, and PIN and TAN follow again.
                start.Launch(Unlock + "tab 2\nShowPendingRemittancesViewModel\nShowOrderDetail 1.1\nEditOrder\nAmount.Value = 800\nSendRemittance\nSendRemittance\n" + Pin + Tan);
                Assert.Equal(800m, Assert.Single(Orders(start, OrderType.StandingOrder)).Amount);
                // Past the first two entries of the path, only the new-remittance and
                // pending-remittances screens remain, in that order.
                Assert.Equal(new[] { typeof(NewRemittanceViewModel), typeof(PendingRemittancesViewModel) }, start.Start.Presenter.Path.Skip(2).Select(v => v.GetType()));

                // Deleting also asks for PIN and TAN; the 1 before them answers the delete dialog.
                start.Launch(Unlock + "tab 2\nShowPendingRemittancesViewModel\nShowOrderDetail 1.1\nDeleteOrder\n1\n" + Pin + Tan);
                Assert.Empty(Orders(start, OrderType.StandingOrder));

                // A date ten days ahead in field 2.1 makes a date order. The invariant culture
                // keeps the dd.MM.yyyy separators fixed.
                var date = DateTime.Today.AddDays(10).ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
                start.Launch(Unlock + "tab 2\n" + Remittee("Elektro Meier", "120") + "2.1.Value = " + date + "\nSendRemittance\nSendRemittance\n" + Pin + Tan);
                // Only a matching order is required, not that it is the only date order.
                Assert.Contains(Orders(start, OrderType.DateOrder), o => o.RemitteeName == "Elektro Meier" && o.Amount == 120m);
            });
        }

        [Fact]
        public void Templates_AreCreated_Edited_FillATransfer_AndAreDeleted()
        {
            FreshStart.Run(start =>
            {
                start.Launch(OnBoardingAndDravavanContact);
                // Tab 5, item 1.1 opens the template list.
                const string templates = "tab 5\nSelectItem 1.1\n";

                // NewTemplate opens the same form. Field 2.1 holds the template's name, and only
                // the PIN follows, with no TAN.
                start.Launch(Unlock + templates + "NewTemplate\n" + Remittee("Sportverein", "15") + "2.1.Value = Verein\nSendRemittance\nSendRemittance\n" + Pin);
                // Waits until at least one template is stored, then Single requires exactly one.
                Assert.Equal("Verein", Assert.Single(TemplatesOnceSynchronized(start, t => t.Length > 0)).Name);
                // the way back replaces the app's tab host: its tabs can be reached again
                Assert.Single(start.Start.Presenter.Path.OfType<RootViewModel>());
                start.Type("tab 5\n");
                Assert.IsType<MoreViewModel>(start.Start.Presenter.Visible);

                // Raises the first template's amount to 30. The poll waits for that amount because
                // a plain count would already be met by the old template.
                start.Launch(Unlock + templates + "ShowTemplateDetailViewModel 1\nEditTemplate\nAmount.Value = 30\nSendRemittance\nSendRemittance\n" + Pin);
                Assert.Equal(30m, Assert.Single(TemplatesOnceSynchronized(start, t => t.Any(x => x.Amount == 30m))).Amount);

                // the template (item 6 under the filter "Vorlagen") fills a new transfer
                start.Launch(Unlock + "tab 2\nOpenSearch\nSelectFilter 4\nSelectRemitteeInSearch 6\n");
                var remittance = Assert.IsType<NewRemittanceViewModel>(start.Start.Presenter.Visible);
                // The form takes over the template's amount and can be sent at once.
                Assert.Equal(30m, remittance.Amount.Value);
                Assert.True(remittance.CanMakeRemittance);

                start.Launch(Unlock + templates + "ShowTemplateDetailViewModel 1\nDeleteTemplate\n1\n" + Pin);
                // Deletion is awaited until the stored list is empty.
                Assert.Empty(TemplatesOnceSynchronized(start, t => t.Length == 0));
            });
        }
    }
}
