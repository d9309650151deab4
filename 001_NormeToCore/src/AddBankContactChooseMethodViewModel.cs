/*
 * MvvmCross view model for choosing how to add a bank contact, either by key data or by PIN/TAN.
 * Init copies a navigation Input into private fields and two flags. The two show commands read
 * those fields and open the matching method view model. Whether a user id was supplied decides
 * which Input overload that view model gets. Close dismisses the modal through a presentation
 * hint.
 */
using MvvmCross.Core.ViewModels;
using QuasaDex.Core.Core;

namespace NormeTo.Core
{
    public class AddBankContactChooseMethodViewModel : NMViewModel
    {
        /// <summary>
        /// Written only in Init and null until it runs, so a command run before Init forwards
        /// nulls.
        /// </summary>
        private string _bankCode;
        private string _bankName;
        private string _bankBic;
        private string _userId;

        private string _userIdHintText;
        private string _customerIdHintText;

        public AddBankContactChooseMethodViewModel()
        {
        }

        /// <summary>
        /// Every command reads the state set here, so this has to run before any command executes.
        /// </summary>
        public void Init(AddBankContactChooseMethodViewModel.Input input)
        {
            _bankCode = input.BankCode;
            _bankName = input.BankName;
            _bankBic = input.BankBic;
            _userId = input.UserId;

            SupportsPinTanMethod = input.BankSupportsPinTanMethod;
            SupportsKeyFileMethod = input.BankSupportsKeyFileMethod;

            _userIdHintText = input.UserIdHintText;
            _customerIdHintText = input.CustomerIdHintText;
        }

        /// <summary>
        /// Each read of this property builds a new command object.
        /// </summary>
        public IMvxCommand ShowKeyDataMethodViewModelCommand
        {
            get
            {
                return new MvxCommand(ShowKeyDataMethodViewModel);
            }
        }

        public IMvxCommand ShowPinTanMethodViewModelCommand
        {
            get
            {
                return new MvxCommand(ShowPinTanMethodViewModel);
            }
        }

        public IMvxCommand CloseCommand
        {
            get
            {
				return new MvxCommand(Close);
            }
        }

        /// <summary>
        /// Only set in Init. Neither show method checks these flags, so both commands run whatever
        /// their values.
        /// </summary>
        public bool SupportsPinTanMethod { get; private set; }
        public bool SupportsKeyFileMethod { get; private set; }

        private void ShowKeyDataMethodViewModel()
        {
            // A null or empty user id picks the three-argument Input. Otherwise the user id goes
            // along with a true flag. Hint texts are not passed on this path.
            if (string.IsNullOrEmpty(_userId))
            {
                ShowViewModel<AddBankContactKeyDataMethodViewModel>(new AddBankContactKeyDataMethodViewModel.Input(_bankCode, _bankName, _bankBic));
                return;
            }

            ShowViewModel<AddBankContactKeyDataMethodViewModel>(new AddBankContactKeyDataMethodViewModel.Input(_bankCode, _bankName, _bankBic, _userId, true));
        }

        private void ShowPinTanMethodViewModel()
        {
            // Both branches pass the two hint texts. The user id is inserted before them only when
            // it is non-empty.
            if (string.IsNullOrEmpty(_userId))
            {
				ShowViewModel<AddBankContactPinTanMethodViewModel>(new AddBankContactPinTanMethodViewModel.Input(_bankCode, _bankName, _bankBic, _userIdHintText, _customerIdHintText));
                return;
            }

			ShowViewModel<AddBankContactPinTanMethodViewModel>(new AddBankContactPinTanMethodViewModel.Input(_bankCode, _bankName, _bankBic, _userId, _userIdHintText, _customerIdHintText));
        }

		private void Close()
		{
			// Sends a hint for the presenter to close the modal navigation, rather than closing
			// this view model by itself.
			this.ChangePresentation(new CloseNavigatedModalViewModelHint());
		}

		/// <summary>
		/// The first two-value-shorter constructor leaves UserId null, which the show methods treat
		/// as no user id. The parameterless one leaves every string null and both flags false.
		/// </summary>
		public class Input
		{
			public Input()
			{
			}

			public Input(string bankCode, string name, string bic, bool supportsPinTanMethod, bool supportsKeyFileMethod, string userIdHintText, string customerIdHintText)
			{
				BankCode = bankCode;
				BankName = name;
				BankBic = bic;
				BankSupportsPinTanMethod = supportsPinTanMethod;
				BankSupportsKeyFileMethod = supportsKeyFileMethod;
				UserIdHintText = userIdHintText;
				CustomerIdHintText = customerIdHintText;
			}

		    public Input(string bankCode, string name, string bic, string userId, bool supportsPinTanMethod, bool supportsKeyFileMethod, string userIdHintText, string customerIdHintText)
		    {
		        BankCode = bankCode;
		        BankName = name;
		        BankBic = bic;
		        UserId = userId;
		        BankSupportsPinTanMethod = supportsPinTanMethod;
		        BankSupportsKeyFileMethod = supportsKeyFileMethod;
		        UserIdHintText = userIdHintText;
		        CustomerIdHintText = customerIdHintText;
		    }

		    public string BankCode { get; private set; }
			public string BankName { get; private set; }
			public string BankBic { get; private set; }
			public string UserId { get; private set; }
			public bool BankSupportsPinTanMethod { get; private set; }
			public bool BankSupportsKeyFileMethod { get; private set; }

			public string UserIdHintText { get; private set; }
			public string CustomerIdHintText { get; private set; }
		}
    }
}
