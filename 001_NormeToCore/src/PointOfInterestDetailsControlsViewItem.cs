using System;
using System.Windows.Input;

namespace NormeTo.Core
{
	public class PointOfInterestDetailsControlsViewItem: ViewItem
	{
		PointOfInterestType type;
		bool hasPhone;
		bool hasCashPayoutAccount;
		bool hasCashPaymentAccount;
		ICommand directionsCommand;
		ICommand callCommand;
		ICommand createPayoutCommand;
		ICommand createPaymentCommand;
		ICommand shareCommand;

		public PointOfInterestDetailsControlsViewItem()
		{
		}

		public PointOfInterestType Type {
			get { return type; }
			set { type = value; }
		}

		public bool HasPhone {
			get { return hasPhone; }
			set { hasPhone = value; }
		}

		public bool HasCashPayoutAccount {
			get { return hasCashPayoutAccount; }
			set { hasCashPayoutAccount = value; }
		}

		public bool HasCashPaymentAccount {
			get { return hasCashPaymentAccount; }
			set { hasCashPaymentAccount = value; }
		}

		public ICommand DirectionsCommand {
			get { return directionsCommand; }
			set { directionsCommand = value; }
		}

		public ICommand CallCommand {
			get { return callCommand; }
			set { callCommand = value; }
		}

		public ICommand CreatePayoutCommand {
			get { return createPayoutCommand; }
			set { createPayoutCommand = value; }
		}

		public ICommand CreatePaymentCommand {
			get { return createPaymentCommand; }
			set { createPaymentCommand = value; }
		}

		public ICommand ShareCommand {
			get { return shareCommand; }
			set { shareCommand = value; }
		}
	}
}
