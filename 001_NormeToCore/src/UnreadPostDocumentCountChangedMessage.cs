using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	/// <summary>
	/// Published when the number of unread post documents changes; drives the post box badge.
	/// </summary>
	public class UnreadPostDocumentCountChangedMessage : MvxMessage
	{
		public UnreadPostDocumentCountChangedMessage(object sender, int totalCountOfUnreadPostDocuments) : base(sender)
		{
			TotalCountOfUnreadPostDocuments = totalCountOfUnreadPostDocuments;
		}

		public int TotalCountOfUnreadPostDocuments { get; private set; }

		public bool HasUnreadPostDocuments
		{
			get { return TotalCountOfUnreadPostDocuments > 0; }
		}
	}
}
