namespace NormeTo.Core
{
    /// <summary>
    /// This class presents an implementation for <see cref="IItemMovedToIndexArgs{T}"/>.
    /// </summary>
    /// <typeparam name="TItem">
    /// The type of the item that was moved.
    /// </typeparam>
    public class ItemMovedToIndexArgs<TItem> : IItemMovedToIndexArgs<TItem>
    {
        /// <summary>
        /// The item that was moved within the underlying list
        /// <see cref="ReorderableMvxCollection{T, TKey}"/>.
        /// </summary>
        private TItem item;
        
        /// <summary>
        /// The index of the item to which it was moved to within
        /// <see cref="ReorderableMvxCollection{T, TKey}"/>.
        /// </summary>
        private int destinationIndex;

        /// <summary>
        /// Initialises a new instance of the <see cref="ItemMovedToIndexArgs{TItem}"/> class.
        /// </summary>
        /// <param name="item">
        /// An <see cref="TItem"/> that represents the item that had been moved in
        /// <see cref="ReorderableMvxCollection{T, TKey}"/>.
        /// </param>
        /// <param name="destinationIndex">
        /// An <see cref="int"/> that represents the index of the item to which it was moved within
        /// the <see cref="ReorderableMvxCollection{T, TKey}"/>.
        /// </param>
        public ItemMovedToIndexArgs(TItem item, int destinationIndex)
        {
            // Both values go through private setters, so the arguments cannot be changed after
            // construction from outside this class.
            this.Item = item;
            // The index is stored exactly as given and is never checked against any list, so
            // receivers must not assume it is in range.
            this.DestinationIndex = destinationIndex;
        }

        /// <summary>
        /// Gets the item that was moved within the underlying list
        /// <see cref="ReorderableMvxCollection{T, TKey}"/>.
        /// </summary>
        public TItem Item
        {
            get
            {
                return this.item;
            }

            private set
            {
                this.item = value;
            }
        }

        /// <summary>
        /// Gets the index of the item to which it was moved to within
        /// <see cref="ReorderableMvxCollection{T, TKey}"/>.
        /// </summary>
        public int DestinationIndex
        {
            get
            {
                return this.destinationIndex;
            }

            private set
            {
                this.destinationIndex = value;
            }
        }
    }
}
