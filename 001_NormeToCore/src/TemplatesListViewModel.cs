using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;
using DDBAC.Net.Services;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Device;

namespace NormeTo.Core
{
	public class TemplatesListViewModel : NMViewModel
	{
		#region private fields

		private const string DataContainerKeyTemplateOrder = "TemplateOrder"; 

		private readonly IRemittanceTemplatesDataService _remittanceTemplateService;
		private readonly IMvxMessenger _messageService;
		private readonly IBankContactDataService _bankContactService;
		private readonly IDataContainerService _dataContainerService;
		private MvxSubscriptionToken _updateTemplateListToken;
		private IList<TemplatesListViewItem> _allTemplateItems;
		private bool _canCreateTemplate;
		private float _popoverYPositionForDetailPresentationOnIPad;
		private IList<TemplatesListViewItem> _templateItems;
		private IList<SortOption> _sortOptions;
		private SortOption _selectedSortOption;
		private bool _hasBankContacts;
		private bool _isSearchFieldVisible;
		private string _filterString;

		#endregion

		#region constructor

		public TemplatesListViewModel(IRemittanceTemplatesDataService remittanceTemplatesDataService, IMvxMessenger messageService, IBankContactDataService bankContactDataService, IDataContainerService dataContainerService)
		{
			_remittanceTemplateService = remittanceTemplatesDataService;
			_messageService = messageService;
			_bankContactService = bankContactDataService;
			_dataContainerService = dataContainerService;
		}

		#endregion

		#region public methods and operators

		public void Init()
		{
		}
		public override async void Start()
		{
			base.Start();

			var bankContacts = await _bankContactService.GetBankContacts(false);
			HasBankContacts = bankContacts.Count > 0;
		}

		public override async void OnViewModelWillAppear()
		{
			base.OnViewModelWillAppear();

			_updateTemplateListToken = _messageService.Subscribe<UpdateTemplatesMessage>(UpdateTemplateList);

			AllTemplateItems = await GetTemplatesListViewItems();
			TemplateItems = AllTemplateItems;

			SortOptions = GetSortOptions();

			TemplatesListViewModel.SortOption sortOption;
			bool hadSortOption = _dataContainerService.TryGetData<TemplatesListViewModel.SortOption>(DataContainerKeyTemplateOrder, false, out sortOption);

			if (hadSortOption)
				SelectedSortOption = sortOption;
			else
				SelectedSortOption = SortOption.Name;

			if (!string.IsNullOrEmpty(FilterString))
				ApplyFilter();

			await CheckBankContactStatus();
		}

		public override void OnViewModelWillDisappear()
		{
			base.OnViewModelWillDisappear();
	
			if (_updateTemplateListToken != null)
			{
				_messageService.Unsubscribe<UpdateTemplatesMessage> (_updateTemplateListToken);
				_updateTemplateListToken = null;
			}

			_dataContainerService.SaveData(DataContainerKeyTemplateOrder, SelectedSortOption);
		}

		#endregion

		#region public properties

		private IList<TemplatesListViewItem> AllTemplateItems
		{
			get { return _allTemplateItems; }
			set
			{
				_allTemplateItems = value;
				ApplyFilter();
			}
		}
		public bool CanCreateTemplate {
			get { return _canCreateTemplate; }
			set {
				_canCreateTemplate = value;
				RaisePropertyChanged("CanCreateTemplate");
				RaisePropertyChanged("NewTemplateCommand");
			}
		}
		public float PopoverYPositionForDetailPresentationOnIPad {
			get { return _popoverYPositionForDetailPresentationOnIPad; }
			set {
				_popoverYPositionForDetailPresentationOnIPad = value;
				RaisePropertyChanged (() => PopoverYPositionForDetailPresentationOnIPad);
			}
		}
		public IList<TemplatesListViewItem> TemplateItems {
			get { return _templateItems; }
			set { 
				_templateItems = value; 
				RaisePropertyChanged ("TemplateItems");
			}
		}

		public IList<SortOption> SortOptions
		{
			get { return _sortOptions; }
			set
			{
				_sortOptions = value;
				RaisePropertyChanged ("SortOptions");
			}
		} 
		public SortOption SelectedSortOption
		{
			get { return _selectedSortOption; }
			set
			{
				_selectedSortOption = value;
				SetOrderedItems (_selectedSortOption);
				RaisePropertyChanged("SelectedSortOption");  
			}
		}

		public bool HasBankContacts {
			get { return _hasBankContacts; }
			set { 
				_hasBankContacts = value;
				RaisePropertyChanged("HasBankContacts");
			}
		}
		public bool IsSearchFieldVisible {
			get { return _isSearchFieldVisible;  }
			set { 
				_isSearchFieldVisible = value;
				RaisePropertyChanged("IsSearchFieldVisible");
			}
		}

