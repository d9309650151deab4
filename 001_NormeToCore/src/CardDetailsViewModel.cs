/*
 * Shows one card's details on screen. Init copies a card into formatted display properties, and
 * each setter raises change notices for its value and for the matching hide flag. Start sets an
 * active flag, the disappear hook clears it, and the appear hook reads it. The first appearance
 * after Start just returns, but a later reappearance clears the process service's authorisation
 * flag and closes the view model. Label texts are read from resource strings on each get.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Linq.Expressions;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;


namespace NormeTo.Core
{
	public class CardDetailsViewModel : BaseViewModel
	{
		/// <summary>
		/// Services
		/// </summary>
		readonly INMDeviceInfoService nMDeviceInfoService;
		readonly ICardManagementProcessService cardManagementProcessService;
		readonly IIBANCalculatorService ibanCalculatorService;

		/// <summary>
		/// True from Start until the view disappears, so a reappearance after leaving finds it
		/// false and closes the screen.
		/// </summary>
		bool isActive;

		public CardDetailsViewModel(IIBANCalculatorService ibanCalculatorService, ICardManagementProcessService cardManagementProcessService, INMDeviceInfoService nMDeviceInfoService)
		{
			this.cardManagementProcessService = cardManagementProcessService;

			this.ibanCalculatorService = ibanCalculatorService;

			this.nMDeviceInfoService = nMDeviceInfoService;
		}

		public void Init(Card card)
		{
			CardType = card.CardType;
			// Puts a space before each run of four digits, then trims the leading one, so
			// "1234567812345678" becomes "1234 5678 1234 5678". A leftover of fewer than four
			// digits stays joined to the group before it.
			CardNumber = Regex.Replace(card.Pan, @"\d{4}", " $0").TrimStart(); ;
			// String.Format writes nothing for a null name, so two null names give a single space
			// and ShouldHideCardHolder turns true.
			CardHolder = String.Format("{0} {1}", card.NameOwner1, card.NameOwner2);
			// Adds a space after each group of four letters or digits, so a 22-character IBAN
			// becomes five spaced groups followed by the last two characters.
			IBANValue = Regex.Replace(ibanCalculatorService.ConvertToStandardGermanIban(card.BankCode, card.AccountNumber), @"\w{4}", "$0 ").TrimStart();
			// Reads the expiry as three two-digit pairs and keeps the third and second, so
			// "251231" shows "31/12". A value without six digits stays unchanged.
			CardExpiry = Regex.Replace(card.Expiry, @"(\d{2})(\d{2})(\d{2})", "$3/$2");
			CVCValue = card.CVC;
			CreditLimit = card.Disposition;
		}


		#region Overrides

		public override void Start()
		{
			base.Start();

			isActive = true;
		}

		/// <summary>
		/// Runs as async void, so the caller does not wait for the delay and close to finish.
		/// </summary>
		public override async void OnViewModelWillAppear()
		{
			base.OnViewModelWillAppear();

			//Check if we should go back to pending requests screen because PIN has been blocked

			if(isActive)
			{
				return;
			}

			// Cleared before closing, so the card management process does not keep the user
			// authorised after leaving this screen.
			cardManagementProcessService.KeepUserAuthorised = false;

			if(nMDeviceInfoService.Platform == NMPlatform.iOS)
			{
				// Only on iOS, closing waits half a second after the view starts to appear.
				await Task.Delay(500);
			}

			Close(this);
		}

		public override void OnViewModelWillDisappear()
		{
			base.OnViewModelWillDisappear();

			isActive = false;
		}

		#endregion


		#region Labels

		public string Title
		{
			get
			{
				return NMResources.GetString("card_details_title");
			}
		}

		public string CardTypeTitle
		{
			get
			{
				return NMResources.GetString("card_details_type_title");
			}
		}

		public string CardNumberTitle
		{
			get
			{
				return NMResources.GetString("card_details_number_title");
			}
		}

		public string CardHolderTitle
		{
			get
			{
				return NMResources.GetString("card_details_holder_title");
			}
		}

		public string IBANTitle
		{
			get
			{
				return NMResources.GetString("card_details_IBAN_title");
			}
		}

		public string CardExpiryTitle
		{
			get
			{
				return NMResources.GetString("card_details_expiry_title");
			}
		}

		public string CVCTitle
		{
			get
			{
				return NMResources.GetString("card_details_CVC_title");
			}
		}

		public string CreditLimitTitle
		{
			get
			{
				return NMResources.GetString("card_details_credit_limit_title");
			}
		}

		#endregion


		#region Data

		private string type;
		public string CardType
		{
			get
			{
				return type;
			}

			set
			{
				type = value;
				RaisePropertyChanged("CardType");
				// The hide flag is computed from CardType, so a view bound to it updates only
				// because of this notice.
				RaisePropertyChanged(() => ShouldHideCardType);
			}
		}

		public bool ShouldHideCardType
		{
			get
			{
				return String.IsNullOrWhiteSpace(CardType);
			}
		}

		private string cardNumber;
		public string CardNumber
		{
			get
			{
				return cardNumber;
			}

			set
			{
				cardNumber = value;
				RaisePropertyChanged("CardNumber");
				RaisePropertyChanged(() => ShouldHideCardNumber);
			}
		}

		public bool ShouldHideCardNumber
		{
			get
			{
				return String.IsNullOrWhiteSpace(CardNumber);
			}
		}

		private string cardHolder;
		public string CardHolder
		{
			get
			{
				return cardHolder;
			}

			set
			{
				cardHolder = value;
				RaisePropertyChanged("CardHolder");
				RaisePropertyChanged(() => ShouldHideCardHolder);
			}
		}

		public bool ShouldHideCardHolder
		{
			get
			{
				return String.IsNullOrWhiteSpace(CardHolder);
			}
		}

		private string iban;
		public string IBANValue
		{
			get
			{
				return iban;
			}

			set
			{
				iban = value;
				RaisePropertyChanged("IBANValue");
				RaisePropertyChanged(() => ShouldHideIBAN);
			}
		}

		public bool ShouldHideIBAN
		{
			get
			{
				return String.IsNullOrWhiteSpace(IBANValue);
			}
		}

		private string cardExpiry;
		public string CardExpiry
		{
			get
			{
				return cardExpiry;
			}

			set
			{
				cardExpiry = value;
				RaisePropertyChanged("CardExpiry");
				RaisePropertyChanged(() => ShouldHideCardExpiry);
			}
		}

		public bool ShouldHideCardExpiry
		{
			get
			{
				return String.IsNullOrWhiteSpace(CardExpiry);
			}
		}

		private string cvc;
		public string CVCValue
		{
			get
			{
				return cvc;
			}

			set
			{
				cvc = value;
				RaisePropertyChanged("CVCValue");
				RaisePropertyChanged(() => ShouldHideCVC);
			}
		}

		public bool ShouldHideCVC
		{
			get
			{
				return String.IsNullOrWhiteSpace(CVCValue);
			}
		}

		private string creditLimit;
		public string CreditLimit
		{
			get
			{
				return creditLimit;
			}

			set
			{
				creditLimit = value;
				RaisePropertyChanged("CreditLimit");
				RaisePropertyChanged(() => ShouldHideCreditLimit);
			}
		}

		public bool ShouldHideCreditLimit
		{
			get
			{
				// Uses IsNullOrEmpty, unlike the other hide flags, so a limit made only of
				// whitespace stays visible.
				return String.IsNullOrEmpty(CreditLimit);
			}
		}
		#endregion
	}
}
