/*
 * Shows one pending order and lets the user edit, delete or close it. Init looks up the pending
 * order and the remitter account by id, then wraps both in an OrderItem exposed as Order, which is
 * the only property that notifies the view. Editing opens a remittance editor prefilled from
 * Order. Deleting asks for confirmation and then hands the order to the security check with a
 * cancel action, and closing dismisses this view model.
 */
using System;
using System.Text;

using MvvmCross.Core.ViewModels;
using QuasaDex.Core.Core;


using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;
using QuasaDex.Misc.Core;

namespace NormeTo.Core
{
	public class PendingOrderDetailViewModel : NMViewModel, INMCloseableViewModel
	{
		private readonly IPendingOrdersDataService pendingOrdersDataService;
		private readonly IAccountDataService accountDataService;
		private readonly INMDeviceInfoService deviceInfoService;
		private readonly IAsyncAlertService asyncAlertService;

		private PendingOrder pendingOrder;
		private Account remitterAccount;
		private OrderItem order;

		public PendingOrderDetailViewModel(IPendingOrdersDataService pendingOrderDataService, IAccountDataService accountDataService, INMDeviceInfoService deviceInfoService, IAsyncAlertService asyncAlertService)
		{
			this.pendingOrdersDataService = pendingOrderDataService;
			this.accountDataService = accountDataService;
			this.deviceInfoService = deviceInfoService;
			this.asyncAlertService = asyncAlertService;
			// Gives bindings a non-null Order before Init has finished loading.
			this.order = new OrderItem ();
		}

		/// <summary>
		/// Being async void, callers cannot await this, and the two lookups run one after the
		/// other. Until both finish, PendingOrder and RemitterAccount stay null.
		/// </summary>
		public async void Init(int pendingOrderId, int accountId)
		{
			this.PendingOrder = await this.pendingOrdersDataService.GetPendingOrder (pendingOrderId);
			this.RemitterAccount = await this.accountDataService.GetAccountById (accountId);
			this.Order = new OrderItem (PendingOrder, RemitterAccount);
		}

		/// <summary>
		/// This setter and the RemitterAccount setter raise no change notification, so views only
		/// see the loaded data when Order is replaced.
		/// </summary>
		public PendingOrder PendingOrder
		{
			get
			{
				return this.pendingOrder;
			}
			set
			{
				this.pendingOrder = value;
			}
		}

		public Account RemitterAccount
		{
			get
			{
				return this.remitterAccount;
			}
			set
			{
				this.remitterAccount = value;
			}
		}

		public OrderItem Order
		{
			get
			{
				return this.order;
			}
			set
			{
				this.order = value;
				this.RaisePropertyChanged("Order");
			}
		}

		/// <summary>
		/// Each read of a command property builds a new MvxCommand.
		/// </summary>
		public IMvxCommand EditOrderCommand
		{
			get
			{
				return new MvxCommand (EditOrder);
			}
		}

		public IMvxCommand DeleteOrderCommand
		{
			get
			{
				return new MvxCommand (DeleteOrder);
			}
		}

		public IMvxCommand CloseCommand
		{
			get
			{
				return new MvxCommand (CloseView);
			}
		}

		/// <summary>
		/// Reads PendingOrder and RemitterAccount directly rather than Order, so Init must have
		/// completed and the Id values must be set for the Value reads to succeed.
		/// </summary>
		private void ShowOrderSecurityCheck()
		{
			OrderSecurityCheckViewModel.Input input = null;

			// A non-null Cycle selects the standing-order input, which also carries Cycle and
			// FinalExecution; otherwise the date-order input is used.
			if (this.PendingOrder.Cycle != null)
			{
				input = OrderSecurityCheckViewModel.Input.CreateStandingOrderInput (OrderAction.Cancel,
					null,
					this.PendingOrder.Id.Value,
					this.RemitterAccount.Id.Value,
					this.PendingOrder.RemitteeName,
					this.PendingOrder.RemitteeIban,
					this.PendingOrder.Amount,
					this.PendingOrder.Currency.Abbreviation,
					this.PendingOrder.IntendedUse,
					this.PendingOrder.DateOfExecution,
					this.PendingOrder.Cycle,
					this.PendingOrder.FinalExecution,
					false,
					null);
			}
			else
			{
				input = OrderSecurityCheckViewModel.Input.CreateDateOrderInput (OrderAction.Cancel,
					null,
					this.PendingOrder.Id.Value,
					this.RemitterAccount.Id.Value,
					this.PendingOrder.RemitteeName,
					this.PendingOrder.RemitteeIban,
					this.PendingOrder.Amount,
					this.PendingOrder.Currency.Abbreviation,
					this.PendingOrder.IntendedUse,
					this.PendingOrder.DateOfExecution,
					false,
					null);
			}

			ShowViewModel<OrderSecurityCheckViewModel> (input);
		}

		private void EditOrder()
		{
			Type viewModelType = null;

			// Android opens the root view model, and other platforms open NewRemittanceViewModel
			// directly; both receive the same NewRemittanceViewModel input.
			if (this.deviceInfoService.Platform == NMPlatform.Android)
			{
				viewModelType = typeof(NewRemittanceRootViewModel);
			}
			else
			{
				viewModelType = typeof(NewRemittanceViewModel);
			}

			// Chooses the editor by the order's Type, not by Cycle as the security check does. Any
			// other type opens nothing.
			switch (this.Order.PendingOrder.Type)
			{
				case OrderType.DateOrder:
					ShowViewModel (viewModelType, NewRemittanceViewModel.Input.CreateEditDateOrderInput (Order.PendingOrder.Id.Value,
						this.Order.RemitterAccount.Id.Value,
						this.Order.PendingOrder.Amount,
						this.Order.PendingOrder.RemitteeName,
						this.Order.PendingOrder.RemitteeIban,
						this.Order.PendingOrder.IntendedUse,
						this.Order.PendingOrder.DateOfExecution));
					break;
				case OrderType.StandingOrder:
					// The int cast requires Id to have a value, just as Value does in the
					// date-order branch.
					ShowViewModel (viewModelType, NewRemittanceViewModel.Input.CreateEditStandingOrderInput ((int)Order.PendingOrder.Id,
						Order.RemitterAccount.Id.Value,
						Order.PendingOrder.Amount,
						Order.PendingOrder.RemitteeName,
						Order.PendingOrder.RemitteeIban,
						Order.PendingOrder.IntendedUse,
						Order.PendingOrder.DateOfExecution,
						Order.PendingOrder.Cycle,
						Order.PendingOrder.FinalExecution));
					break;
			}
		}

		private async void DeleteOrder()
		{
			string title = NMResources.GetString ("pending_order_delete_confirmation_alert_title");
			string message = NMResources.GetString ("pending_order_delete_confirmation_alert_message");
			string confirm = NMResources.GetString ("pending_order_delete_confirmation_alert_confirm");
			string decline = NMResources.GetString ("pending_order_delete_confirmation_alert_decline");

			var result = await this.asyncAlertService.ShowConfirmationAlert (title, message, confirm, decline);

			// Declining or any other result leaves the order untouched. Confirming does not delete
			// anything here; it only starts the security check.
			if (result == ConfirmationAlertResult.Confirmed)
			{
				this.ShowOrderSecurityCheck ();
			}
		}

		private void CloseView()
		{
			Close (this);
		}
	}
}
