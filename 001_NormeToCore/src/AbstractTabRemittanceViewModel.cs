using System;
using System.Text;
using MvvmCross.Core.ViewModels;
using QuasaDex.Core.Core;
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core {
	public abstract class AbstractTabRemittanceViewModel : NMViewModel {
		#region Dependencies

		private readonly IBankContactDataService bankContactDataService;
		private readonly IMvxMessenger messenger;

		#endregion

		#region Variables
		private NewRemittanceViewModel.Input mInput;
		private MvxSubscriptionToken mNewRemittanceStateChangeToken;
		private TabRootViewBankContactUpdateState mHasBankContacts;
		private bool mIsNewRemittanceViewInSearchMode;
		#endregion

		#region Initializers
		public AbstractTabRemittanceViewModel (IBankContactDataService bankContactDataService, IMvxMessenger messenger)
		{
			this.bankContactDataService = bankContactDataService;
			this.messenger = messenger;

			// The token is kept in a field because MvvmCross messenger subscriptions are held
			// weakly by default and stop firing once the token is collected.
			mNewRemittanceStateChangeToken = this.messenger.Subscribe<NewRemittanceViewModelStateChangedMessage> (ListenNewRemittanceReloadSearchMode);
		}

		/// <summary>
		/// Init runs before Start and stores the input that Start forwards to
		/// NewRemittanceViewModel and that Title reads, so Title depends on this call.
		/// </summary>
		public void Init(NewRemittanceViewModel.Input input){
			mInput = input;

			mHasBankContacts = TabRootViewBankContactUpdateState.Unknown;

		}

		public override async void Start ()
		{
			base.Start();

			// The remitter account chooser is shown first, then the new remittance view with the
			// stored input.
			ShowViewModel<ChooseRemitterAccountViewModel>();

			ShowViewModel<NewRemittanceViewModel>(mInput);

			// Writing the backing field directly resets the state to Unknown without raising a
			// change notification.
			mHasBankContacts = TabRootViewBankContactUpdateState.Unknown;

			var bankContacts = await bankContactDataService.GetBankContacts (false);

			// The setter is used here so that PropertyChanged fires once the contacts arrive; for
			// example, 3 contacts give HasBankContact and 0 give HasNoBankContact.
			HasBankContacts = bankContacts.Count > 0 ? TabRootViewBankContactUpdateState.HasBankContact : TabRootViewBankContactUpdateState.HasNoBankContact;
		}
		#endregion

		#region Properties
		public TabRootViewBankContactUpdateState HasBankContacts{
			get{ return this.mHasBankContacts; }
			set{
				this.mHasBankContacts = value;
				RaisePropertyChanged ("HasBankContacts");
			}
		}

		public bool IsNewRemittanceViewInSearchMode{
			get{ return this.mIsNewRemittanceViewInSearchMode; }
			set{
				this.mIsNewRemittanceViewInSearchMode = value;
				RaisePropertyChanged ("IsNewRemittanceViewInSearchMode");
			}
		}

		/// <summary>
		/// Maps the input mode to a localized resource key; modes not listed get the generic new
		/// remittance title.
		/// </summary>
		public string Title{
			get{
				switch (mInput.InputMode) {
				case NewRemittanceInputMode.NewTemplate:
					return QuasaDex.Resources.Core.NMResources.GetString ("new_remittance_mode_newtemplate_title");
				case NewRemittanceInputMode.EditDateOrder:
					return QuasaDex.Resources.Core.NMResources.GetString ("new_remittance_mode_editdateorder_title");
				case NewRemittanceInputMode.EditStandingOrder:
					return QuasaDex.Resources.Core.NMResources.GetString ("new_remittance_mode_editstandingorder_title");
				case NewRemittanceInputMode.EditTemplate:
					return QuasaDex.Resources.Core.NMResources.GetString ("new_remittance_mode_edittemplate_title");
				default:
					return QuasaDex.Resources.Core.NMResources.GetString ("new_remittance_title");
				}
			}
		}
		#endregion

		#region MessengerListener
		/// <summary>
		/// Only the Search state sets the flag to true, and every other state clears it.
		/// </summary>
		void ListenNewRemittanceReloadSearchMode(NewRemittanceViewModelStateChangedMessage message){
			switch (message.ViewModelState) {
			case NewRemittanceViewModelState.Search:
				IsNewRemittanceViewInSearchMode = true;
				break;
			default:
				IsNewRemittanceViewInSearchMode = false;
				break;
			}
		}
		#endregion

		#region Commands
		/// <summary>
		/// A new command is built on each read, and it closes this view model.
		/// </summary>
		public IMvxCommand CloseCommand {
			get {
				return new MvxCommand (() => {
					Close(this);
				});
			}
		}
		#endregion
	}
}
