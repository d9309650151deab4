using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using NormeTo.Core.DataService;
using NormeTo.Core.Delegates;
using NormeTo.Core.InstantPaymentHint;
using NormeTo.Core.Messages;
using NormeTo.Core.MobileAuthorization;
using NormeTo.Core.ScanQrCode;
using NormeTo.Core.StandingOrderCycle;
using DDBAC.Net;
using DDBAC.Net.Services;
using DDBAC.Net.Services.Model;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Misc.Core.Network;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
    public partial class NewRemittanceViewModel : NMViewModel, INMCloseableViewModel
    {
        #region Getters and setters for combined remittee
        string GetRemitteeName()
        {
            return a1 == NewRemittanceRemitteeStyle.Combined ? bgy.DisplayName : bgz.Value;
        }

        string GetUnpurifiedRemitteeName()
        {
            return a1 == NewRemittanceRemitteeStyle.Combined ? bgy.Name : bgz.Value;
        }

        string GetUnpurifiedIbanString()
        {
            return a1 == NewRemittanceRemitteeStyle.Combined ? bgy.Iban : bha.Value;
        }

        string GetRemitteeIban()
        {
            var iban = GetUnpurifiedIbanString();
            return iban?.Replace(" ", "") ?? "";
        }

        bool RemitteeNameIsValid()
        {
            return !string.IsNullOrWhiteSpace(GetUnpurifiedRemitteeName());
        }

        bool RemitteeIbanIsValid()
        {
            return (BlzInfo.IsValidIBAN(GetRemitteeIban()));
        }
        #endregion

        #region Messages

        void OnRemitterAccountSelected(RemitterAccountSelectedMessage message)
        {
            if (ay.IsEditMode())
            {
                return;
            }

            RemitterAccount = message.RemitterAccount;
        }

        #endregion

        private void OnRemitterAccountChanged()
        {
            switch (RemitterAccount)
            {
                case null:
                    ShowNoBankContactFallback = true;
                    break;
                default:
                    UpdateFormUi();
                    at.Options = RemitterAccount.Characteristics.StandingOrderOptions;
                    bhe.Value = MakeInstantPaymentHintString(RemitterAccount);
                    ShowNoBankContactFallback = false;
                    break;
            }

            UpdateFormUi();
            CanMakeRemittance = EvaluateCanMakeRemittance();
        }

        string MakeInstantPaymentHintString(Account account)
        {
            switch (account.InstantPaymentCost)
            {
                case decimal _:
                    return string.Format(
                        NMResources.GetString("new_remittance_instant_payment_hint"),
                        account.InstantPaymentCost.Value.ToAmountStringWithCurrencySymbol(account.InstantPaymentCostCurrency.DisplayString));

                default:
                    return NMResources.GetString("new_remittance_instant_payment_default_hint");
            }
        }

        private void OnCloseInteraction()
        {
            if (ay.IsEditMode() || ay == NewRemittanceInputMode.NewTemplate)
            {
                Close(this);
            }
            else
            {
                bgu.HasNewRemittanceInputData = false;
                ResetFormInput();
                UpdateFormUi();
                BeganEditing = false;
            }

            bc = null;
        }

        private void OnCloseRemitteeSearchInteraction()
        {
            OnCloseInteraction();
        }

        private void OnCancelInteraction()
        {
            Close(this);
        }

        private void Show()
        {
            ViewModelState = NewRemittanceViewModelState.Edit;
        }

        private void PrepareForSearchMode()
        {
            ViewModelState = NewRemittanceViewModelState.Search;
            ClearRemitteeForm();
        }

        private void PrepareForEditMode()
        {
            ViewModelState = NewRemittanceViewModelState.Edit;
        }

        private void OnShowKnowCustomerViewModelInteraction()
        {
            if (RemitterAccount == null)
            {
                return;
            }

            a2 = Guid.NewGuid().ToString();
            var navigationInput = new ChooseRemitterAccountViewModel.Input
            {
                Title = null,
                DataContainerKey = a2,
                AccountId = RemitterAccount.Id.Value,
                AccountFilterType = AccountFilterType.AllowRemittenceFromSalesAccounts
            };

            if (bgs.Platform == NMPlatform.iOS)
            {
                ShowViewModel<ChooseRemitterAccountRootViewModel>(navigationInput);
            }
            else if (bgs.Platform == NMPlatform.Android)
            {
                ShowViewModel<ChooseRemitterAccountViewModel>(navigationInput);
            }
        }

        bool GetCanMakeRemittance()
        {
            if (ay.IsEditMode())
            {
                return false;
            }

            return true;
        }

        private void OnShowPendingRemittancesViewModelInteraction()
        {
            switch (RemitterAccount)
            {
                case null:
                    break;
                default:
                    ShowViewModel<PendingRemittancesViewModel>();
                    break;
            }
        }

        private void OnShowTemplateSearchViewModelInteraction(RemitteeSearchResultItem remitteeSearchResult)
        {
            var input = new TemplateDetailViewModel.Input(remitteeSearchResult.Remittee.SourceModelObjectId, true);
            ShowViewModel<TemplateDetailViewModel>(input);
        }

        private void OnFilterChangeInteraction(RemitteeSearchFilterOptionItem filterOptionItem)
        {
            Filter = filterOptionItem.Filter;
        }

        private void OnModifyTemplateInteraction()
        {
            a1 = NewRemittanceRemitteeStyle.NameAndIban;
            bgz.Value = aw.DisplayName;
            aw.Remittee.RemitteeType = RemitteeType.ManuallyEntered;
            ax = aw.Remittee;
            UpdateFormUi();
            ViewModelState = NewRemittanceViewModelState.Edit;
        }

        private async void OnShowTemplateDetailViewModelInteraction(RemitteeSearchResultItem remitteeSearchResult)
        {
            var model = new TemplateDetailViewModel.Input(remitteeSearchResult.Remittee.SourceModelObjectId);
            ShowViewModel<TemplateDetailViewModel>(model);
        }

        private void UpdateAmountFormattingInput()
        {
            if (Amount.Value.HasValue)
            {
                Amount.ValueString = Amount.Value.Value.ToStringTruncatedToTwoDecimalPlaces(CultureInfo.CurrentCulture);
                return;
            }

            Amount.Reset();
        }

        private void UpdateRemitteeIbanFormattingInput()
        {
            bha.Value = bha.Value.ToReadableIban();
        }

        private void OnShowInstantPaymentHintInteraction()
        {
            ShowViewModel<IBanCalculatorViewModel>();
        }

        private void OnShowQrCodeScannerInteraction()
        {
            if (RemitterAccount == null)
            {
                return;
            }

            if (!bgr.HasCameraPermissions())
            {
                bgk.ShowInfoAlert(NMResources.GetString("scan_qr_code_view_alert_title"), NMResources.GetString("scan_qr_code_view_permission_denied"), "OK", null, null);
                return;
            }

            a4 = Guid.NewGuid().ToString();
            var navigationInput = new NavigationInput<string>(a4);
            ShowViewModel<ScanQrCodeViewModel>(navigationInput);
        }

        private async void LoadRemitteesAsync()
        {
            UpdateUiStateIndicatorView(LockedViewState.Loading);

            try
            {
                var filter = Filter ?? RemitteeDataServiceFilter.ByModificationDateDescending;
                await FetchRemitteesAndUpdateDataBindingAsync(true, filter);
                UpdateUiStateIndicatorView(LockedViewState.Default);
            }
            catch (NMBaseHttpClientException ex)
            {
                NMExceptionHandling.HandleNMBaseHttpClientException(ex, App.Current, ServicePath.Remittee);
                UpdateUiStateIndicatorView(LockedViewState.ErrorNetworkDisconnected);
            }
            catch (Exception ex)
            {
                NMLogging.TraceMessageFromExceptionWithMemberName(ex);
            }
        }

        public partial class Input
        {
            private NewRemittanceInputMode _inputMode;
            private int _sourceModelObjectId;
            private int _remitterAccountId;
            private string _amount;
            private string _remitteeName;
            private string _remitteeDisplayName;
            private string _remitteeIban;
            private string _intendedUse;
            private string _dateOfOrder;
            private bool _isInstantPayment;
            private bool _isStandingOrder;
            private StandingOrderTimeUnit _standingOrderTimeUnit;
            private int _standingOrderInterval;
            private string _lastExecutionDate;
            private string _templateName;
            private NewRemittanceRemitteeStyle _remitteeStyle;

            public Input()
            {
            }

            public Input(NewRemittanceInputMode inputMode)
            {
                InputMode = inputMode;
            }

            public static Input CreateEditDateOrderInput(int sourceModelObjectId, int remitterAccountId, decimal amount, string remitteeName, string remitteeIban, string intendedUse, DateTime dateOfOrder)
            {
                return new Input(NewRemittanceInputMode.EditDateOrder, sourceModelObjectId, remitterAccountId, amount, remitteeName, remitteeName, remitteeIban, intendedUse, dateOfOrder, false, false, null, default(DateTime), string.Empty, NewRemittanceRemitteeStyle.Unknown);
            }

            public static Input CreateEditStandingOrderInput(int sourceModelObjectId, int remitterAccountId, decimal amount, string remitteeName, string remitteeIban, string intendedUse, DateTime dateOfOrder, StandingOrderCycle standingOrderCycle, DateTime lastExecutionDate)
            {
                return new Input(NewRemittanceInputMode.EditStandingOrder, sourceModelObjectId, remitterAccountId, amount, remitteeName, remitteeName, remitteeIban, intendedUse, dateOfOrder, false, true, standingOrderCycle, lastExecutionDate, string.Empty, NewRemittanceRemitteeStyle.Unknown);
            }

            public static Input CreateEditTemplateInput(int sourceModelObjectId, int remitterAccountId, decimal amount, string remitteeName, string remitteeIban, string intendedUse, string templateName)
            {
                return new Input(NewRemittanceInputMode.EditTemplate, sourceModelObjectId, remitterAccountId, amount, remitteeName, remitteeName, remitteeIban, intendedUse, default(DateTime), false, false, null, default(DateTime), templateName, NewRemittanceRemitteeStyle.Unknown);
            }

            public static Input CreateNewRemittanceInput(int sourceModelObjectId, int remitterAccountId, decimal amount, string remitteeName, string remitteeIban, string intendedUse)
            {
                return new Input(NewRemittanceInputMode.EditTemplate, sourceModelObjectId, remitterAccountId, amount, remitteeName, remitteeName, remitteeIban, intendedUse, default(DateTime), false, false, null, default(DateTime), string.Empty, NewRemittanceRemitteeStyle.Unknown);
            }
        }
    }
}
