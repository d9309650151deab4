using System.Linq.Expressions;

namespace NormeTo.Core
{
	/// <summary>
	/// DTO for Item representing an account. A fusion of account and bank data with view config data (weight; sort order).
	/// Uses properties where weight from fusion object is exposed to the view
	/// </summary>
	public  class AccountItem : ViewItem, IWeightable
	{
		readonly BankContact bankContact;
		readonly Account account;
		/// <summary>
		/// The account view config.
		/// </summary>
		readonly AccountViewConfig accountViewConfig;

		/// <summary>
		/// Selection lives only in this item, unlike visibility and weight, which write through to
		/// the view config.
		/// </summary>
		bool isSelected;

		/// <summary>
		/// Initializes a new instance of the <see cref="NormeTo.Core.AccountItem"/> class.
		/// </summary>
		/// <param name="bankContact">Bank contact.</param>
		/// <param name="account">Account.</param>
		/// <param name="accountViewConfig">Account view config.</param>
		public AccountItem (BankContact bankContact, Account account, AccountViewConfig accountViewConfig)
		{
			this.bankContact = bankContact;
			this.account = account;
			this.accountViewConfig = accountViewConfig;
		}

		/// <summary>
		/// Gets the account.
		/// </summary>
		/// <value>The account.</value>
		public Account Account {
            get {
                return account;
            }
        }

        /// <summary>
        /// Gets the account view config.
        /// </summary>
        /// <value>The account view config.</value>
		public AccountViewConfig AccountViewConfig
		{
			get
			{
				return accountViewConfig;
			}
		}

		/// <summary>
		/// Gets the display name.
		/// </summary>
		/// <value>The display name.</value>
		public string DisplayName 
		{
			get 
			{
				// Falls back to Name when DisplayName is null or empty.
				if (string.IsNullOrEmpty (Account.DisplayName)) 
				{
					return Account.Name;
				}
				return Account.DisplayName;
			}
		}

		/// <summary>
		/// Gets the info text.
		/// </summary>
		/// <value>The info text.</value>
		public string InfoText 
		{
			get 
			{
				return Account.Iban.ToReadableIban ();
			}
		}

		/// <summary>
		/// Gets the currency display string.
		/// </summary>
		/// <value>The currency display string.</value>
		public string CurrencySymbol 
		{
			get 
			{
				return Account.Currency.DisplayString;
			}
		}

		/// <summary>
		/// Gets the balance display string.
		/// </summary>
		/// <value>The balance display string.</value>
		public string BalanceDisplayString 
		{
			get 
			{
				return Account.Saldo.ToAmountStringWithCurrencySymbol (Account.Currency.DisplayString);
			}
		}

		/// <summary>
		/// Gets the saldo date display text.
		/// </summary>
		/// <value>The saldo date display text.</value>
		public string DateOfLastSyncDisplayStringInLocalTime 
		{
			get 
			{
				return Account.DateOfLastSync.ToNaturalGermanDateStringInLocalTime ();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="NormeTo.Core.AccountItem"/> is visible.
		/// </summary>
		/// <value><c>true</c> if is visible; otherwise, <c>false</c>.</value>
		public bool IsVisible 
		{
			get 
			{
				return AccountViewConfig.IsVisible;
			}
			set 
			{
				// Writes to the shared AccountViewConfig, so the change lands in the config object
				// rather than in this item.
				AccountViewConfig.IsVisible = value;
				RaisePropertyChanged (() => IsVisible);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="NormeTo.Core.AccountItem"/> is selected.
		/// </summary>
		/// <value><c>true</c> if is selected; otherwise, <c>false</c>.</value>
		public bool IsSelected {
			get {
				return isSelected;
			}
			set 
			{
				isSelected = value;
				RaisePropertyChanged (() => IsSelected);
				// BalanceColor depends on IsSelected, so its change is raised too; otherwise a
				// bound view keeps showing the previous color after selection toggles.
				RaisePropertyChanged (() => BalanceColor);
			}
		}

		/// <summary>
		/// Gets the trend of the balance (neutral, up, down)
		/// </summary>
		/// <value>AccountBalanceTrend.Neutral, AccountBalanceTrend.Up, AccountBalanceTrend.Down or AccountBalanceTrend.Invisible</value>
		public AccountBalanceTrend BalanceTrend 
		{
		    get 
			{
                // The trend shows only when the account is unread and the last sync brought at
                // least one movement. Only then is Saldo compared with LastSaldo, e.g. 120 against
                // 100 gives Up and equal values give Neutral.
                if (!Account.IsUnread)
                {
                    return AccountBalanceTrend.Invisible;
                }
                if (Account.NumberOfMovementsInLastSync <= 0)
                {
                    return AccountBalanceTrend.Invisible;
                }
	            if (Account.Saldo > Account.LastSaldo)
	            {
		            return AccountBalanceTrend.Up;
	            }
	            if (Account.Saldo < Account.LastSaldo)
	            {
		            return AccountBalanceTrend.Down;
	            }
                return AccountBalanceTrend.Neutral;
		    }
		}

	    /// <summary>
		/// Gets a value indicating whether this <see cref="NormeTo.Core.AccountItem"/> is blocked.
		/// </summary>
		/// <value><c>true</c> if is blocked; otherwise, <c>false</c>.</value>
		public bool IsBlocked 
		{
			get 
			{
				return bankContact.Characteristics.IsBlocked;
			}
		}

		/// <summary>
		/// Gets the color of the balance.
		/// </summary>
		/// <value>The color of the balance.</value>
		public AccountBalanceColor BalanceColor 
		{
			get 
			{
				// Order is the rule: selection overrides blocked, which overrides the sign of
				// Saldo. A selected, blocked account with a negative saldo shows Selected. A saldo
				// of exactly zero gives Neutral.
				if (IsSelected) 
				{
					return AccountBalanceColor.Selected;
				}

				if (IsBlocked) 
				{
					return AccountBalanceColor.Blocked;
				}

				if (Account.Saldo > 0) 
				{
					return AccountBalanceColor.Positive;
				}

				if (Account.Saldo < 0) 
				{
					return AccountBalanceColor.Negative;
				}
				
				return AccountBalanceColor.Neutral;
			}
		}

		/// <summary>
		/// Gets or sets the weight of the account in the dashboard collection.
		/// </summary>
		/// <value>The weight.</value>
		public int Weight 
		{
			get 
			{
				return AccountViewConfig.Weight;
			}
			set 
			{
				AccountViewConfig.Weight = value; 
				RaisePropertyChanged (() => Weight);
			}
		}
	}
}
