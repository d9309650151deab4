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
		public string FilterString
		{
			get { return bm; }
			set
			{
				if (!bgo.IsValidSepaString(value))
				{
					bgq.ShowToast(NMResources.GetString("new_remittance_char_is_invalid_alert_text"));
				}
				else
				{
					bm = value;
					if (ViewModelState == NewRemittanceViewModelState.Search)
					{
						ag();
					}
				}

				RaisePropertyChanged("FilterString");
			}
		}

		public string SearchFieldHint => NMResources.GetString("new_remittance_remittee_search_hint");

		public EmptyDataViewItem EmptyDataItem
		{
			get { return bn; }
			set
			{
				bn = value;
				RaisePropertyChanged("EmptyDataItem");
			}
		}

		public bool HasRemitterAccount => RemitterAccount != null;

		public bool ShowNoBankContactFallback 
		{ 
			get 
			{ 
				return bo; 
			}
			set
			{
				bo = value;
				RaisePropertyChanged("ShowNoBankContactFallback");
			}
		}

		public bool IsInEditMode => ay.IsEditMode();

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

		public IMvxCommand ShowChooseRemitterAccountViewModelCommand => new MvxCommand(async () =>
		{
			if (ViewModelState.HasFlag(NewRemittanceViewModelState.View))
			{
				NavigateToViewModel<ChooseRemitterAccountViewModel>(new ChooseRemitterAccountViewModelContext { RemitteeStyle = a1 } );
			}
			else
			{
				var remitteeName = a1 == NewRemittanceRemitteeStyle.Combined ? ViewModelState == NewRemittanceViewModelState.Selection ? bgy.Name : FilterString : ViewModelState == NewRemittanceViewModelState.Selection ? bgz.Value : FilterString;
				var remitteeIban = a1 == NewRemittanceRemitteeStyle.Combined ? ViewModelState == NewRemittanceViewModelState.Selection ? bgy.Iban : string.Empty : ViewModelState == NewRemittanceViewModelState.Selection ? bha.Value : string.Empty;

				await SaveNewTransactionDataAsync();
				NavigateToViewModel<ChooseRemitterAccountViewModel>(new ChooseRemitterAccountViewModelContext { RemitteeStyle = a1, RemitteeName = remitteeName, RemitteeIban = remitteeIban, RemittancePurpose = bhb.Value, DueDate = bhc.Value, Urgent = bhd.Value, SetOrder = @as.Value, CycleStepNumber = at.Cycle, LastDueDate = au.Value, TemplateName = av.Value, SearchString = FilterString });
			}
		}, () =>
		{
			var hasTransferAmount = bh.Value.HasValue;

			switch (ViewModelState)
			{
				case NewRemittanceViewModelState.View:
					return bgy != null && bgy.IsValid && bgz.IsValid && bha.IsValid && bha.IsValid;
				case NewRemittanceViewModelState.Selection:
				case NewRemittanceViewModelState.Search:
					if (a1 == NewRemittanceRemitteeStyle.Combined)
					{
						var remitteeName = ViewModelState == NewRemittanceViewModelState.Selection ? bgy.Name : FilterString;
						var remitteIban = ViewModelState == NewRemittanceViewModelState.Selection ? bgy.Iban : string.Empty;

						return bgo.IsValidSepaString(remitteeName) && remitteeName.Length <= TransferConstants.MaxRemitteeNameLength && bgo.IsValidSepaString(remitteIban) && remitteIban.Length <= RemittanceMetaData.IbanMinSize && hasTransferAmount;
					}
					else
					{
						var remitteeName = ViewModelState == NewRemittanceViewModelState.Selection ? bgz.Value : FilterString;
						var remitteeIban = ViewModelState == NewRemittanceViewModelState.Selection ? bha.Value : string.Empty;

						return bgo.IsValidSepaString(remitteeName) && remitteeName.Length <= TransferConstants.MaxRemitteeNameLength && bgo.IsValidSepaString(remitteeIban) && remitteeIban.Length <= RemittanceMetaData.IbanMinSize && hasTransferAmount;
					}
				default:
					throw new ArgumentOutOfRangeException();
			}
		});

		public IMvxCommand ShowPendingRemittancesViewModelCommand => new MvxCommand(async () => await NavigateToViewModel<PendingRemittancesViewModel>());

		public IMvxCommand ShowTemplateDetailViewModelCommand => new MvxCommand<RemitteeSearchResultItem>(remitteeSearchResult => ContinueExecuteAsyncParallel(async () =>
			{
				remitteeSearchResult.Data.IntendedUse = bhb.Value;
				remitteeSearchResult.Data.DueDate = bhc.Value;
				remitteeSearchResult.Data.Amount = bh.Value;
				remitteeSearchResult.Data.SetOrder = @as.Value;
				remitteeSearchResult.Data.Cycle = at.Cycle;
				remitteeSearchResult.Data.LastDueDate = au.Value;
				remitteeSearchResult.Data.TemplateName = av.Value;

				await NavigateToViewModel<TemplateDetailViewModel>(new TemplateDetailViewModelContext(FilterString, remitteeSearchResult, true));
			}), x => !IsLoadingInProgress);

		public IMvxCommand SelectFilterCommand => new MvxCommand<RemitteeSearchFilterOptionItem>(async x =>
		{
			SetInputMode(NewRemittanceInputMode.FromSearchResult);
			FilterString = x.SearchOptionValue;
			await ResetRemitteeSearchAsync();
		});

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

		public IMvxCommand AbortRemitteeSearchCommand => new MvxCommand(() =>
		{
			if (HasRemitterAccount)
			{
				ViewModelState = NewRemittanceViewModelState.View;
			}
			else
			{
				bgy.IsValid = !string.IsNullOrEmpty(bgy.Iban) && !string.IsNullOrEmpty(bgy.Name);
				SaveNewTransactionDataAsync();
				ViewModelState = NewRemittanceViewModelState.Selection;
			}
		});

		public IMvxCommand ResetUserInputCommand => new MvxCommand(() =>
		{
			az = new NewRemittanceInputData().Id;
			FilterString = string.Empty;

			ContinueExecuteAsyncSerial(ResetRemitteeSearchAsync);
		});

		public IMvxCommand CloseCommand => new MvxCommand(() => Back());

		public IMvxCommand AmountFocusLostCommand => new MvxCommand(() => ContinueExecuteAsyncSerial(SaveNewTransactionDataAsync));

		public IMvxCommand ShowIBanCalculatorViewModelCommand => new MvxCommand(() => ContinueExecuteAsyncParallel(async () => await NavigateToViewModel<IBanCalculatorViewModel>()));

		public IMvxCommand ShowQrCodeScannerViewModelCommand => new MvxCommand(() => ContinueExecuteAsyncParallel(() => NavigateToViewModel<QrCodeScannerViewModel>()));

		public IMvxCommand FormatIbanCommand => new MvxCommand(() =>
		{
			bha.Value = bha.Value.RemoveWhitespaces();
			RaisePropertyChanged("RemitteeIban");
		});

		public IMvxCommand SendRemittanceCommand => new MvxCommand(() =>
		{
			ContinueExecuteAsyncSerial(SaveNewTransactionDataAsync);

			NavigateToViewModel<ConfirmRemittanceViewModel>(new BaseWithResultViewModelContext { BankAccount = RemitterAccount, Name = bgy.Name, Iban = bgy.Iban, Amount = bh.Value, IntendedUse = new List<string> { bhb.Value }, StartDate = bhc.Value, Urgent = bhd.Value, SetOrder = @as.Value, Cycle = at.Cycle, EndDate = au.Value, TemplateName = av.Value, RemitteeStyle = a1, RemitteeName = bgz.Value, RemitteeIban = bha.Value, SearchString = FilterString });
		});

		public IMvxCommand StartEldarelWorkflowCommand => new MvxCommand(() => StartEldarel());

		public override async void OnViewModelWillAppear()
		{
			base.OnViewModelWillAppear();
			switch (ViewModelState)
			{
				case NewRemittanceViewModelState.Selection:
				case NewRemittanceViewModelState.View:
					BeganEditing = ay.IsEditMode();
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
						bgq.ShowToast(bm == null ? NMResources.GetString("new_remittance_onboarding_alert_text", out message) : NMResources.GetString("new_remittance_char_is_invalid_alert_text", out message));
					}
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
			if (ay != NewRemittanceInputMode.FromSearchResult)
			{
				CheckPaymentExtension();
			}
		}

		public override void OnViewModelWillDisappear()
		{
			base.OnViewModelWillDisappear();

			if (BeganEditing && ay == NewRemittanceInputMode.None && RemitterAccount != null)
			{
				StoreRemittanceInput();
			}

			ao();
		}

		void OnAppDidEnterBackground(NMAppDidEnterBackgroundMessage message)
		{
			if (bgs.Platform == NMPlatform.Android)
			{
				bgu.HasLeftApplicationOnNewRemittanceView = true;
			}
		}

		void OnAppLocked(AppLockedMessage message)
		{
			if (bgs.Platform == NMPlatform.iOS)
			{
				bgu.HasLeftApplicationOnNewRemittanceView = true;
			}
		}

		async void OnExternalInputData(NewRemittanceExternalInputDataMessage message)
		{
			await LoadExternalInputDataAsync();
		}

		void OnClearOrderViewData(ClearOrderViewDataMessage message)
		{
			r();
		}

		void OnEldarelPermissionsGranted(PermissionsForEldarelGrantedMessage message)
		{
			StartEldarelWorkflowCommand.Execute();
		}

		async Task ResetRemitteeSearchAsync()
		{
			ViewModelState = NewRemittanceViewModelState.Search;
			FilterString = string.Empty;
			bgz.Value = bha.Value = null;
			bgy.IsValid = false;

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

			var mergedFilterOptions = SearchFilterOptions.Concat(result.SearchFilterOptionItems).ToList();
			NMListExtensions.MergeInceremental(SearchFilterOptions, mergedFilterOptions, new RemitteeSearchFilterOptionItemComparer());
		}

		async Task ApplySearchResultAsync(RemitteeSearchResultItem searchResult, bool remitterSelected = false)
		{
			FilterString = searchResult.Value;
			bgz.Value = searchResult.Data.Remittee.Name;
			bha.Value = searchResult.Data.Remittee.Iban;
			bgy.IsValid = false;
			bhb.Value = searchResult.Data.IntendedUse;

			if (!remitterSelected)
			{
				BeganEditing = false;
				ViewModelState = NewRemittanceViewModelState.View;
				RaiseAllPropertiesChanged();

				await Task.Delay(500);
			}
			var accounts = await _bankingService.GetBankAccountsAsync();
			_bankingService.InvalidateCache(NMCacheInvalidationStrategy.DistrustLifetime);
			var account = accounts.SingleOrDefault(x => x.Id == searchResult.Data.RemitterAccount);
			if (account != null)
			{
				RemitterAccount = account;
			}

			RaisePropertyChanged("SearchResults");
		}

		void StoreRemittanceInput()
		{
			string name, displayName, iban;
			if (a1 == NewRemittanceRemitteeStyle.Combined)
			{
				displayName = bgy.DisplayName;
				name = bgy.Name;
				iban = bgy.Iban;
			}
			else if (a1 == NewRemittanceRemitteeStyle.NameAndIban)
			{
				name = displayName = bgz.Value;
				iban = bha.Value;
			}
			else
			{
				name = string.Empty;
				displayName = string.Empty;
				iban = string.Empty;
			}

			var input = new NewRemittanceViewModel.Input
			(
				ay,
				az,
				bi.Id.Value,
				bh.Value ?? 0,
				displayName,
				name,
				iban,
				bhb.Value,
				bhc.Value,
				bhd.Value,
				@as.Value,
				at.Cycle,
				au.Value,
				av.Value,
				a1
			);
			bgu.SaveRemittanceInputData(input);
		}
	}
}
