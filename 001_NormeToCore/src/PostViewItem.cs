/*
 * Wraps a post document and its related account as a selectable list item. Its display text and
 * icon indicator are computed from the wrapped objects each time they are read. Because these
 * values are derived rather than stored, nothing notifies the view when the document changes, so
 * the owner must call UpdateForChangeInPostDocument so that bindings re-read them. Selection is
 * the only state the item stores, and it raises its own notification.
 */
namespace NormeTo.Core
{
    public class PostViewItem : ViewItem
    {
        private PostDocument _postDocument;
        private Account _relatedAccount;

        private bool _isSelected;

        /// <summary>
        /// Both arguments must be non-null, because every display property dereferences them on
        /// each read.
        /// </summary>
        public PostViewItem(PostDocument postDocument, Account relatedAccount)
        {
            PostDocument = postDocument;
            RelatedAccount = relatedAccount;
        }

        public PostDocument PostDocument { get { return _postDocument; } private set { _postDocument = value; } }
        public Account RelatedAccount { get { return _relatedAccount; } private set { _relatedAccount = value; } }

        public string Name { get { return PostDocument.Name; } }
        public string DateDisplayString { get { return PostDocument.Date.ToGermanDateOnlyStringWithLeadingZerosInLocalTime(); } }
        /// <summary>
        /// Falls back to the account's Name when DisplayName is null or empty; for example, a
        /// DisplayName of "" shows Name.
        /// </summary>
        public string AccountName { get { return string.IsNullOrEmpty(RelatedAccount.DisplayName) ? RelatedAccount.Name : RelatedAccount.DisplayName; } }
        public string AccountIban { get { return RelatedAccount.Iban.ToReadableIban(); } }

        /// <summary>
        /// Each document kind has a read value and an unread value: the even number is the read one
        /// and the next odd number is the same kind unread.
        /// </summary>
        public enum PostDocumentKindIndicator
        {    
            Unknown = 0,
            UnknownUnread = 1,
            Statement = 2,
            StatementUnread = 3,
            CustomerAndAccountRelated = 4,
            CustomerAndAccountRelatedUnread = 5,
            SecurityPaperRelated = 6,
            SecurityPaperRelatedUnread = 7,
            ContractRelated = 8,
            ContractRelatedUnread = 9
        }

        public PostDocumentKindIndicator DocumentKindIndicator
        {
            get
            {
                switch (PostDocument.Kind)
                {
                    case PostDocument.PostDocumentKind.Statement:

                        return PostDocument.IsUnread ? PostDocumentKindIndicator.StatementUnread : PostDocumentKindIndicator.Statement;

                    case PostDocument.PostDocumentKind.CustomerAndAccountRelated:

                        return PostDocument.IsUnread ? PostDocumentKindIndicator.CustomerAndAccountRelatedUnread : PostDocumentKindIndicator.CustomerAndAccountRelated;

                    case PostDocument.PostDocumentKind.SecurityPaperRelated:

                        return PostDocument.IsUnread ? PostDocumentKindIndicator.SecurityPaperRelatedUnread : PostDocumentKindIndicator.SecurityPaperRelated;

                    case PostDocument.PostDocumentKind.ContractRelated:

                        return PostDocument.IsUnread ? PostDocumentKindIndicator.ContractRelatedUnread : PostDocumentKindIndicator.ContractRelated;

                    case PostDocument.PostDocumentKind.Unknown:
                    // Unknown and any kind not listed above both map to the Unknown pair.
                    default:

                        return PostDocument.IsUnread ? PostDocumentKindIndicator.UnknownUnread : PostDocumentKindIndicator.Unknown;
                }
            }
        }

        public bool IsUnread { get { return PostDocument.IsUnread; } }

        public bool IsSelected { get { return _isSelected; } set { _isSelected = value; RaisePropertyChanged(nameof(IsSelected)); } }

        /// <summary>
        /// Call this after the wrapped document's data changes, for example when its unread state
        /// flips, so every derived property, including the indicator, is re-read. IsSelected is
        /// left out because its setter already notifies.
        /// </summary>
        public void UpdateForChangeInPostDocument()
        {
            RaisePropertyChanged(() => Name);
            RaisePropertyChanged(() => DateDisplayString);
            RaisePropertyChanged(() => AccountName);
            RaisePropertyChanged(() => AccountIban);
            RaisePropertyChanged(() => DocumentKindIndicator);
            RaisePropertyChanged(() => IsUnread);
        }
    }
}