		public string FilterString { 
			get { return _filterString; }
			set {
				_filterString = value;
				RaisePropertyChanged("FilterString");
				ApplyFilter();
			}
		}

		public IMvxCommand NewTemplateCommand { get { return new MvxCommand (HandleNewTemplateCommand, CanCreateNewTemplate); } }
		public IMvxCommand ToggleSearchFieldVisibilityCommand { get { return new MvxCommand (ToggleSearchFieldVisibilityCommandHandler); } }
		public IMvxCommand ShowTemplateDetailViewModelCommand { get { return new MvxCommand<TemplatesListViewItem> (ShowTemplateDetailViewModelViewHandler); } }

		#endregion

		#region private methods and operators

		async void UpdateTemplateList(UpdateTemplatesMessage obj)
		{
			AllTemplateItems = await GetTemplatesListViewItems();
			await CheckBankContactStatus();
		}

		async Task<IList<TemplatesListViewItem>> GetTemplatesListViewItems ()
		{
			IList<RemittanceTemplate> templates = await _remittanceTemplateService.GetTemplates ();

			List<TemplatesListViewItem> items = new List<TemplatesListViewItem> ();
			foreach (RemittanceTemplate template in templates)
			{
				items.Add(new TemplatesListViewItem(template));
			}
			return items;
		}

		IList<TemplatesListViewModel.SortOption> GetSortOptions()
		{
			return new List<TemplatesListViewModel.SortOption> { TemplatesListViewModel.SortOption.Name, TemplatesListViewModel.SortOption.Amount, TemplatesListViewModel.SortOption.IntendedUse };
		}
		void ApplyFilter()
		{
			if (string.IsNullOrEmpty(FilterString))
			{
				TemplateItems = AllTemplateItems;
			}
			else
			{
				var filteredItems = new List<TemplatesListViewItem>();
				foreach (var item in AllTemplateItems)
				{
					if ((item.RecipientName != null && item.RecipientName.IndexOf(FilterString, StringComparison.OrdinalIgnoreCase) >= 0) ||
						(item.AmountDisplayString != null && item.AmountDisplayString.IndexOf(FilterString, StringComparison.OrdinalIgnoreCase) >= 0) ||
						(item.IntendedUse != null && item.IntendedUse.IndexOf(FilterString, StringComparison.OrdinalIgnoreCase) >= 0) ||
						(item.DisplayName != null && item.DisplayName.IndexOf(FilterString, StringComparison.OrdinalIgnoreCase) >= 0))
					{
						filteredItems.Add(item);
					}
				}
				TemplateItems = filteredItems;
			}

			// Update the order of the TemplateItems to match the selected sort order
			SetOrderedItems(SelectedSortOption);
		}

		void SetOrderedItems(SortOption sortOption)
		{
			switch (sortOption)
			{
				// Sort by amount
				case (TemplatesListViewModel.SortOption.Amount):
						TemplateItems = TemplateItems.OrderBy(tvi => tvi.Amount).ToList();
					break;

				// Sort by intended use
				case (TemplatesListViewModel.SortOption.IntendedUse):
						TemplateItems = TemplateItems.OrderBy(tvi => tvi.IntendedUse).ToList();
					break;

				// Sort by Name
				default:
						TemplateItems = TemplateItems.OrderBy(tvi => tvi.DisplayName).ToList();
					break;
			}
		}

		async Task CheckBankContactStatus()
		{
			var bankContacts = await _bankContactService.GetBankContacts (false);
			CanCreateTemplate = bankContacts.Count > 0;
		}

		void HandleNewTemplateCommand()
		{
			NewRemittanceViewModel.Input input = new NewRemittanceViewModel.Input(NewRemittanceInputMode.NewTemplate);
			if (Mvx.Resolve<INMDeviceInfoService>().FormFactor == NMFormFactor.Tablet)
			{
				base.ShowViewModel<NewRemittanceViewModel>(input);
			}
			else
			{
				base.ShowViewModel<NewRemittanceRootViewModel>(input);
			}
		}

		bool CanCreateNewTemplate()
		{
			return CanCreateTemplate;
		}

		private void ToggleSearchFieldVisibilityCommandHandler()
		{
			if (IsSearchFieldVisible)
			{
				IsSearchFieldVisible = false;
				return;
			}

			IsSearchFieldVisible = true;
		}

		private void ShowTemplateDetailViewModelViewHandler(TemplatesListViewItem templateItem)
		{
			int? templateId = templateItem.RemittanceTemplate.Id;
			ShowViewModel<TemplateDetailViewModel> (new TemplateDetailViewModel.Input (templateId.Value, false), PresentationParameters.PopoverPresentationParams(PopoverYPositionForDetailPresentationOnIPad));
		}
		#endregion

		public enum SortOption
		{
			Name,
			Amount,
			IntendedUse
		}
	}
}
