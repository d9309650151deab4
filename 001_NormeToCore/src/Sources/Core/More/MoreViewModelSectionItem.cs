using System.Collections.Generic;

namespace NormeTo.Core
{
    public class MoreViewModelSectionItem
    {
        private IList<MoreViewModelItem> _moreItems;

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
