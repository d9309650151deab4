/*
 * Walks through the side menu, the More tab, support, the legal texts, the photo-transfer terms
 * and the More badge after an unlock. Unlocked runs onboarding in one start and unlocks in the
 * next, so every test begins on the finances screen with its input typed after that. Where a test
 * changes stored data or needs a screen's content reloaded, it launches again with the unlock
 * typed in front.
 */
using System;
using System.IO;
using System.Linq;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using NormeTo.Core;
using Xunit;
using static NormeTo.Console.Tests.FreshStart;

namespace NormeTo.Console.Tests
{
    /// <summary>The side menu, the "More" screen, support and the legal texts, typed into the program's start.</summary>
    public class NavigationMoreJobTests
    {

        private static void Unlocked(FreshStart start, string input)
        {
            start.Launch(OnBoarding);
            start.Launch("PasswordInput = Geheim-2026\nValidatePassword\n" + input);
        }

        [Fact]
        public void SideMenu_OpensSupportOverTheTab_SupportHandsHotlineAndMailToThePlatform()
        {
            FreshStart.Run(start =>
            {
                // Tab 3 holds the map and support opens on top of it. Item 1 places a call after
                // the 1 confirms it, and item 3 writes a mail file into the shared folder.
                Unlocked(start, "tab 3\nShowSupportViewModel\nItemSelected 1\n1\nItemSelected 3\n");

                Assert.IsType<SupportViewModel>(start.Start.Presenter.Visible);
                // The entry below the visible one is the map, so support was pushed over the tab
                // rather than replacing it.
                Assert.IsType<PointOfInterestMapViewModel>(start.Start.Presenter.Path[start.Start.Presenter.Path.Count - 2]);
                var output = start.Output.ToString();
                Assert.Contains("(call +490000000000)", output);
                var mail = Directory.GetFiles(Path.Combine(start.DataFolder, "shared"), "mail-*").Single();
                Assert.StartsWith("To: support@examplebank.example", File.ReadAllText(mail));
            });
        }

        [Fact]
        public void Legal_ShowsTheBanksTexts_AndTheBundledTextForOneTheBankDoesNotKnow()
        {
            FreshStart.Run(start =>
            {
                Unlocked(start, "tab 5\nSelectItem 2.4\n");

                var legal = Assert.IsType<LegalViewModel>(start.Start.Presenter.Visible);
                Assert.Contains(legal.Items, i => i.Name == "Impressum" && i.Content.Contains("DRAVAVAN Bank (Stand-in)"));
                // Texts served by the bank carry content version 2; the bundled ones carry version
                // 1.
                Assert.Contains(legal.Items, i => i.Name == "Nutzungsbedingungen" && i.Content.Contains("content=\"2\""));
                // the bank serves no cash terms: the bundled text stands in
                Assert.Contains(legal.Items, i => i.Name == "Nutzungsbedingungen Bargeld" && i.Content.Contains("content=\"1\""));

                // Finds the cash terms' position in the list and turns it into the 1-based number
                // the console command takes; as the fourth item it gives 4.
                var cashTerms = legal.Items.Select((item, index) => (item, index)).Single(p => p.item.Name == "Nutzungsbedingungen Bargeld").index + 1;
                start.Launch("PasswordInput = Geheim-2026\nValidatePassword\ntab 5\nSelectItem 2.4\nShowAbstractWebViewViewModel " + cashTerms + "\n");

                var webView = Assert.IsType<WebViewViewModel>(start.Start.Presenter.Visible);
                Assert.Equal("Nutzungsbedingungen Bargeld", webView.Title);
                Assert.Contains("Zahlschein", webView.Content);
            });
        }

        [Fact]
        public void EldarelTerms_ShowTheBanksVersion_AndTheirAcceptanceIsKept()
        {
            FreshStart.Run(start =>
            {
                Unlocked(start, "tab 2\n");
                // the photo remittance opens the terms; on this machine it stops earlier (no camera), so they are opened as it does
                var remittance = Assert.IsType<NewRemittanceViewModel>(start.Start.Presenter.Visible);
                // RunAs shows the terms as if the remittance screen had requested them.
                ConsolePresenter.RunAs(remittance, () => start.Start.Presenter.Show(new MvxViewModelRequest(typeof(EldarelToSViewModel), null, null, null)));
                var service = Mvx.Resolve<IEldarelToSService>();
                Assert.False(start.Await(service.HasAcceptedCurrentToS()));
                // Waits up to 200 rounds of 50 ms, about 10 seconds, for the terms screen to be on
                // top with its content loaded.
                for (var i = 0; i < 200 && !(start.Start.Presenter.Visible is EldarelToSViewModel shown && shown.Content != null); i++)
                    start.Start.Ui.RunPending(TimeSpan.FromMilliseconds(50));

                var eldarelTerms = Assert.IsType<EldarelToSViewModel>(start.Start.Presenter.Visible);
                Assert.Contains("Fassung 2 der DRAVAVAN Bank", eldarelTerms.Content);
                eldarelTerms.AcceptToSCommand.Execute(null);
                // The accept command may finish later, so this polls up to 100 rounds of 50 ms,
                // about 5 seconds, before the final check.
                for (var i = 0; i < 100 && !start.Await(service.HasAcceptedCurrentToS()); i++)
                    start.Start.Ui.RunPending(TimeSpan.FromMilliseconds(50));

                Assert.True(start.Await(service.HasAcceptedCurrentToS()));
            });
        }

        [Fact]
        public void MoreBadge_CountsTheTelephoneBankingHighlight_AndMoreOffersTelephoneBanking()
        {
            FreshStart.Run(start =>
            {
                Unlocked(start, "");
                // what a synchronisation keeps from the bank's XKOLB "mobil" answer
                start.Await(Mvx.Resolve<ITelephoneBankingRelatedDataDataService>().InsertOrReplace(
                    new TelephoneBankingRelatedData { BankContactId = 1, TelephoneBankingEnabled = true, TelephoneBankingHighlight = true }));

                // The new launch reads the inserted data. The More tab then offers telephone
                // banking, the root host flags a new menu item, and the badge counts one.
                start.Launch("PasswordInput = Geheim-2026\nValidatePassword\ntab 5\n");

                var more = Assert.IsType<MoreViewModel>(start.Start.Presenter.Visible);
                Assert.Contains(more.Items.SelectMany(section => section.MoreItems), item => item.Title == "Telefonbanking");
                Assert.True(((RootViewModel)start.Start.Presenter.VisibleHosts.First()).IsNewMenuItemAvailable);
                Assert.Equal(1, start.Await(Mvx.Resolve<IMobileMenuChangeService>().GetMoreBadgeValue()));
            });
        }
    }
}
