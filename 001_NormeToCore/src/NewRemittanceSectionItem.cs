/*
 * Groups remittance form items under a section title. The constructor starts with an empty title
 * and an empty list, so neither is null unless a caller later assigns null.
 */
using System.Collections.Generic;

namespace NormeTo.Core
{
    public class NewRemittanceSectionItem : INewRemittanceSectionItem
    {
        private string _title;
        private IList<INewRemittanceItem> _items;

        public NewRemittanceSectionItem()
        {
            Title = string.Empty;
            RemittanceItems = new List<INewRemittanceItem>();
        }

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public IList<INewRemittanceItem> RemittanceItems
        {
            get { return _items; }
            set { _items = value; }
        }
    }
}
