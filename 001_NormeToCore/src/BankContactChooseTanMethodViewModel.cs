/*
 * Presents the TAN methods of one bank contact as a selectable list and stores the user's choice.
 * Init receives the contact id, the preselected position and a data-container key, and Start then
 * loads the contact and builds view items whose IsSelected flag marks the item at that position.
 * Selecting an item through the command records its list position, saves it as text under the key,
 * and rebuilds the list so the flags follow the new choice.
 */
using DDBAC.Net;
using MvvmCross.Core.ViewModels;
using QuasaDex.Core.Core;
using System;
using System.Collections.Generic;

namespace NormeTo.Core
{
    public class BankContactChooseTanMethodViewModel : NMViewModel
    {
        private readonly IBankContactDataService BankContactDataService;
        private readonly IDataContainerService DataContainerService;

        private int bankContactId;
        /// <summary>
        /// A position in the contact's AvailableTANMethods list, not an id of the method: a value
        /// of 2 selects the third entry, and a value outside the list marks no item.
        /// </summary>
        private int selectedTanMethodId;
        private string tanMethodDataContainerKey;

        private IList<TanMethodViewItem> availableTanMethods;
        /// <summary>
        /// Kept so HandleSelectTanMethod can rebuild the items; it stays null if the contact is not
        /// found, and rebuilding from null gives an empty list.
        /// </summary>
        private IList<TANMethod> tanMethodsOfBankContact;

        public BankContactChooseTanMethodViewModel
        (
            IBankContactDataService bankContactDataService,
            IDataContainerService dataContainerService
        )
        {
            BankContactDataService = bankContactDataService;
            DataContainerService = dataContainerService;

            this.availableTanMethods = new List<TanMethodViewItem>();
        }

        /// <summary>
        /// Must run before Start, because Start reads bankContactId and the selection logic reads
        /// the other two values.
        /// </summary>
        public void Init(int bankContactId, int selectedTanMethodId, string tanMethodDataContainerKey)
        {
            this.bankContactId = bankContactId;
            this.selectedTanMethodId = selectedTanMethodId;
            this.tanMethodDataContainerKey = tanMethodDataContainerKey;
        }

        public async override void Start()
        {
            base.Start();

            // If no contact comes back, AvailableTanMethods keeps the empty list created in the
            // constructor.
            var bankContact = await this.BankContactDataService.GetBankContact(this.bankContactId);
            if (bankContact != null)
            {
                this.tanMethodsOfBankContact = bankContact.Characteristics.AvailableTANMethods;
                HandleAvailableTanMethods(bankContact.Characteristics.AvailableTANMethods);
            }
        }
        /*
         * Commands
         */
        public IMvxCommand SelectTanMethodCommand
        {            
            // Each read of this property creates a new command object.
            get { return new MvxCommand<TanMethodViewItem>(HandleSelectTanMethod); }
        }
        /*
         * Properties
         */
        public IList<TanMethodViewItem> AvailableTanMethods
        {
            get
            {
                return this.availableTanMethods;
            }
            set
            {
                this.availableTanMethods = value;
                RaisePropertyChanged(() => AvailableTanMethods);
            }
        }
        /*
         * Private
         */
        private void HandleAvailableTanMethods(IList<TANMethod> tanMethods)
        {
            List<TanMethodViewItem> tanMethodViewItems = new List<TanMethodViewItem>();
            if (tanMethods != null)
            {
                foreach (TANMethod tanMethod in tanMethods)
                {
                    var itemTanMethodViewItem = new TanMethodViewItem
                    {
                        TANMethod = tanMethod,
                        IsSelected = this.selectedTanMethodId == (tanMethods.IndexOf(tanMethod))
                    };

                    tanMethodViewItems.Add(itemTanMethodViewItem);
                }
            }            

            AvailableTanMethods = tanMethodViewItems;
        }

        private void HandleSelectTanMethod(TanMethodViewItem tanMethodViewItem)
        {
            // The position in the view list matches the position in tanMethodsOfBankContact
            // because the items are built in the same order; an item not in the list gives -1,
            // which is saved as "-1" and marks nothing.
            this.selectedTanMethodId = this.AvailableTanMethods.IndexOf(tanMethodViewItem);
            this.DataContainerService.SaveData(this.tanMethodDataContainerKey, this.selectedTanMethodId.ToString());
            // Rebuilding assigns a new list through the AvailableTanMethods setter, so
            // RaisePropertyChanged fires and bound views redraw the selection.
            HandleAvailableTanMethods(this.tanMethodsOfBankContact);
        }
    }

    public class TanMethodViewItem
    {
        public bool IsSelected { get; set; }

        public TANMethod TANMethod { get; set; }
    }
}
