/*
 * Drives the post box through typed commands and checks the view models and the files left in the
 * data folder. The first test covers the full path. It lists five documents in a fixed order,
 * opens one and shares it as a PDF, and narrows the list by an account filter. It then marks a
 * document read on the unread tab, after which the root flag clears and bank.json records Read.
 * The second test writes a copy of bank.json with empty document arrays and points DDBAC_BANK_DATA
 * at it. It then expects an empty inbox and no alert.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using NormeTo.Core;
using Xunit;
using static NormeTo.Console.Tests.AccountMovementsJobTests;
using static NormeTo.Console.Tests.FreshStart;

namespace NormeTo.Console.Tests
{
    /// <summary>The post box, typed into the program's start.</summary>
    public class PostBoxJobTests
    {
        [Fact]
        public void PostBox_ListsDocuments_OpensAndSharesPdf_AccountFilterNarrows_MarksReadAndLowersBadge()
        {
            FreshStart.Run(start =>
            {
                start.Launch(OnBoarding);
                // tab 4 opens the post box, and its PIN prompt is answered with 24680, the PIN
                // used for the contact elsewhere in these tests.
                start.Launch(Unlock + AddDravavanContact + "tab 4\n24680\n2\n");
                var all = Assert.IsType<AllPostViewModel>(start.Start.Presenter.Visible);
                // The documents arrive asynchronously, so the test polls until all five are there
                // before comparing names; the order is compared exactly.
                WaitFor(start, () => all.Items.Count == 5);
                Assert.Equal(new[] { "Kontoauszug Nr. 12", "Information", "Hinweis Zinsänderung", "Kontoauszug Nr. 11", "Kontoauszug Nr. 3" }, all.Items.Select(i => i.Name));
                // The root view model lies somewhere on the presenter's path, not on top; its
                // unread flag is the badge checked again at the end.
                var root = Assert.IsType<RootViewModel>(start.Start.Presenter.Path.First(v => v is RootViewModel));
                Assert.True(root.HasUnreadPostDocuments);

                // Typed item numbers are 1-based, so ShowDocument 1 opens the first listed item,
                // Kontoauszug Nr. 12.
                Type(start, "ShowDocument 1\n");
                var viewer = Assert.IsType<PostViewerViewModel>(start.Start.Presenter.Visible);
                // The viewer gets its document asynchronously, so Share is typed only once
                // PostDocumentUri is set.
                WaitFor(start, () => viewer.PostDocumentUri != null);
                Type(start, "Share\nClose\n");
                // Sharing must leave exactly one file in the shared folder, since Single fails on
                // none or several, and the file's text must start with the PDF header.
                var pdf = Directory.GetFiles(Path.Combine(start.DataFolder, "shared")).Single();
                Assert.StartsWith("%PDF", File.ReadAllText(pdf));
                // After viewing, the first item's unread flag clears, polled because the change
                // may come late.
                WaitFor(start, () => !all.Items[0].IsUnread);

                // With filter item 2.2 only two documents remain, checked as an exact sequence.
                Type(start, "ShowPostFilter\nSelectViewItem 2.2\n");
                WaitFor(start, () => all.Items.Select(i => i.Name).SequenceEqual(new[] { "Hinweis Zinsänderung", "Kontoauszug Nr. 3" }));
                Type(start, "ShowPostFilter\nSelectViewItem 2.1\ntab 4.2\n");

                var unread = Assert.IsType<UnreadPostViewModel>(start.Start.Presenter.Visible);
                var information = unread.Items.Single(i => i.Name == "Information");
                // The command takes a 1-based position, hence IndexOf plus one, because the test
                // does not fix where Information stands in the unread list.
                Type(start, "MarkDocumentAsRead " + (unread.Items.IndexOf(information) + 1) + "\n");
                WaitFor(start, () => !information.IsUnread);
                // Information was the last unread document, so marking it must clear the root
                // flag.
                Assert.False(root.HasUnreadPostDocuments);
                // The read state must also persist: documents are gathered across all accounts in
                // bank.json, and the one titled Information must have Read set.
                var documents = JObject.Parse(File.ReadAllText(Path.Combine(start.DataFolder, "bank.json")))["Accounts"].SelectMany(a => a["Documents"]);
                Assert.True((bool)documents.Single(d => (string)d["Title"] == "Information")["Read"]);
            });
        }

        [Fact]
        public void PostBox_WithoutDocuments_ShowsEmptyList()
        {
            FreshStart.Run(start =>
            {
                start.Launch(OnBoarding);
                start.Launch(Unlock + AddDravavanContact);
                // A copy of the bank data in which every account's Documents becomes an empty
                // array.
                var bank = JObject.Parse(File.ReadAllText(Path.Combine(start.DataFolder, "bank.json")));
                foreach (var account in bank["Accounts"])
                    account["Documents"] = new JArray();
                var emptyBank = Path.Combine(start.DataFolder, "bank-without-documents.json");
                File.WriteAllText(emptyBank, bank.ToString());
                // Set before the next Launch, so that start reads the copy with no documents.
                System.Environment.SetEnvironmentVariable("DDBAC_BANK_DATA", emptyBank);

                start.Launch(Unlock + "tab 4\n24680\n1\n");
                var all = Assert.IsType<AllPostViewModel>(start.Start.Presenter.Visible);
                // Emptiness is checked only once IsProcessing turns false, that is, after loading
                // has finished.
                WaitFor(start, () => !all.IsProcessing);

                Assert.Empty(all.Items);
                Assert.True(all.IsInboxEmpty);
                // An empty inbox is a normal state, so no alert may appear in the output.
                Assert.DoesNotContain("[alert]", start.Output.ToString());
            });
        }
    }
}
