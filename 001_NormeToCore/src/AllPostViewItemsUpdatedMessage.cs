using System.Collections.Generic;
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	/// <summary>
	/// Carries the (filtered) list of all post documents to the "all" tab of the post box.
	/// </summary>
	public class AllPostViewItemsUpdatedMessage : MvxMessage
	{
		/// <summary>
		/// postViewItems may be null; AllPostViewModel substitutes an empty list.
		/// </summary>
		public AllPostViewItemsUpdatedMessage(object sender, IList<PostViewItem> postViewItems) : base(sender)
		{
			PostViewItems = postViewItems;
		}

		public IList<PostViewItem> PostViewItems { get; private set; }
	}
}
