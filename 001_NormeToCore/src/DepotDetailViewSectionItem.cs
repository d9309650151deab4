/*
 * Groups detail rows under a section title. The title is fixed at construction, while callers
 * assign the Items list afterwards.
 */
using System;
using System.Collections.Generic;

namespace NormeTo.Core
{
    public class DepotDetailViewSectionItem
    {
        #region Private members

        private String                       _title;
        private IList<DepotDetailViewItem> _items;

        #endregion

        #region Constructors

        public DepotDetailViewSectionItem(String title)
        {
            Title = title;
        }

        #endregion

        #region Public properties

        public String Title
        {
            get
            {
                return _title;
            }
            private set
            {
                _title = value;
            }
        }

        /// <summary>
        /// Stays null until assigned; the setter stores the caller's list reference and raises no
        /// change notification.
        /// </summary>
        public IList<DepotDetailViewItem> Items
        {
            get
            {
                return _items;
            }
            set
            {
                _items = value;
            }
        }

        #endregion
    }
}
