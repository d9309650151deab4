/*
 * Wraps an account as a selectable entry in an account filter list, giving display text for its
 * name and IBAN and notifying bindings when its selection changes. A null account stands for the
 * no-filter entry.
 */
namespace NormeTo.Core
{
    using QuasaDex.Resources.Core;

    public class AccountFilterViewItem : ViewItem
    {
        private Account filterAccount;

        private bool selected;

        /// <summary>
        /// The account may be null. Assigning through the IsSelected setter means a change
        /// notification is raised even during construction.
        /// </summary>
        public AccountFilterViewItem(Account accountToFilterWith, bool isSelected = false)
        {
            this.AccountToFilterWith = accountToFilterWith;
            this.IsSelected = isSelected;
        }

        public Account AccountToFilterWith
        {
            get
            {
                return this.filterAccount;
            }

            private set
            {
                this.filterAccount = value;
            }
        }

        public string AccountName
        {
            get
            {
                if (this.AccountToFilterWith != null)
                {
                    // Falls back from DisplayName to Name when DisplayName is null or empty. Name
                    // is returned as it is, even if it is empty.
                    if (!string.IsNullOrEmpty(this.AccountToFilterWith.DisplayName))
                    {
                        return this.AccountToFilterWith.DisplayName;
                    }

                    return this.AccountToFilterWith.Name;
                }

                // Localized title shown for the no-filter entry.
                return NMResources.GetString("account_filter_view_no_filter_title");
            }
        }

        public string AccountIban
        {
            get
            {
                if (this.AccountToFilterWith != null)
                {
                    if (!string.IsNullOrEmpty(this.AccountToFilterWith.Iban))
                    {
                        return this.AccountToFilterWith.Iban;
                    }
                }

                // Returns an empty string rather than null, both when there is no account and when
                // it has no IBAN.
                return string.Empty;
            }
        }

        public bool IsSelected
        {
            get
            {
                return this.selected;
            }

            set
            {
                this.selected = value;
                // Raised on every assignment, even when the value does not change.
                this.RaisePropertyChanged("IsSelected");
            }
        }
    }
}
