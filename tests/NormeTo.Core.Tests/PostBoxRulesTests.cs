/*
 * Checks two post box rules: that a document title maps to a document kind, and that the unread
 * count service keeps one count per bank contact and publishes the sum of all counts through an
 * MvvmCross messenger.
 */
using MvvmCross.Plugins.Messenger;
using Xunit;

namespace NormeTo.Core.Tests
{
    /// <summary>The rules the post box rests on.</summary>
    public class PostBoxRulesTests
    {
        /// <summary>
        /// The first and last cases differ only by "Nr. 12", and a statement title without it is
        /// expected to give Unknown rather than Statement.
        /// </summary>
        [Theory]
        [InlineData("Kontoauszug Nr. 12 0471100001", PostDocument.PostDocumentKind.Statement)]
        [InlineData("Information 0471100001", PostDocument.PostDocumentKind.CustomerAndAccountRelated)]
        [InlineData("Depotauszug 0471100009", PostDocument.PostDocumentKind.SecurityPaperRelated)]
        [InlineData("Vertrag 0471100001", PostDocument.PostDocumentKind.ContractRelated)]
        [InlineData("Kontoauszug 0471100001", PostDocument.PostDocumentKind.Unknown)]
        public void DocumentKind_FollowsTheDravavanTitle(string title, PostDocument.PostDocumentKind kind)
        {
            Assert.Equal(kind, new PostDocumentKindService().GetPostDocumentKindFromDravavanTitle(title));
        }

        [Fact]
        public void UnreadBadge_CountsPerContact_AndNeverGoesBelowZero()
        {
            var messenger = new MvxMessengerHub();
            int total = -1;
            // A strong reference keeps the lambda alive for the whole test, and total starts at -1
            // so that a message that never arrives cannot pass for a count of zero.
            var token = messenger.Subscribe<UnreadPostDocumentCountChangedMessage>(m => total = m.TotalCountOfUnreadPostDocuments, MvxReference.Strong);
            var unread = new UnreadPostDocumentsDataService(messenger);

            // Contact 2 is set to 1 and contact 1 is set to 2, so the published total is 1 + 2 =
            // 3.
            unread.SetNumberOfUnreadPostDocuments(2, 1).Wait();
            unread.SetNumberOfUnreadPostDocuments(1, 2).Wait();
            Assert.Equal(3, total);

            // The first decrement takes contact 2 from 1 to 0. The second one leaves it at 0, so
            // the total drops only once, from 3 to 2.
            unread.DecrementNumberOfUnreadPostDocumentsForBankContact(2).Wait();
            unread.DecrementNumberOfUnreadPostDocumentsForBankContact(2).Wait();
            Assert.Equal(2, total);

            // Removing contact 1 drops its 2, which leaves contact 2's 0 and a total of 0.
            unread.RemoveUnreadPostDocumentsCountForBankContact(1).Wait();
            Assert.Equal(0, total);
        }
    }
}
