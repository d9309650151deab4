/*
 * Pairs a bank contact with the account items listed under it in the remitter-selection list. Its
 * display name falls back to the contact Name when DisplayName is null or empty. Weight lives in
 * the contact view config rather than in this item.
 */
using System.Collections.Generic;
using QuasaDex.Data.Core;

namespace NormeTo.Core
{
    public class ChooseRemitterBankContactViewItem : ViewItem, IWeightable
    {
        private readonly BankContact _bankContact;
        private readonly BankContactViewConfig _bankContactViewConfig;

        /// <summary>
        /// The list is kept as given, and the setter swaps the reference. Adding or removing
        /// entries inside the list raises no notification from this item.
        /// </summary>
        private IList<ChooseRemitterAccountContactViewItem> _accountItems;

        public ChooseRemitterBankContactViewItem(BankContact bankContact, BankContactViewConfig bankContactViewConfig, IList<ChooseRemitterAccountContactViewItem> accountItems)
        {
            _bankContact = bankContact;
            _bankContactViewConfig = bankContactViewConfig;
            _accountItems = accountItems;
        }

        public BankContact BankContact
        {
            get { return _bankContact; }
        }

        public string DisplayName
        {
            get
            {
                if (string.IsNullOrEmpty(BankContact.DisplayName))
                {
                    return BankContact.Name;
                }
                return BankContact.DisplayName;
            }
        }

        public IList<ChooseRemitterAccountContactViewItem> AccountItems
        {
            get
            {
                return _accountItems;
            }
            set
            {
                _accountItems = value;
                RaisePropertyChanged("AccountItems");
            }
        }

        public int Weight
        {
            get { return _bankContactViewConfig.Weight; }
            set
            {
                // Writes go to the shared view config object, then notify bound views.
                _bankContactViewConfig.Weight = value;
                RaisePropertyChanged("Weight");
            }
        }
    }
}
