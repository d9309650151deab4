/*
 * Wraps a bank contact and its account items as a bindable view item and keeps a per-currency list
 * of balance strings in step with the accounts it shows. Invisible accounts are filtered out
 * unless the constructor is told to show them. Setting AccountItems recomputes the sums through
 * BalanceCalculator and then raises change notifications for the list and for
 * AllAccountsSetToInvisible. ShowsAccounts and Weight are stored on the view config object rather
 * than in this item. A small event-args type carries the contact item along with a moved account
 * and its destination index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	public class BankContactItem : ViewItem, IWeightable
	{
        private readonly BankContact bankContact;
		private readonly BankContactViewConfig bankContactViewConfig;
		/// <summary>
		/// Unfiltered list, kept so HasAccounts and AllAccountsSetToInvisible can compare it with
		/// the filtered AccountItems.
		/// </summary>
		private readonly IList<AccountItem> allAccountItems;
		private readonly bool showInvisibleAccounts;
		private IList<string> totalSumsGroupedByCurrency;
	    private IList<AccountItem> accountItems;
		private bool isSelected;
        private bool isEditing;
	    
        /// <summary>
        /// Assigning through the AccountItems setter rather than the field is what computes the
        /// initial sums. For example, three accounts with one invisible leave two in AccountItems
        /// unless showInvisibleAccounts is true. With filtering, AccountItems is a new list;
        /// without it, AccountItems is the same list the caller passed in.
        /// </summary>
        public BankContactItem(BankContact bankContact, BankContactViewConfig bankContactViewConfig, IList<AccountItem> accountItems, bool showInvisibleAccounts = false)
        {
            this.bankContact = bankContact;
            this.bankContactViewConfig = bankContactViewConfig;
            allAccountItems = accountItems;
            this.showInvisibleAccounts = showInvisibleAccounts;

            // hides invisible accounts when showInvisibleAccounts was set to false
            AccountItems = this.showInvisibleAccounts ? allAccountItems : allAccountItems.Where(accountItem => accountItem.IsVisible).ToList();
        }
        public BankContact BankContact
        {
            get { return bankContact; }
        }
        public BankContactViewConfig BankContactViewConfig
        {
            get { return bankContactViewConfig; }
        }

        public string DisplayName
        {
            get
            {
                // Falls back to Name when DisplayName is null or empty.
                if (String.IsNullOrEmpty(BankContact.DisplayName))
                {
                    return BankContact.Name;
                }
                return BankContact.DisplayName;
            }
        }

        [Obsolete("This property is obsolete, as a list of all accounts' sums grouped by currency is displayed. Use TotalSumsByCurrency instead.")]
        public string BalanceDisplayString
        {
            get { return string.Format("Summe: {0}", 1337 * (Weight + 1)); }
        }

		public IList<string> TotalSumsGroupedByCurrency
		{
			get { return totalSumsGroupedByCurrency; }
            private set
            {
                totalSumsGroupedByCurrency = value;
                RaisePropertyChanged("TotalSumsGroupedByCurrency");
            }
		}

		public bool ShowsAccounts
		{
			// An unapproved contact reads as false even when the config flag is true. The setter
			// writes the flag regardless, so setting true can still read back false.
			get { return (BankContactViewConfig.ShowsAccounts && IsApproved); }
			set
			{
                BankContactViewConfig.ShowsAccounts = value;
				RaisePropertyChanged("ShowsAccounts");
			}
		}

		public IList<AccountItem> AccountItems
		{
			get { return accountItems; }
			set {
			    accountItems = value;

                // Sums are updated before the notifications, so listeners reacting to AccountItems
                // already see the new totals.
                UpdateTotalSumsGroupedByCurrency();

			    RaisePropertyChanged("AccountItems");

                RaisePropertyChanged(() => AllAccountsSetToInvisible);
			}
		}

        public bool HasBeenSynchronized
        {
            // DateTime.MinValue marks a contact that has never been synchronized.
            get { return bankContact.DateOfLastSync != DateTime.MinValue; }
        }

        public bool HasAccounts
        {
            get { return allAccountItems.Count > 0; }
        }

        public bool AllAccountsSetToInvisible
        {
            // Two accounts that are both invisible give 0 shown and 2 total, so this is true. A
            // contact with no accounts at all gives false.
            get { return AccountItems.Count == 0 && allAccountItems.Count > 0; }
        }

        public string NoAccountsVisibleHint
        {
            get
            {
                // Checks run in order: the not-approved hint wins, then the
                // unsynchronized-or-no-accounts hint, and only otherwise the all-invisible hint.
                if (!IsApproved)
                {
                    return NMResources.GetString("finances_bankcontact_not_approved_hint");
                }
                if (!HasBeenSynchronized || !HasAccounts)
                {
                    return NMResources.GetString("finances_all_accounts_are_not_synchronized");
                }
                return NMResources.GetString("finances_all_accounts_are_invisible_hint");
            }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        public bool IsEditing
        {
            get { return isEditing; }
            set
            {
                isEditing = value;
                RaisePropertyChanged("IsEditing");
            }
        }

        public bool IsApproved
        {
            get {
                // Contacts using a PIN security method always count as approved; any other method
                // uses the stored approval flag.
                if (!bankContact.Characteristics.SecurityMethod.IsPinSecurityMethod())
                {
                    return bankContact.Characteristics.IsApproved;
                }
                return true;
            }
        }

		public bool IsBlocked
		{
			get { return this.bankContact.Characteristics.IsBlocked; }
		}

        [Obsolete("This property seems to be obsolete and is no longer used anywhere")]
        public string NotApprovedHintText
        {
            get { return NMResources.GetString("finances_bankcontact_not_approved_hint"); }
        }

        public string SummationText
        {
            get { return NMResources.GetString("finances_bankcontact_balance_sum"); }
        }

		public string SumValueLabel
		{
			get
			{
				// Joins the sums with newlines and no trailing separator, e.g. "10 EUR" and "5
				// USD" become "10 EUR\n5 USD". No sums give an empty string.
				var sums = "";

			    foreach (var sum in TotalSumsGroupedByCurrency)
			    {
			        if (String.IsNullOrEmpty(sums))
			        {
			            sums = sum;
			            continue;
			        }

			        sums += ("\n" + sum);
			    }

				return sums;
			}
		}

		

		private void UpdateTotalSumsGroupedByCurrency()
		{
			// Uses the filtered AccountItems, so hidden accounts are left out of the totals unless
			// showInvisibleAccounts was set.
			TotalSumsGroupedByCurrency = BalanceCalculator.ListOfBalanceStringsGroupedByCurrency(AccountItems);
		}
		#region IWeightable implementation

		public int Weight
		{
			get { return BankContactViewConfig.Weight; }
			set
			{
				BankContactViewConfig.Weight = value;
				RaisePropertyChanged("Weight");
			}
		}

		#endregion
	}

	public class AccountItemMovedToIndexArgs : ItemMovedToIndexArgs<AccountItem>
	{
		private BankContactItem bankContactItem;
		/// <summary>
		/// Passes the account and destination index to the base args and records which contact item
		/// the moved account is listed under.
		/// </summary>
		public AccountItemMovedToIndexArgs (BankContactItem bankContactItem, AccountItem item, int destinationIndex) : base(item, destinationIndex) 
		{
			BankContactItem = bankContactItem;
		}

		public BankContactItem BankContactItem {
		    get { return bankContactItem; }
		    private set { bankContactItem = value; }
		}
	}
}
