namespace NormeTo.Core
{
	/// <summary>
	/// Provides data for long-tapping post document items in list. Contains the post document and its index.
	/// </summary>
	public class PostDocumentLongTappedItemAndIndexArgs<TItem> : IItemLongTappedItemAndIndexArgs<TItem>
	{
		/// <summary>
		/// Initializes an intance of the <see cref="PostDocumentLongTappedItemAndIndexArgs{TItem}"/> class.
		/// </summary>
		public PostDocumentLongTappedItemAndIndexArgs(TItem item, int index)
		{
			// Both values are set only here, so the args stay fixed once raised.
			Item = item;
			Index = index;
		}

		/// <summary>
		/// Returns the item on which was the longtap performed.
		/// </summary>
		public TItem Item { get; private set; }

		/// <summary>
		/// Returns the index of item on which was the longtap performed.
		/// </summary>
		public int Index { get; private set; }
	}
}
