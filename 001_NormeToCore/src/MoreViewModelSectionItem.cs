/*
 * Pairs a section title with its list of MoreViewModelItem entries; the list reference passed in
 * or set is stored as given, so changes made through that list show here.
 */
using System.Collections.Generic;

namespace NormeTo.Core
{
    public class MoreViewModelSectionItem
    {
        private IList<MoreViewModelItem> _moreItems;

        public MoreViewModelSectionItem(string title, IList<MoreViewModelItem> moreItems)
        {
            Title = title;
            _moreItems = moreItems;
        }

        public string Title { get; set; }

        public IList<MoreViewModelItem> MoreItems
        {
            get
            {
                return _moreItems;
            }
            set
            {
                _moreItems = value;
            }
        }
    }
}
