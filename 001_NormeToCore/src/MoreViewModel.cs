/*
 * Builds the More page menu as titled sections of items and rebuilds it whenever cash account,
 * telephone banking or card management availability changes. When the view appears, a pending cash
 * navigation entry can first send the user to the cash overview. The page then subscribes to cash
 * permission change messages and loads the items through ProcessItems; each later message runs
 * ProcessItems again until the view disappears and unsubscribes. GetItems composes the sections
 * from the current flags. SelectItemCommand clears any previous selection, marks the chosen item
 * and runs its own command, which navigates to another view model or opens the browser.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using NormeTo.Core;
using QuasaDex.Data;
using QuasaDex.Network.Core;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	/// <summary>
	/// View Model for More page.
	/// </summary>
	public class MoreViewModel : BaseViewModel
	{
		private readonly ICashProcessingService cashProcessingService;

		private readonly IDataContainerService dataContainerService;

		private readonly IExternalProgramService externalProgramService;

		private readonly IMvxMessenger messenger;

	    private readonly INMDeviceInfoService deviceInfoService;

        private readonly ITelephoneBankingProcessService telephoneBankingProcessService;

        private readonly ICardManagementProcessService cardManagementProcessService;

	    /// <summary>
	    /// Kept so OnViewModelWillDisappear can hand the same subscription back to the messenger;
	    /// it is overwritten each time the view appears.
	    /// </summary>
	    private MvxSubscriptionToken cashMoreOptionToken;

        /// <summary>
        /// Set by Init and read only in ProcessItems, where on Android it opens the templates list
        /// automatically after the menu is built.
        /// </summary>
        private bool showTemplateListView;

	    /// <summary>
	    /// These three flags hold the availability used for the last build of Items; ProcessItems
	    /// compares fresh service results against them to decide whether to rebuild.
	    /// </summary>
	    private bool isCashMoreOptionActive;

	    private bool isTelephoneBankingActive;

	    private bool isCardMoreOptionActive;

        private IList<MoreViewModelSectionItem> items;

	    /// <summary>
	    /// Initializes a new instance of the <see cref="NormeTo.Core.MoreViewModel"/> class.
	    /// </summary>
	    /// <param name="cashProcessingService">Cash processing service.</param>
	    /// <param name="dataContainerService">Data container service.</param>
	    /// <param name="externalProgramService">External program service.</param>
	    /// <param name="messenger">Messenger.</param>
	    /// <param name="deviceInfoService">Device info service.</param>
	    /// <param name="telephoneBankingProcessService">Telephone banking process service.</param>
	    /// <param name="cardManagementProcessService">Card management process service.</param>
		public MoreViewModel (
		    ICashProcessingService cashProcessingService, 
            IDataContainerService dataContainerService,
            IExternalProgramService externalProgramService, 
            IMvxMessenger messenger, 
            INMDeviceInfoService deviceInfoService,
            ITelephoneBankingProcessService telephoneBankingProcessService,
            ICardManagementProcessService cardManagementProcessService)
		{
		    this.cashProcessingService = cashProcessingService;
		    this.dataContainerService = dataContainerService;
		    this.externalProgramService = externalProgramService;
		    this.messenger = messenger;
		    this.deviceInfoService = deviceInfoService;
            this.telephoneBankingProcessService = telephoneBankingProcessService;
            this.cardManagementProcessService = cardManagementProcessService;
		    // The other two flags and items also start at their defaults, so the first
		    // ProcessItems call always rebuilds because Items is still null.
		    this.isCashMoreOptionActive = false;
		}

        /// <summary>
        /// Init the specified showTemplateListView.
        /// </summary>
        /// <param name="showTemplateListView">If set to <c>true</c> show template list view.</param>
        public void Init(bool showTemplateListView = false)
        {
            // Only stored here; it takes effect the next time ProcessItems rebuilds the items.
            this.showTemplateListView = showTemplateListView;
        }

        /// <summary>
        /// Raises a view will appear event.
        /// </summary>
        public async override void OnViewModelWillAppear ()
        {
            string cashNavigationData;
			// When a cash navigation entry is present, the cash overview is shown first, after a
			// 50 ms wait, and the menu is still loaded afterwards.
			if (this.dataContainerService.TryGetData<string>("CashNavigationDataContainerKey", false, out cashNavigationData))
            {
		        await Task.Delay (50);
				//Show CashOverview view
				ShowViewModel<CashOverviewViewModel> ();
			}

			// Each appearance subscribes again, so a permission change while the page is visible
			// reloads the menu without leaving it.
			this.cashMoreOptionToken = this.messenger.Subscribe<CashAccountPermissionsChangedMessage>((m) => ProcessPermissionsRelatedChange(m));

            // Awaited last, so the subscription is already in place while the services are
            // queried.
            await this.ProcessItems();
		}

		/// <summary>
		/// Raises a view will disappear event.
		/// </summary>
		public override void OnViewModelWillDisappear ()
		{
			// Guards against a disappear event arriving before any appear, when no token has been
			// stored yet.
			if (this.cashMoreOptionToken != null) 
			{
				this.messenger.Unsubscribe<CashAccountPermissionsChangedMessage> (this.cashMoreOptionToken);
			}
		}

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value>The items.</value>
        public IList<MoreViewModelSectionItem> Items
        {
            get
            {
                return this.items;
            }
            set
            {
                this.items = value;
                // Assigning a new list is what lets bound views redraw. ProcessItems relies on
                // this setter instead of writing the field directly.
                RaisePropertyChanged(() => Items);
            }
        }

        /// <summary>
        /// Gets the select item command.
        /// </summary>
        /// <value>The select item command.</value>
        public IMvxCommand SelectItemCommand
        {
			// A new command is created on every read; each instance forwards the tapped item to
			// OnSelectMoreViewModelItem.
			get { return new MvxCommand<MoreViewModelItem>(OnSelectMoreViewModelItem); }
        }

        /// <summary>
        /// Loads the items when the available options have changed.
        /// </summary>
        private async Task ProcessItems()
        {
            // All three availability checks run one after another, each awaited before the next
            // starts.
            bool hasCashAccount = await this.cashProcessingService.HasCashAccount ();

            bool isTelephoneBankingEnabled = await this.telephoneBankingProcessService.IsTelephoneBankingEnabled();

            bool isCardManagementEnabled = await this.cardManagementProcessService.IsCardManagementEnabled();

            // The menu is rebuilt only when there is no menu yet or any availability differs from
            // the last build. Example: if the last build had a cash account, no telephone banking
            // and no card management, and the services report the same, nothing changes and the
            // current selection is kept.
            if (hasCashAccount != this.isCashMoreOptionActive
                || Items == null
                || this.isTelephoneBankingActive != isTelephoneBankingEnabled
                || this.isCardMoreOptionActive != isCardManagementEnabled)
            {
                // The flags must be stored before GetItems runs, because GetItems reads the
                // telephone banking and card flags from these fields rather than from parameters.
                this.isCashMoreOptionActive = hasCashAccount;
                this.isTelephoneBankingActive = isTelephoneBankingEnabled;
                this.isCardMoreOptionActive = isCardManagementEnabled;
                Items = await GetItems(this.isCashMoreOptionActive);

                if (this.deviceInfoService.Platform == QuasaDex.Misc.Core.NMPlatform.Android && this.showTemplateListView)
                {
                    UnselectItems();
                    // GetItems always puts the templates item in the first section, in both the
                    // cash and the non-cash layout. That lets First find it there by its localized
                    // title, and executing its command opens the templates list.
                    MoreViewModelItem selectedItem = Items[0].MoreItems.First(i => i.Title == NMResources.GetString("more_35_templates_link"));
                    selectedItem.IsSelected = true;
                    selectedItem.SelectCommand.Execute();
                }
            }
        }

        /// <summary>
        /// Clears the selection mark on every item in every section. Items must already be built,
        /// since the loops read it directly.
        /// </summary>
        private void UnselectItems()
        {
            foreach(var section in Items)
            {
                foreach(var item in section.MoreItems)
                {
                    item.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Processes the permissions related change.
        /// </summary>
        private async void ProcessPermissionsRelatedChange (CashAccountPermissionsChangedMessage cashAccountPermissionsChangedMessage)
		{
            // Runs in an async void message handler, so the message content is not used; only the
            // fresh service results count.
            await this.ProcessItems();
		}

	    /// <summary>
	    /// Gets the section items.
        /// </summary>
        /// <param name="isCashMoreOptionActive">If set to <c>true</c> is cash more option active.</param>
	    private async Task<IList<MoreViewModelSectionItem>> GetItems(bool isCashMoreOptionActive)
	    {
			// All items are created anew on each call, so a rebuilt menu starts with nothing
			// selected.
			MoreViewModelItem faq = new MoreViewModelItem() 
                                                                    { 
                                                                    Title = NMResources.GetString("more_47_faq_link"), 
                                                                    SelectCommand = new MvxCommand(OnSelectFAQ)
                                                                    }; 
			MoreViewModelItem support = new MoreViewModelItem() 
                                                                    { 
                                                                    Title = NMResources.GetString("more_50_support_link"), 
                                                                    SelectCommand = new MvxCommand(OnSelectSupport) 
                                                                    };
			MoreViewModelItem security = new MoreViewModelItem() 
                                                                    { 
                                                                    Title = NMResources.GetString("more_41_security_link"), 
                                                                    SelectCommand = new MvxCommand(OnSelectSecurity)
                                                                    };

			MoreViewModelItem legal = new MoreViewModelItem() 
                                                                    { 
                                                                    Title = NMResources.GetString("more_27_legal_link"), 
                                                                    SelectCommand = new MvxCommand(OnSelectLegal) 
                                                                    };

            MoreViewModelItem establishingContact = new MoreViewModelItem() 
                                                                    { 
                                                                    Title = NMResources.GetString("more_23_contact_link"), 
                                                                    SelectCommand = new MvxCommand(OnSelectAddress)
                                                                    };

            MoreViewModelItem templates = new MoreViewModelItem() 
                                                                    { 
                                                                    Title = NMResources.GetString("more_35_templates_link"), 
                                                                    SelectCommand = new MvxCommand(OnSelectTemplates),
                                                                    HasArrowImage = true
                                                                    };

            MoreViewModelItem totalBalance =  new MoreViewModelItem() 
            { 
                Title = NMResources.GetString("more_04_total_balance_link"), 
                SelectCommand = new MvxCommand(OnSelectCashOverview),
                HasArrowImage = true
            };

            MoreViewModelItem debitAccounts =  new MoreViewModelItem() 
            { 
                Title = NMResources.GetString("more_32_debit_accounts_link"), 
                SelectCommand = new MvxCommand(OnSelectDebitAccounts),
                HasArrowImage = true
            };

            MoreViewModelItem telephoneBanking =  new MoreViewModelItem() 
            { 
                Title = NMResources.GetString("more_18_telephone_banking_link"),  
                SelectCommand = new MvxCommand(OnSelectTelephoneBanking),
                HasArrowImage = true
            };

            MoreViewModelItem cardmanagement =  new MoreViewModelItem() 
            { 
                Title = NMResources.GetString("more_06_card_management_link"),  
                SelectCommand = new MvxCommand(OnSelectCardManagement),
                HasArrowImage = true
            };

            // The same info section content ends both layouts; only the sections before it depend
            // on the flags.
            List<MoreViewModelItem> infoItems = new List<MoreViewModelItem>()
            {
				faq,
				support,
				security,
				legal,
				establishingContact
            };

	        IList<MoreViewModelSectionItem> items;
            // With a cash account the layout is fixed: a card section with templates, total
            // balance and debit accounts, an other services section with telephone banking
            // regardless of the telephone flag, and the info section. Card management never
            // appears in this layout.
            if(isCashMoreOptionActive)
            {
                items = new List<MoreViewModelSectionItem>()
                    {
                        new MoreViewModelSectionItem (NMResources.GetString("more_02_male_credit_card__title") ,new List<MoreViewModelItem>()
                            {
                                templates,
                                totalBalance,
                                debitAccounts, 
                            }.ToArray()
                        ),
                        new MoreViewModelSectionItem(NMResources.GetString("more_03_other_serv"), new List<MoreViewModelItem>()
							{
								telephoneBanking, 
					        }.ToArray()
					    ),
						new MoreViewModelSectionItem (
							NMResources.GetString ("more_38_info"),
							infoItems.ToArray ()
						)
					};
                
            }
            else
            {
                // The first section built here is always replaced below. Its final content depends
                // on the telephone banking and card management flags.
                items = new List<MoreViewModelSectionItem>()
                    {
                        new MoreViewModelSectionItem(NMResources.GetString("more_03_other_serv"), new List<MoreViewModelItem>(){
						cardmanagement,
						templates,
					    debitAccounts, 
					}.ToArray()),
						new MoreViewModelSectionItem (
							NMResources.GetString ("more_38_info"),
							infoItems.ToArray ()
						)
					};
                // Telephone banking, when enabled, is placed ahead of templates and debit accounts
                // in the other services section.
                if (isTelephoneBankingActive)
                {
                    items.RemoveAt(0);

                    items.Insert(0, new MoreViewModelSectionItem(NMResources.GetString("more_03_other_serv"), new List<MoreViewModelItem>()
                    {
                        telephoneBanking, 
                        templates,
                        debitAccounts,
                    }.ToArray()));
                }
                else
                {
                    items.RemoveAt(0);

                    items.Insert(0, new MoreViewModelSectionItem(NMResources.GetString("more_03_other_serv"), new List<MoreViewModelItem>()
                    {
                        templates,
                        debitAccounts,
                    }.ToArray()));
                }

                if (this.isCardMoreOptionActive)
                {
                    // Card management is placed ahead of everything else in the first section.
                    // Example: with telephone banking and card management both enabled, the
                    // section reads card management, telephone banking, templates, debit accounts;
                    // with neither, it reads templates, debit accounts.
                    items[0] = new MoreViewModelSectionItem(NMResources.GetString("more_03_other_serv"), new[] { cardmanagement }.Concat(items[0].MoreItems).ToArray());
                }
            }
	        
	        // Without a cash account the result has two sections, other services and info; with
	        // one it has three.
	        return items;
	    }
        

        /// <summary>
        /// Raises the select more view model item event.
        /// </summary>
        private void OnSelectMoreViewModelItem(MoreViewModelItem item)
        {
            // Clearing first keeps at most one item marked as selected across all sections.
            UnselectItems();
            item.IsSelected = true;
            // The item's own command does the navigation, so selection marking is the same for
            // every kind of item.
            item.SelectCommand.Execute();
            // Raised even though the list itself is unchanged, so bound views pick up the changed
            // IsSelected values.
            RaisePropertyChanged(() => Items);
        }

		/// <summary>
		/// Raises the select Cash Overview event.
		/// </summary>
		private void OnSelectCashOverview()
		{
			// Also the target of the automatic navigation in OnViewModelWillAppear.
			ShowViewModel<CashOverviewViewModel> ();
		}

        /// <summary>
        /// Raises the select contact event.
        /// </summary>
        private void OnSelectAddress()
		{
			ShowViewModel<AddressListViewModel>();
		}

		/// <summary>
		/// Raises the select templates event.
		/// </summary>
		private void OnSelectTemplates()
		{
			// Also reached on Android from ProcessItems when the page was opened with
			// showTemplateListView set.
			ShowViewModel<TemplatesListViewModel>();
		}
		/// <summary>
		/// Raises the select debit accounts event.
		/// </summary>
		private void OnSelectDebitAccounts()
		{
			ShowViewModel<DebitListViewModel>();
		}

        /// <summary>
        /// Raises the select security event.
        /// </summary>
        private void OnSelectSecurity()
		{
			ShowViewModel<SecurityViewModel>();
		}

        /// <summary>
        /// Raises the select FAQ event.
        /// </summary>
        private void OnSelectFAQ()
        {
            // Unlike the other items, FAQ leaves the app and opens the address from the localized
            // resources in the browser.
            this.externalProgramService.OpenBrowser(NMResources.GetString("link_app_faq"));
		}

        /// <summary>
        /// Raises the select support event.
        /// </summary>
        private void OnSelectSupport()
		{
			ShowViewModel<SupportViewModel>();
		}

        /// <summary>
        /// Raises the select legal event.
        /// </summary>
        private void OnSelectLegal()
		{
			ShowViewModel<LegalViewModel>();
		}

        /// <summary>
        /// Raises the select telephone banking event.
        /// </summary>
        private async void OnSelectTelephoneBanking()
        {
            // The view to show depends only on this status. A status other than Active,
            // Pending_Initialization, Blocked or the enum's default value shows nothing.
            var setupStatus = await this.telephoneBankingProcessService.GetCurrentTelephoneBankingSetupStatus();

            if (setupStatus == TelephoneBankingSetupStatus.Active)
            {
                this.ShowViewModel<TelephoneBankingViewModel>();
            }
            else if (setupStatus == TelephoneBankingSetupStatus.Pending_Initialization
                     || setupStatus == default(TelephoneBankingSetupStatus))
            {
                try
                {
                    // Initialisation is shown only after EnsureReachability completes. If it
                    // throws InternetConnectionNotAvailableException, the regular telephone
                    // banking view is shown instead.
                    await this.EnsureReachability();
                    this.ShowViewModel<TelephoneBankingInitialisationViewModel>();
                }
                catch (InternetConnectionNotAvailableException)
                {
                    //no internet connection
                    this.ShowViewModel<TelephoneBankingViewModel>();
                }
            }
            else if (setupStatus == TelephoneBankingSetupStatus.Blocked)
            {
                this.ShowViewModel<TelephoneBankingBlockedViewModel>();
            }
        }

        /// <summary>
        /// Raises the select card management event.
        /// </summary>
        private async void OnSelectCardManagement()
        {
            var cards = await this.cardManagementProcessService.GetCards();
            // Existing cards always lead straight to the management view, without the extra
            // service call below.
            bool hasCards = cards.Count > 0;

            if (hasCards)
            {
                ShowViewModel<CardManagementViewModel>();
            }
            else
            {
                var cardServiceActive = false;
                // The continuation runs before the await finishes, so cardServiceActive is already
                // set when it is checked. If the service task faulted, reading m.Result throws an
                // AggregateException here.
                await this.cardManagementProcessService.IsUserHasNoCards().ContinueWith(m =>
                                                                                       {
                                                                                           cardServiceActive = !m.Result;
                                                                                       });

                // Only in this case should we notify that no cards exists
                if (cardServiceActive)
                {
                    ShowViewModel<CardManagementInitialisationViewModel>();
                }
                else
                {
                    ShowViewModel<CardManagementViewModel>();
                }
            }
        }
    }
}
