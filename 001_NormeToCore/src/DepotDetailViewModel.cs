/*
 * Loads an account and its view configuration, then builds two sections of label/value rows, one
 * for common data and one for bank data, for a detail screen. The name row is editable: editing
 * opens a name selection screen with a fresh key, and when this screen appears again, a name
 * stored under that key is read back and applied to both the account and the row. A toggle command
 * flips the account's visibility through the process service and refreshes the bound visibility
 * and button title. Closing writes the account back through the data service before the screen
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using QuasaDex.Core.Core;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	/// <summary>
	/// Depot detail view model.
	/// </summary>
	public class DepotDetailViewModel : NMViewModel, INMCloseableViewModel
	{
		readonly IAccountDataService accountDataService;
		readonly IAccountViewConfigDataService accountViewConfigDataService;
		readonly IAccountProcessService accountProcessService;
		readonly IDataContainerService dataContainerService;
		readonly IExceptionReportingService exceptionReportingService;

		/// <summary>
		/// Null until the first await in Init completes; the commands and UpdateAccountDisplayName
		/// dereference it, so they rely on Init having finished.
		/// </summary>
		Account account;
		DepotDetailViewItem nameItem;
		/// <summary>
		/// Stays null until EditName runs, which keeps OnViewModelWillAppear from looking anything
		/// up before an edit has started.
		/// </summary>
		string nameDataContainerKey;

		IList<DepotDetailViewSectionItem> sectionItems;
		AccountViewConfig accountViewConfig;

		public DepotDetailViewModel (IAccountDataService accountDataService, IAccountViewConfigDataService accountViewConfigDataService, IAccountProcessService accountProcessService, IDataContainerService dataContainerService, IExceptionReportingService exceptionReportingService)
		{
			this.accountDataService = accountDataService;
			this.accountViewConfigDataService = accountViewConfigDataService;
			this.accountProcessService = accountProcessService;
			this.dataContainerService = dataContainerService;
			this.exceptionReportingService = exceptionReportingService;
		}

		/// <summary>
		/// Init is async void, so callers cannot await it; SectionItems stays unset until both
		/// loads finish, and exceptions from them do not reach the caller.
		/// </summary>
		public async void Init (int accountId)
		{
			account = await accountDataService.GetAccountById (accountId);
			AccountViewConfig = await accountViewConfigDataService.GetOrCreateAccountViewConfig (account);

			// An empty or null display name falls back to the account name, e.g. DisplayName ""
			// with Name "Depot A" shows "Depot A".
			var name = String.IsNullOrEmpty (account.DisplayName) ? account.Name : account.DisplayName;
			nameItem = new DepotDetailViewItem (NMResources.GetString ("depot_detail_view_name_item_title"), name, EditNameCommand, account.Name);
			// Edits made through the row are copied straight into account.DisplayName by the
			// handler below.
			nameItem.ValueChanged += Account_OnNameChanged;
			SectionItems = new List<DepotDetailViewSectionItem> {
				new DepotDetailViewSectionItem (NMResources.GetString ("depot_detail_view_section_common")) {
					Items = new List<DepotDetailViewItem> {
						nameItem,
						new DepotDetailViewItem (NMResources.GetString ("depot_detail_view_owner_item_title"), account.OwnerName),
						new DepotDetailViewItem (NMResources.GetString ("depot_detail_view_sync_item_title"), account.DateOfLastSync.ToNaturalGermanDateStringInLocalTime ()),
					}
				},
				new DepotDetailViewSectionItem (NMResources.GetString ("depot_detail_view_section_account")) {
					Items = new List<DepotDetailViewItem> {
						new DepotDetailViewItem (NMResources.GetString ("depot_detail_view_iban_item_title"), account.Iban),
						new DepotDetailViewItem (NMResources.GetString ("depot_detail_view_bic_item_title"), account.Bic),
					}
				},
			};
		}

		public string Title => NMResources.GetString ("depot_detail_view_title");

		#region INMCloseableViewModel implementation

		public IMvxCommand CloseCommand => new MvxCommand (Close);

		#endregion

		#region properties

		/// <summary>
		/// Setting it notifies IsVisible, because that property is derived from this configuration.
		/// </summary>
		private AccountViewConfig AccountViewConfig {
			get { return accountViewConfig; }
			set {
				accountViewConfig = value;
				RaisePropertyChanged (() => IsVisible);
			}
		}

		public IList<DepotDetailViewSectionItem> SectionItems {
			get { return sectionItems; }
			set {
				sectionItems = value;
				RaisePropertyChanged (() => SectionItems);
			}
		}

		/// <summary>
		/// IsVisible counts a missing configuration as visible, so before Init has loaded it the
		/// title is the one for hiding the account.
		/// </summary>
		public string ToggleAccountVisibilityCommandTitle => IsVisible ? NMResources.GetString ("depot_detail_action_toggle_visibility_to_invisible") : NMResources.GetString ("depot_detail_action_toggle_visibility_to_visible");

		#endregion

		#region methods

		/// <summary>
		/// Updates the account display name.
		/// </summary>
		/// <param name="input">Value.</param>
		void UpdateAccountDisplayName (string input)
		{
			// DisplayName keeps the raw input even when it is empty, while the row shows
			// account.Name in that case.
			account.DisplayName = input;
			if (!String.IsNullOrEmpty (input))
				nameItem.Value = input;
			else
				nameItem.Value = account.Name;
			// Raised for SectionItems because the list reference itself does not change; only the
			// name row's value does.
			RaisePropertyChanged (() => SectionItems);
		}

		private void Account_OnNameChanged (object sender, string e)
		{
			account.DisplayName = e;
		}

		/// <summary>
		/// Toggles account visiblity.
		/// </summary>
		public IMvxCommand ToggleAccountVisibilityCommand => new MvxCommand (ToggleAccountVisibility);

		async void ToggleAccountVisibility ()
		{
			await ToggleDepotVisibility ();
		}

		async Task ToggleDepotVisibility ()
		{
			try {
				if (AccountViewConfig.IsVisible) {
					// The returned flag tells whether the account was actually made invisible:
					// true sets IsVisible to false, and false keeps it true.
					var visibilityChanged = await accountProcessService.SetAccountInvisibleWithConfirmationAlert (AccountViewConfig, false);
					AccountViewConfig.IsVisible = !visibilityChanged;
				} else {
					// Making the account visible asks for no confirmation; the flag is set only
					// after the awaited call returns.
					await accountProcessService.SetAccountVisible (account, AccountViewConfig);
					AccountViewConfig.IsVisible = true;
				}
				RaisePropertyChanged (() => IsVisible);
				// Both notifications are needed, since the button title is derived from IsVisible.
				RaisePropertyChanged (() => ToggleAccountVisibilityCommandTitle);
			} catch (Exception ex) {
				// A failure in either service call lands here and is reported; if the call throws,
				// the flag assignment after it is skipped and IsVisible stays as it was.
				exceptionReportingService.ReportException (ex, true, null);
			}
		}

		#endregion

		#region visibility

		/// <summary>
		/// Gets a value indicating whether this instance is visible.
		/// </summary>
		/// <value><c>true</c> if this instance is visible; otherwise, <c>false</c>.</value>
		public bool IsVisible => AccountViewConfig?.IsVisible ?? true;

		#endregion

		#region name edit actions

		/// <summary>
		/// Edits the name command.
		/// </summary>
		/// <value>The edit name command.</value>
		public IMvxCommand EditNameCommand => new MvxCommand (EditName);

		void EditName ()
		{
			// A new GUID is generated for each edit, so each edit reads its result from its own
			// key.
			nameDataContainerKey = Guid.NewGuid ().ToString ();
			ShowViewModel<AccountNameSelectionViewModel> (new AbstractNameSelectionViewModel.Input {
				NameDataContainerKey = nameDataContainerKey,
				DefaultName = account.Name,
				CurrentName = account.DisplayName
			});
		}

		private void Close ()
		{
			// The account, including any changed display name, is written back before the screen
			// closes.
			accountDataService.UpdateAccounts (new List<Account> { account });
			Close (this);
		}

		public override void OnViewModelWillAppear ()
		{
			base.OnViewModelWillAppear ();

			// The lookup runs on every appearance once a key exists, and the name is applied only
			// when data is found under that key.
			if (nameDataContainerKey != null && dataContainerService.TryGetData (nameDataContainerKey, true, out string newName)) {
				UpdateAccountDisplayName (newName);
			}
		}

		#endregion
	}
}
