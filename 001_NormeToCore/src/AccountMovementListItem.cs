/*
 * Wraps one AccountMovement for showing in a list as display-ready strings and flags; every
 * property reads the wrapped movement on each access, so changes to that movement show without
 * rebuilding the item.
 */
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	public class AccountMovementListItem
	{
	    private readonly AccountMovement accountMovement;

	    public AccountMovementListItem(AccountMovement accountMovement)
		{
			this.accountMovement = accountMovement;
		}

		public AccountMovement AccountMovement
		{
			get
			{
				return accountMovement;
			}
		}

		public string RemitterName
		{
			get
			{
				// A null or empty remitter name is replaced by a localized fallback text, so the
				// list never shows a blank name.
				if (string.IsNullOrEmpty(this.accountMovement.RemitterName))
				{
					return NMResources.GetString("account_movement_list_view_remitter_name_fallback_text");
				}
				return this.accountMovement.RemitterName;
			}
		}

		public string AmountDisplayString
		{
			get
			{
                return this.AccountMovement.Amount.ToAmountStringWithCurrencySymbol(this.AccountMovement.Currency.DisplayString);
			}
		}

        public string AmountSearchString
        {
            get
            {
                // Plain decimal text without any currency, for matching against typed search
                // input.
                return this.AccountMovement.Amount.ToString();
            }
        }

		public bool IsAmountPositive
		{
			get
			{
				// Strictly greater than zero, so a zero amount counts as not positive.
				return this.AccountMovement.Amount > decimal.Zero;
			}
		}

		public string IntendedUse
		{
			get
			{
                return this.accountMovement.IntendedUse;
			}
		}

		public string DateDisplayString
		{
			get
			{
                return accountMovement.EntryDate.ToGermanDateOnlyStringWithLeadingZerosInLocalTime();
			}
		}

	    public bool IsUnread
	    {
	        get
	        {
	            return this.accountMovement.IsUnread;
	        }
	    }
	}
}
