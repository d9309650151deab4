/*
 * Backs the remittance form's search field, the commands the view binds to, the lifecycle hooks
 * and the message handlers, all steered by ViewModelState (Search, Selection or View). While in
 * Search, typed text rebuilds the item list. Choosing a result goes through
 * ApplySearchResultAsync, which fills the remittee fields, switches to View and looks up the
 * matching remitter account. Choosing a new remittee or a filter option goes through
 * ResetRemitteeSearchAsync, which clears the remittee and reruns the online search. When the view
 * disappears, the draft is saved to user preferences through StoreRemittanceInput under the
 * conditions checked there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.File;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;
using NormeTo.Core;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Data.Core;

namespace NormeTo.Core
{
	public partial class NewRemittanceViewModel : NMViewModel, INMCloseableViewModel
	{
		/// <summary>
		/// A value that fails the SEPA character check is rejected with a toast and _SearchText
		/// keeps its old text. The change notification is raised in both branches, so a bound field
		/// is told to re-read the stored value. Items are rebuilt only while the state is Search.
		/// </summary>
		public string FilterString
		{
			get { return _SearchText; }
			set
			{
				if (!SepaCharacterCheckService.IsValidSepaString(value))
				{
					ToastService.ShowToast(NMResources.GetString("new_remittance_char_is_invalid_alert_text"));
				}
				else
				{
					_SearchText = value;
					if (ViewModelState == NewRemittanceViewModelState.Search)
					{
						BuildItems();
					}
				}

				RaisePropertyChanged("FilterString");
			}
		}

		public string SearchFieldHint => NMResources.GetString("new_remittance_remittee_search_hint");

		public EmptyDataViewItem EmptyDataItem
		{
			get { return _EmptyDataViewItem; }
			set
			{
				_EmptyDataViewItem = value;
				RaisePropertyChanged("EmptyDataItem");
			}
		}

		/// <summary>
		/// AbortRemitteeSearchCommand and OnViewModelWillAppear use this to choose their branch.
		/// </summary>
		public bool HasRemitterAccount => RemitterAccount != null;

		public bool ShowNoBankContactFallback 
		{ 
			get 
			{ 
				return _ShowNoBankContactFallback; 
			}
			set
			{
				_ShowNoBankContactFallback = value;
				RaisePropertyChanged("ShowNoBankContactFallback");
			}
		}

		public bool IsInEditMode => _InputMode.IsEditMode();

		/// <summary>
		/// Every read of this property builds a new command. Raising all properties makes each
		/// binding re-read its values that depend on the state.
		/// </summary>
		public IMvxCommand OpenSearchCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					ViewModelState = NewRemittanceViewModelState.Search;
					RaiseAllPropertiesChanged();
				});
			}
		}

		public IMvxCommand CloseSearchCommand
		{
			get
			{
				return new MvxCommand(() =>
				{
					ViewModelState = NewRemittanceViewModelState.View;
					RaiseAllPropertiesChanged();
				});
			}
		}

		/// <summary>
		/// In the View state only the remittee style is passed on. Otherwise the draft is saved
		/// first and every form value travels in the context, so the account chooser can hand it
		/// back.
		/// </summary>
		public IMvxCommand ShowChooseRemitterAccountViewModelCommand => new MvxCommand(async () =>
		{
			if (ViewModelState.HasFlag(NewRemittanceViewModelState.View))
			{
				NavigateToViewModel<ChooseRemitterAccountViewModel>(new ChooseRemitterAccountViewModelContext { RemitteeStyle = _RemitteeStyle } );
			}
			else
			{
				// The nested conditionals choose by style, then by state. For example, Combined in
				// Search gives name = FilterString and IBAN = empty string, while NameAndIban in
				// Selection reads RemitteeNameItem and RemitteeIbanItem.
				var remitteeName = _RemitteeStyle == NewRemittanceRemitteeStyle.Combined ? ViewModelState == NewRemittanceViewModelState.Selection ? RemitteeItem.Name : FilterString : ViewModelState == NewRemittanceViewModelState.Selection ? RemitteeNameItem.Value : FilterString;
				var remitteeIban = _RemitteeStyle == NewRemittanceRemitteeStyle.Combined ? ViewModelState == NewRemittanceViewModelState.Selection ? RemitteeItem.Iban : string.Empty : ViewModelState == NewRemittanceViewModelState.Selection ? RemitteeIbanItem.Value : string.Empty;

				await SaveNewTransactionDataAsync();
				NavigateToViewModel<ChooseRemitterAccountViewModel>(new ChooseRemitterAccountViewModelContext { RemitteeStyle = _RemitteeStyle, RemitteeName = remitteeName, RemitteeIban = remitteeIban, RemittancePurpose = IntendedUseItem.Value, DueDate = DateOfOrderItem.Value, Urgent = InstantPaymentItem.Value, SetOrder = StandingOrderItem.Value, CycleStepNumber = StandingOrderCycleItem.Cycle, LastDueDate = StandingOrderLastExecutionItem.Value, TemplateName = TemplateNameItem.Value, SearchString = FilterString });
			}
		}, () =>
		{
			// Can-execute rule: in View a valid RemitteeItem is required. In Selection and Search
			// the name and IBAN must pass the SEPA check and the length limits, and an amount must
			// be entered.
			var hasTransferAmount = _Amount.Value.HasValue;

			switch (ViewModelState)
			{
				case NewRemittanceViewModelState.View:
					return RemitteeItem != null && RemitteeItem.IsValid && RemitteeNameItem.IsValid && RemitteeIbanItem.IsValid && RemitteeIbanItem.IsValid;
				case NewRemittanceViewModelState.Selection:
				case NewRemittanceViewModelState.Search:
					if (_RemitteeStyle == NewRemittanceRemitteeStyle.Combined)
					{
						var remitteeName = ViewModelState == NewRemittanceViewModelState.Selection ? RemitteeItem.Name : FilterString;
						var remitteIban = ViewModelState == NewRemittanceViewModelState.Selection ? RemitteeItem.Iban : string.Empty;

						return SepaCharacterCheckService.IsValidSepaString(remitteeName) && remitteeName.Length <= TransferConstants.MaxRemitteeNameLength && SepaCharacterCheckService.IsValidSepaString(remitteIban) && remitteIban.Length <= RemittanceMetaData.IbanMinSize && hasTransferAmount;
					}
					else
					{
						var remitteeName = ViewModelState == NewRemittanceViewModelState.Selection ? RemitteeNameItem.Value : FilterString;
						var remitteeIban = ViewModelState == NewRemittanceViewModelState.Selection ? RemitteeIbanItem.Value : string.Empty;

						return SepaCharacterCheckService.IsValidSepaString(remitteeName) && remitteeName.Length <= TransferConstants.MaxRemitteeNameLength && SepaCharacterCheckService.IsValidSepaString(remitteeIban) && remitteeIban.Length <= RemittanceMetaData.IbanMinSize && hasTransferAmount;
					}
				// Any other state value makes the can-execute check throw.
				default:
					throw new ArgumentOutOfRangeException();
			}
		});

		public IMvxCommand ShowPendingRemittancesViewModelCommand => new MvxCommand(async () => await NavigateToViewModel<PendingRemittancesViewModel>());

		/// <summary>
		/// The current form values are copied into the chosen result's data before navigating, so
		/// the template detail opens with what the user has already typed. The command can run only
		/// while no loading is in progress.
		/// </summary>
		public IMvxCommand ShowTemplateDetailViewModelCommand => new MvxCommand<RemitteeSearchResultItem>(remitteeSearchResult => ContinueExecuteAsyncParallel(async () =>
			{
				remitteeSearchResult.Data.IntendedUse = IntendedUseItem.Value;
				remitteeSearchResult.Data.DueDate = DateOfOrderItem.Value;
				remitteeSearchResult.Data.Amount = _Amount.Value;
				remitteeSearchResult.Data.SetOrder = StandingOrderItem.Value;
				remitteeSearchResult.Data.Cycle = StandingOrderCycleItem.Cycle;
				remitteeSearchResult.Data.LastDueDate = StandingOrderLastExecutionItem.Value;
				remitteeSearchResult.Data.TemplateName = TemplateNameItem.Value;

				await NavigateToViewModel<TemplateDetailViewModel>(new TemplateDetailViewModelContext(FilterString, remitteeSearchResult, true));
			}), x => !IsLoadingInProgress);

		/// <summary>
		/// The input mode is set before the search is reset, so later saves record that the data
		/// came from a search result.
		/// </summary>
		public IMvxCommand SelectFilterCommand => new MvxCommand<RemitteeSearchFilterOptionItem>(async x =>
		{
			SetInputMode(NewRemittanceInputMode.FromSearchResult);
			FilterString = x.SearchOptionValue;
			await ResetRemitteeSearchAsync();
		});

		/// <summary>
		/// Marks the input as a new entry, then clears the remittee and restarts the search.
		/// </summary>
		public IMvxCommand SelectNewRemitteeInSearchCommand => new MvxCommand(async () =>
		{
			SetInputMode(NewRemittanceInputMode.NewEntry);
			await ResetRemitteeSearchAsync();
		});

		public IMvxCommand SelectRemitteeInSearchCommand => new MvxCommand<RemitteeSearchResultItem>(async x =>
		{
			SetInputMode(NewRemittanceInputMode.FromSearchResult);
			await ApplySearchResultAsync(x);
		});

		/// <summary>
		/// Without a remitter account, the combined remittee counts as valid only when both its
		/// IBAN and its name are non-empty. The draft is then saved and the state falls back to
		/// Selection instead of View.
		/// </summary>
		public IMvxCommand AbortRemitteeSearchCommand => new MvxCommand(() =>
		{
			if (HasRemitterAccount)
			{
				ViewModelState = NewRemittanceViewModelState.View;
			}
			else
			{
				RemitteeItem.IsValid = !string.IsNullOrEmpty(RemitteeItem.Iban) && !string.IsNullOrEmpty(RemitteeItem.Name);
				SaveNewTransactionDataAsync();
				ViewModelState = NewRemittanceViewModelState.Selection;
			}
		});

		public IMvxCommand ResetUserInputCommand => new MvxCommand(() =>
		{
			// A fresh NewRemittanceInputData supplies a new id, so a draft stored later is not
			// tied to the previous source object.
			_SourceModelObjectId = new NewRemittanceInputData().Id;
			FilterString = string.Empty;

			ContinueExecuteAsyncSerial(ResetRemitteeSearchAsync);
		});

		public IMvxCommand CloseCommand => new MvxCommand(() => Back());

		/// <summary>
		/// The draft is saved whenever the amount field loses focus. The serial queue keeps saves
		/// in the order they were started.
		/// </summary>
		public IMvxCommand AmountFocusLostCommand => new MvxCommand(() => ContinueExecuteAsyncSerial(SaveNewTransactionDataAsync));

		public IMvxCommand ShowIBanCalculatorViewModelCommand => new MvxCommand(() => ContinueExecuteAsyncParallel(async () => await NavigateToViewModel<IBanCalculatorViewModel>()));

		public IMvxCommand ShowQrCodeScannerViewModelCommand => new MvxCommand(() => ContinueExecuteAsyncParallel(() => NavigateToViewModel<QrCodeScannerViewModel>()));

		public IMvxCommand FormatIbanCommand => new MvxCommand(() =>
		{
			// Only whitespace is stripped here. The "RemitteeIban" notification makes the field
			// show the compacted value.
			RemitteeIbanItem.Value = RemitteeIbanItem.Value.RemoveWhitespaces();
			RaisePropertyChanged("RemitteeIban");
		});

		public IMvxCommand SendRemittanceCommand => new MvxCommand(() =>
		{
			// The save is queued on the serial runner and navigation follows at once, with every
			// current form value placed in the confirmation context.
			ContinueExecuteAsyncSerial(SaveNewTransactionDataAsync);

			NavigateToViewModel<ConfirmRemittanceViewModel>(new BaseWithResultViewModelContext { BankAccount = RemitterAccount, Name = RemitteeItem.Name, Iban = RemitteeItem.Iban, Amount = _Amount.Value, IntendedUse = new List<string> { IntendedUseItem.Value }, StartDate = DateOfOrderItem.Value, Urgent = InstantPaymentItem.Value, SetOrder = StandingOrderItem.Value, Cycle = StandingOrderCycleItem.Cycle, EndDate = StandingOrderLastExecutionItem.Value, TemplateName = TemplateNameItem.Value, RemitteeStyle = _RemitteeStyle, RemitteeName = RemitteeNameItem.Value, RemitteeIban = RemitteeIbanItem.Value, SearchString = FilterString });
		});

		public IMvxCommand StartEldarelWorkflowCommand => new MvxCommand(() => StartEldarel());

		/// <summary>
		/// async void, because it overrides a lifecycle hook that returns void.
		/// </summary>
		public override async void OnViewModelWillAppear()
		{
			base.OnViewModelWillAppear();
			switch (ViewModelState)
			{
				case NewRemittanceViewModelState.Selection:
				case NewRemittanceViewModelState.View:
					// In Selection or View the edit mode is recorded into BeganEditing, which
					// later gates both the automatic search and the draft save on disappearing.
					BeganEditing = _InputMode.IsEditMode();
					await CheckBankContactsForNameAsync();
					break;
				case NewRemittanceViewModelState.Search:
					if (HasRemitterAccount)
					{
						if (!BeganEditing)
						{
							AutomaticSearch();
						}
					}
					else
					{
						string message;
						// Without a remitter account a toast is shown: the onboarding text when
						// _SearchText is null, otherwise the invalid-character text.
						ToastService.ShowToast(_SearchText == null ? NMResources.GetString("new_remittance_onboarding_alert_text", out message) : NMResources.GetString("new_remittance_char_is_invalid_alert_text", out message));
					}
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
			// The payment extension check is skipped when the input came from a search result.
			if (_InputMode != NewRemittanceInputMode.FromSearchResult)
			{
				CheckPaymentExtension();
			}
		}

		public override void OnViewModelWillDisappear()
		{
			base.OnViewModelWillDisappear();

			// The draft is stored only if editing began, the input mode is None and a remitter
			// account exists. That last condition lets StoreRemittanceInput read the account id.
			if (BeganEditing && _InputMode == NewRemittanceInputMode.None && RemitterAccount != null)
			{
				StoreRemittanceInput();
			}

			// After this the message handlers below receive nothing further.
			UnsubscribeFromMessages();
		}

		/// <summary>
		/// Android sets the flag when the app goes to the background. The iOS handler below sets
		/// the same preference when the app is locked.
		/// </summary>
		void OnAppDidEnterBackground(NMAppDidEnterBackgroundMessage message)
		{
			if (DeviceInfoService.Platform == NMPlatform.Android)
			{
				UserPreferencesService.HasLeftApplicationOnNewRemittanceView = true;
			}
		}

		void OnAppLocked(AppLockedMessage message)
		{
			if (DeviceInfoService.Platform == NMPlatform.iOS)
			{
				UserPreferencesService.HasLeftApplicationOnNewRemittanceView = true;
			}
		}

		/// <summary>
		/// async void, because messenger callbacks return void.
		/// </summary>
		async void OnExternalInputData(NewRemittanceExternalInputDataMessage message)
		{
			await LoadExternalInputDataAsync();
		}

		void OnClearOrderViewData(ClearOrderViewDataMessage message)
		{
			Reset();
		}

		void OnEldarelPermissionsGranted(PermissionsForEldarelGrantedMessage message)
		{
			// A permission grant restarts the workflow through its command.
			StartEldarelWorkflowCommand.Execute();
		}

		/// <summary>
		/// Clears the remittee name, IBAN and validity, switches to Search, then runs the online
		/// search between StartTask and StopTask. An empty result shows the empty-data item and
		/// clears the list, while a non-empty result is merged into SearchResults with the remittee
		/// comparer.
		/// </summary>
		async Task ResetRemitteeSearchAsync()
		{
			ViewModelState = NewRemittanceViewModelState.Search;
			FilterString = string.Empty;
			RemitteeNameItem.Value = RemitteeIbanItem.Value = null;
			RemitteeItem.IsValid = false;

			StartTask(AfterLoadingTask.DummyTask);
			var result = await PerformOnlineSearch(this);
			StopTask(AfterLoadingTask.DummyTask);

			if (result.EmptyDataViewItem != null)
			{
				EmptyDataItem = result.EmptyDataViewItem;
				SearchResults.Clear();
			}
			else
			{
				EmptyDataItem = null;
				SearchResults.MergeInceremental(result.SearchResults, new RemitteeSearchResultItemComparer());
			}

			// The existing options are joined with the new ones before the merge, so options
			// already shown stay in the list alongside the added ones.
			var mergedFilterOptions = SearchFilterOptions.Concat(result.SearchFilterOptionItems).ToList();
			NMListExtensions.MergeInceremental(SearchFilterOptions, mergedFilterOptions, new RemitteeSearchFilterOptionItemComparer());
		}

		/// <summary>
		/// Copies the result's name, IBAN and purpose into the form and resets the remittee
		/// validity. Unless remitterSelected is set, it also clears BeganEditing, switches to View,
		/// refreshes every binding and waits 500 ms before loading accounts.
		/// </summary>
		async Task ApplySearchResultAsync(RemitteeSearchResultItem searchResult, bool remitterSelected = false)
		{
			FilterString = searchResult.Value;
			RemitteeNameItem.Value = searchResult.Data.Remittee.Name;
			RemitteeIbanItem.Value = searchResult.Data.Remittee.Iban;
			RemitteeItem.IsValid = false;
			IntendedUseItem.Value = searchResult.Data.IntendedUse;

			if (!remitterSelected)
			{
				BeganEditing = false;
				ViewModelState = NewRemittanceViewModelState.View;
				RaiseAllPropertiesChanged();

				await Task.Delay(500);
			}
			var accounts = await _bankingService.GetBankAccountsAsync();
			// The cache is invalidated only after the account list has been fetched, so this
			// lookup still uses the cached data.
			_bankingService.InvalidateCache(NMCacheInvalidationStrategy.DistrustLifetime);
			// SingleOrDefault throws if more than one account has this id. If none matches, the
			// current RemitterAccount is kept.
			var account = accounts.SingleOrDefault(x => x.Id == searchResult.Data.RemitterAccount);
			if (account != null)
			{
				RemitterAccount = account;
			}

			RaisePropertyChanged("SearchResults");
		}

		/// <summary>
		/// The stored name and IBAN depend on the style. Combined reads RemitteeItem, NameAndIban
		/// uses the name as the display name too, and any other style stores empty strings.
		/// </summary>
		void StoreRemittanceInput()
		{
			string name, displayName, iban;
			if (_RemitteeStyle == NewRemittanceRemitteeStyle.Combined)
			{
				displayName = RemitteeItem.DisplayName;
				name = RemitteeItem.Name;
				iban = RemitteeItem.Iban;
			}
			else if (_RemitteeStyle == NewRemittanceRemitteeStyle.NameAndIban)
			{
				name = displayName = RemitteeNameItem.Value;
				iban = RemitteeIbanItem.Value;
			}
			else
			{
				name = string.Empty;
				displayName = string.Empty;
				iban = string.Empty;
			}

			// A missing amount is stored as 0. Id.Value throws if the account's Id has no value.
			var input = new NewRemittanceViewModel.Input
			(
				_InputMode,
				_SourceModelObjectId,
				_RemitterAccount.Id.Value,
				_Amount.Value ?? 0,
				displayName,
				name,
				iban,
				IntendedUseItem.Value,
				DateOfOrderItem.Value,
				InstantPaymentItem.Value,
				StandingOrderItem.Value,
				StandingOrderCycleItem.Cycle,
				StandingOrderLastExecutionItem.Value,
				TemplateNameItem.Value,
				_RemitteeStyle
			);
			UserPreferencesService.SaveRemittanceInputData(input);
		}
	}
}
