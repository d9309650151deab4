/*
 * Wraps one account for a remitter-selection list. It exposes a display name, a readable IBAN, a
 * formatted balance, and a style chosen from the selection state and the sign of the balance.
 * Selection changes notify both IsSelected and AccountItemStyle so that bound views restyle.
 * Weight reads and writes straight through to the view config object passed in.
 */
using QuasaDex.Data.Core;

namespace NormeTo.Core
{
    public class ChooseRemitterAccountContactViewItem : ViewItem, IWeightable
    {
        private readonly Account _account;
        private readonly AccountViewConfig _accountViewConfig;

        private bool _isSelected;

        public ChooseRemitterAccountContactViewItem(Account account, AccountViewConfig accountViewConfig)
        {
            _account = account;
            _accountViewConfig = accountViewConfig;
        }

        public Account Account
        {
            get { return _account; }
        }

        public string DisplayName
        {
            // Falls back to the account Name when DisplayName is null or empty.
            get
            {
                if (string.IsNullOrEmpty(Account.DisplayName))
                {
                    return Account.Name;
                }
                return Account.DisplayName;
            }
        }

        public string Iban
        {
            get
            {
                return Account.Iban.ToReadableIban();
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // AccountItemStyle is computed from IsSelected, so it must be raised here too, or
                // bound views keep the old style.
                _isSelected = value;
                RaisePropertyChanged("IsSelected");
                RaisePropertyChanged("AccountItemStyle");
            }
        }

        public ChooseRemitterAccountItemStyle AccountItemStyle
        {
            // Selection wins over the balance, so a selected account with Saldo -5 still returns
            // Selected. An unselected account returns BalanceDecrease at -5, BalanceIncrease at
            // 12, and Default at exactly 0.
            get
            {
                if (IsSelected)
                {
                    return ChooseRemitterAccountItemStyle.Selected;
                }
                if (Account.Saldo < 0)
                {
                    return ChooseRemitterAccountItemStyle.BalanceDecrease;
                }
                if (Account.Saldo > 0)
                {
                    return ChooseRemitterAccountItemStyle.BalanceIncrease;
                }
                return ChooseRemitterAccountItemStyle.Default;
            }
        }

        public string Value
        {
            get
            {
                return Account.Saldo.ToAmountStringWithCurrencySymbol(Account.Currency.DisplayString);
            }
        }

        public int Weight
        {
            get { return _accountViewConfig.Weight; }
            set
            {
                // The weight is stored on the config object given to the constructor, so every
                // holder of that object sees the new value.
                _accountViewConfig.Weight = value;
                RaisePropertyChanged("Weight");
            }
        }
    }
}
