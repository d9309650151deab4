/*
 * Holds a titled group of order items for a sectioned list. Both properties raise change
 * notification, so a bound header and list refresh when they are replaced. The constructor with
 * arguments goes through those setters, while the parameterless one leaves Title and OrderItems
 * null.
 */
using System.Collections.Generic;

namespace NormeTo.Core
{
    public class OrderSectionItem : ViewItem
    {
        private string _title;
        private IList<OrderItem> _orderItems;

        public OrderSectionItem()
        {
        }

        public OrderSectionItem(string title, IList<OrderItem> orderItems)
        {
            Title = title;
            OrderItems = orderItems;
        }

        public string Title 
        { 
            get
            {
                return _title;
            }
            set
            {
                _title = value;
                RaisePropertyChanged("Title");
            } 
        }

        public IList<OrderItem> OrderItems 
        { 
            get
            {
                return _orderItems;
            }
            set
            {
                _orderItems = value;
                // Only replacing the whole list notifies; edits inside it do not.
                RaisePropertyChanged("OrderItems");
            } 
        }
    }
}
