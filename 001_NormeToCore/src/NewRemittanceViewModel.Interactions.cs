/*
 * Handles user interactions on the remittance entry screen. It reads the remittee name and IBAN
 * from either one combined remittee item or separate name and IBAN items, depending on the
 * remittee style. It also reacts to remitter account selection and changes, and switches
 * ViewModelState between search and edit. Other handlers navigate to other view models, and one
 * loads filtered remittees. Many handlers share RemitterAccount and _InputMode, and several do
 * nothing when no account is set. The nested Input class carries navigation parameters, and each
 * factory method fills it for one input mode.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using DDBAC.Net;
using DDBAC.Net.Services;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Core.Core;
using QuasaDex.Misc.Core;
using QuasaDex.Misc.Core.Alerts;
using QuasaDex.Misc.Core.Device;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
    public partial class NewRemittanceViewModel : NMViewModel, INMCloseableViewModel
    {
        #region Getters and setters for combined remittee
        /// <summary>
        /// In combined style this is the remittee item's DisplayName; otherwise it is the free-text
        /// name item's value.
        /// </summary>
        string GetRemitteeName()
        {
            return _RemitteeStyle == NewRemittanceRemitteeStyle.Combined ? RemitteeItem.DisplayName : RemitteeNameItem.Value;
        }

        /// <summary>
        /// Unlike GetRemitteeName, combined style reads RemitteeItem.Name instead of DisplayName,
        /// and the name check below uses this raw value.
        /// </summary>
        string GetUnpurifiedRemitteeName()
        {
            return _RemitteeStyle == NewRemittanceRemitteeStyle.Combined ? RemitteeItem.Name : RemitteeNameItem.Value;
        }

        string GetUnpurifiedIbanString()
        {
            return _RemitteeStyle == NewRemittanceRemitteeStyle.Combined ? RemitteeItem.Iban : RemitteeIbanItem.Value;
        }

        /// <summary>
        /// Only ordinary spaces are removed, so "DE12 3456" becomes "DE123456". A null IBAN becomes
        /// an empty string, so IsValidIBAN is never handed null from here.
        /// </summary>
        string GetRemitteeIban()
        {
            var iban = GetUnpurifiedIbanString();
            return iban?.Replace(" ", "") ?? "";
        }

        /// <summary>
        /// Null, empty or whitespace-only names all count as invalid.
        /// </summary>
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

        /// <summary>
        /// In any edit mode the message is ignored, so the account of the order being edited is not
        /// replaced by a selection made elsewhere.
        /// </summary>
        void OnRemitterAccountSelected(RemitterAccountSelectedMessage message)
        {
            if (_InputMode.IsEditMode())
            {
                return;
            }

            RemitterAccount = message.RemitterAccount;
        }

        #endregion

        private void OnRemitterAccountChanged()
        {
            // A null account only shows the fallback. For an account, items are built before its
            // standing order options and instant payment hint are assigned, and both cases build
            // items again after the switch.
            switch (RemitterAccount)
            {
                case null:
                    ShowNoBankContactFallback = true;
                    break;
                default:
                    BuildItems();
                    StandingOrderCycleItem.Options = RemitterAccount.Characteristics.StandingOrderOptions;
                    InstantPaymentHintItem.Value = MakeInstantPaymentHintString(RemitterAccount);
                    ShowNoBankContactFallback = false;
                    break;
            }

            BuildItems();
            // Recomputed after every account change, including a change to null.
            CanMakeRemittance = CheckIfCanMakeRemittance();
        }

        /// <summary>
        /// The `decimal _` pattern matches only when the nullable cost holds a value, so `.Value`
        /// is read only then. That amount is formatted with the cost currency's display string into
        /// the hint template. Without a cost, the default hint text is used.
        /// </summary>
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

        /// <summary>
        /// In edit modes and when creating a new template the screen closes. Otherwise it stays
        /// open: the flag for stored input data is cleared and the form is reset and rebuilt for a
        /// fresh entry.
        /// </summary>
        private void OnCloseInteraction()
        {
            if (_InputMode.IsEditMode() || _InputMode == NewRemittanceInputMode.NewTemplate)
            {
                Close(this);
            }
            else
            {
                UserPreferencesService.HasNewRemittanceInputData = false;
                Reset();
                BuildItems();
                BeganEditing = false;
            }

            // External input is dropped on both paths, so it is not applied again later.
            ProvidedExternalInput = null;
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
            // The remittee form is cleared whenever the screen enters search, so leftover name or
            // IBAN values do not carry into a new search.
            ViewModelState = NewRemittanceViewModelState.Search;
            ClearRemitteeForm();
        }

        private void PrepareForEditMode()
        {
            ViewModelState = NewRemittanceViewModelState.Edit;
        }

        /// <summary>
        /// Without an account nothing happens. Each call stores a fresh GUID key in
        /// _RemitterAccountDataContainerKey and passes it as navigation input together with the
        /// current account id and no filter.
        /// </summary>
        private void OnShowKnowCustomerViewModelInteraction()
        {
            if (RemitterAccount == null)
            {
                return;
            }

            _RemitterAccountDataContainerKey = Guid.NewGuid().ToString();
            var navigationInput = new ChooseRemitterAccountViewModel.Input
            {
                Title = null,
                DataContainerKey = _RemitterAccountDataContainerKey,
                AccountId = RemitterAccount.Id.Value,
                AccountFilterType = (int)ChooseRemitterAccountViewModel.AccountFilterType.None
            };

            // iOS opens the root chooser view model and Android opens the chooser directly; on any
            // other platform no navigation happens.
            if (DeviceInfoService.Platform == NMPlatform.iOS)
            {
                ShowViewModel<ChooseRemitterAccountRootViewModel>(navigationInput);
            }
            else if (DeviceInfoService.Platform == NMPlatform.Android)
            {
                ShowViewModel<ChooseRemitterAccountViewModel>(navigationInput);
            }
        }

        /// <summary>
        /// Returns false in every edit mode and true otherwise.
        /// </summary>
        bool GetCanMakeRemittance()
        {
            if (_InputMode.IsEditMode())
            {
                return false;
            }

            return true;
        }

        private void OnShowPendingRemittancesViewModelInteraction()
        {
            // Pending remittances open only when an account is set.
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
            // The true flag is the only difference from the detail handler further down, which
            // builds its input from the same source id without it.
            var input = new TemplateDetailViewModel.Input(remitteeSearchResult.Remittee.SourceModelObjectId, true);
            ShowViewModel<TemplateDetailViewModel>(input);
        }

        private void OnFilterChangeInteraction(RemitteeSearchFilterOptionItem filterOptionItem)
        {
            Filter = filterOptionItem.Filter;
        }

        /// <summary>
        /// Turns a chosen template into manual entry. The style switches to separate name and IBAN,
        /// the display name is copied into the name item, and the remittee is marked as manually
        /// entered. All of this happens before items are rebuilt and the state returns to edit.
        /// </summary>
        private void OnModifyTemplateInteraction()
        {
            _RemitteeStyle = NewRemittanceRemitteeStyle.NameAndIban;
            RemitteeNameItem.Value = RemitteeSearchResultItem.DisplayName;
            RemitteeSearchResultItem.Remittee.RemitteeType = RemitteeType.ManuallyEntered;
            SelectedRemittee = RemitteeSearchResultItem.Remittee;
            BuildItems();
            ViewModelState = NewRemittanceViewModelState.Edit;
        }

        private async void OnShowTemplateDetailViewModelInteraction(RemitteeSearchResultItem remitteeSearchResult)
        {
            var model = new TemplateDetailViewModel.Input(remitteeSearchResult.Remittee.SourceModelObjectId);
            ShowViewModel<TemplateDetailViewModel>(model);
        }

        /// <summary>
        /// With a parsed amount, the text is rewritten through ToStringTruncatedToTwoDecimalPlaces
        /// in the current culture. Without one, Amount is reset.
        /// </summary>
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
            // Rewrites the entered IBAN text through ToReadableIban.
            RemitteeIbanItem.Value = RemitteeIbanItem.Value.ToReadableIban();
        }

        private void OnShowInstantPaymentHintInteraction()
        {
            // Opens IBanCalculatorViewModel.
            ShowViewModel<IBanCalculatorViewModel>();
        }

        /// <summary>
        /// Requires an account and camera permission. Without permission an info alert is shown and
        /// no navigation happens.
        /// </summary>
        private void OnShowQrCodeScannerInteraction()
        {
            if (RemitterAccount == null)
            {
                return;
            }

            if (!CameraPermissionsService.HasCameraPermissions())
            {
                AlertService.ShowInfoAlert(NMResources.GetString("scan_qr_code_view_alert_title"), NMResources.GetString("scan_qr_code_view_permission_denied"), "OK", null, null);
                return;
            }

            // A fresh GUID key is stored in _QrCodeDataContainerKey and passed to the scanner as
            // an anonymous object property.
            _QrCodeDataContainerKey = Guid.NewGuid().ToString();
            var navigationInput = new { dataContainerQrCodeTextReferenceKey = _QrCodeDataContainerKey };
            ShowViewModel<ScanQrCodeViewModel>(navigationInput);
        }

        /// <summary>
        /// Queries remittees with the current filter string, filter and account, and wraps each
        /// result in a search result item. Any exception is passed to ExceptionReportingService
        /// instead of propagating, and FilteredRemittees then keeps its previous list.
        /// </summary>
        private async void LoadRemitteesAsync()
        {
            try
            {
                var remittees = await RemitteeDataService.GetRemittees(FilterString, Filter, RemitterAccount);
                FilteredRemittees = remittees.Select(remittee => new RemitteeSearchResultItem(remittee)).ToList();
            }
            catch (Exception ex)
            {
                ExceptionReportingService.ReportException(ex, true);
            }
        }

        public partial class Input
        {
            /// <summary>
            /// Backing fields for the navigation parameters. The amount and all dates are held as
            /// strings.
            /// </summary>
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

            /// <summary>
            /// Sets only the input mode; every other field keeps its default.
            /// </summary>
            public Input(NewRemittanceInputMode inputMode)
            {
                InputMode = inputMode;
            }

            /// <summary>
            /// For the edit-date-order mode, remitteeName is passed as both name and display name.
            /// Instant payment and standing order are false, there is no cycle, the last execution
            /// date is default(DateTime), the template name is empty and the remittee style is
            /// Unknown.
            /// </summary>
            public static Input CreateEditDateOrderInput(int sourceModelObjectId, int remitterAccountId, decimal amount, string remitteeName, string remitteeIban, string intendedUse, DateTime dateOfOrder)
            {
                return new Input(NewRemittanceInputMode.EditDateOrder, sourceModelObjectId, remitterAccountId, amount, remitteeName, remitteeName, remitteeIban, intendedUse, dateOfOrder, false, false, null, default(DateTime), string.Empty, NewRemittanceRemitteeStyle.Unknown);
            }

            /// <summary>
            /// Same as the date-order factory, except that the standing order flag is true and the
            /// cycle and last execution date are supplied.
            /// </summary>
            public static Input CreateEditStandingOrderInput(int sourceModelObjectId, int remitterAccountId, decimal amount, string remitteeName, string remitteeIban, string intendedUse, DateTime dateOfOrder, StandingOrderCycle standingOrderCycle, DateTime lastExecutionDate)
            {
                return new Input(NewRemittanceInputMode.EditStandingOrder, sourceModelObjectId, remitterAccountId, amount, remitteeName, remitteeName, remitteeIban, intendedUse, dateOfOrder, false, true, standingOrderCycle, lastExecutionDate, string.Empty, NewRemittanceRemitteeStyle.Unknown);
            }

            /// <summary>
            /// Carries a template name, and the order date is left at default(DateTime).
            /// </summary>
            public static Input CreateEditTemplateInput(int sourceModelObjectId, int remitterAccountId, decimal amount, string remitteeName, string remitteeIban, string intendedUse, string templateName)
            {
                return new Input(NewRemittanceInputMode.EditTemplate, sourceModelObjectId, remitterAccountId, amount, remitteeName, remitteeName, remitteeIban, intendedUse, default(DateTime), false, false, null, default(DateTime), templateName, NewRemittanceRemitteeStyle.Unknown);
            }

            /// <summary>
            /// Uses the new-remittance mode with both dates defaulted and no standing order or
            /// template name.
            /// </summary>
            public static Input CreateNewRemittanceInput(int sourceModelObjectId, int remitterAccountId, decimal amount, string remitteeName, string remitteeIban, string intendedUse)
            {
                return new Input(NewRemittanceInputMode.NewRemittance, sourceModelObjectId, remitterAccountId, amount, remitteeName, remitteeName, remitteeIban, intendedUse, default(DateTime), false, false, null, default(DateTime), string.Empty, NewRemittanceRemitteeStyle.Unknown);
            }
        }
    }
}
