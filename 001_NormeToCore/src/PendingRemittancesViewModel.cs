/*
 * Loads pending date orders and standing orders, pairs each order with its remitter account, and
 * exposes them as titled sections in Items for binding. Orders load when the view appears, which
 * also subscribes to UpdatePendingOrdersMessage so later updates reload the list, and disappearing
 * drops that subscription. The commands close this view or open the detail view for a chosen
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using QuasaDex.Core.Core;
using QuasaDex.Resources.Core;
using DDBAC.Net.Services;
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
    public class PendingRemittancesViewModel : NMViewModel, INMCloseableViewModel
    {
        private readonly IPendingOrdersDataService _pendingOrderDataService;
        private readonly IAccountDataService _accountDataService;
        private readonly IMvxMessenger _messageService;
        /// <summary>
        /// Holds the messenger subscription from appearing until disappearing, and is null while no
        /// subscription is active.
        /// </summary>
        MvxSubscriptionToken _subscriptionToken;

        public PendingRemittancesViewModel(IPendingOrdersDataService pendingOrderDataService, IAccountDataService accountDataService, IMvxMessenger messageService)
        {
            _pendingOrderDataService = pendingOrderDataService;
            _accountDataService = accountDataService;
            _messageService = messageService;
        }

        public void Init()
        {
        }

        public async override void OnViewModelWillAppear()
        {
            base.OnViewModelWillAppear();
            Items = await ObtainOrders();
            _subscriptionToken = _messageService.Subscribe<UpdatePendingOrdersMessage>(OnPendingOrdersUpdate);
        }

        async void OnPendingOrdersUpdate(UpdatePendingOrdersMessage message)
        {
            Items = await ObtainOrders();
        }

        public override void OnViewModelWillDisappear()
        {
            base.OnViewModelWillDisappear();
            // Clearing the token after unsubscribing means a repeated disappear call, or one
            // without a prior appear, does nothing.
            if (_subscriptionToken != null)
            {
                _messageService.Unsubscribe<UpdatePendingOrdersMessage>(_subscriptionToken);
                _subscriptionToken = null;
            }
        }

        public IList<OrderSectionItem> _items = new List<OrderSectionItem>();
        public IList<OrderSectionItem> Items
        {
            get
            {
                return _items;
            }
            set
            {
                _items = value;
                // The whole list is replaced rather than edited, so this one notification is what
                // makes bound views redraw.
                RaisePropertyChanged("Items");
            }
        }

        private async Task<IList<OrderSectionItem>> ObtainOrders()
        {
            var dateOrders = await ObtainOrdersForType(OrderType.DateOrder, NMResources.GetString("pending_remittances_view_date_orders"));
            var standingOrders = await ObtainOrdersForType(OrderType.StandingOrder, NMResources.GetString("pending_remittances_view_standing_orders"));

            // The order of this list sets the display order: standing orders come first even
            // though date orders are fetched first.
            return new List<OrderSectionItem> { standingOrders, dateOrders };
        }

        private async Task<OrderSectionItem> ObtainOrdersForType(OrderType type, string displayName)
        {
            var items = new List<OrderItem>();
            var orders = await _pendingOrderDataService.GetPendingOrders(type);
            // Each account lookup is awaited in turn, so the section is ready only after one
            // lookup per order has finished.
            foreach (var order in orders)
            {
                var account = await _accountDataService.GetAccountById(order.RemitterAccountId);
                items.Add(new OrderItem { PendingOrder = order, RemitterAccount = account });
            }

            // OrderBy sorts ascending and is stable, so orders with equal execution dates keep the
            // order the service returned.
            return new OrderSectionItem { Title = displayName, OrderItems = items.OrderBy(o => o.PendingOrder.DateOfExecution).ToList() };
        }

        public IMvxCommand CloseCommand
        {
            get
            {
                return new MvxCommand(() =>
                    {
                        base.Close(this);
                    });
            }
        }

        public IMvxCommand ShowOrderDetailCommand
        {
            get
            {
                return new MvxCommand<OrderItem>((item) =>
                {
                    // The detail view receives both ids as navigation parameters named
                    // pendingOrderId and accountId.
                    base.ShowViewModel<PendingOrderDetailViewModel>(new { pendingOrderId = item.PendingOrder.Id.Value, accountId = item.RemitterAccount.Id.Value });    
                });
            }
        }
    }
}
