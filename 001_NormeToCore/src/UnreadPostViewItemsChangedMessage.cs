using System.Collections.Generic;
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	/// <summary>
	/// Carries the (filtered) list of unread post documents to the "unread" tab of the post box.
	/// </summary>
	public class UnreadPostViewItemsChangedMessage : MvxMessage
	{
		public UnreadPostViewItemsChangedMessage(object sender, IList<PostViewItem> unreadPostViewItems) : base(sender)
		{
			UnreadPostViewItems = unreadPostViewItems;
		}

		public IList<PostViewItem> UnreadPostViewItems { get; private set; }
	}
}
