using System.Collections.Generic;

namespace QuasaDex.Core.Core
{
    /// <summary>
    /// A section of a sectioned list: its header and its items.
    /// </summary>
    public class NMListSectionViewItem<TItem, THeader>
    {
        public THeader Header { get; set; }

        public IList<TItem> Items { get; set; }
    }

    /// <summary>
    /// A section of a sectioned list whose header is an item itself.
    /// </summary>
    public class NMListSectionViewItem<TItem> : NMListSectionViewItem<TItem, TItem>
    {
    }
}
