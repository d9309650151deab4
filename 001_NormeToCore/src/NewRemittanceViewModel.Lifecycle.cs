/*
 * Saves and restores the new-remittance form through an MvvmCross bundle, manages its messenger
 * subscriptions, and builds the list of form sections. SaveStateToBundle and ReloadFromBundle must
 * agree on every string key and on which values depend on the account's characteristics, because
 * reload falls back to defaults for any key it cannot find. _RemitteeStyle ties the parts
 * together: InitRemitteeStyle sets it, ReloadFromBundle restores it, and both the reload switch
 * and BuildRemitteeSectionItem branch on it. It therefore needs a value before
 * CreateRemittanceItems runs. Each subscription token is checked for null, so subscribing and
 * unsubscribing can each be called repeatedly without doubling or skipping a handler.
 */
using System;
using System.Collections.Generic;

using QuasaDex.Core.Core;
using QuasaDex.Data.Core;
using QuasaDex.Resources.Core;

using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

using DDBAC.Net;

namespace NormeTo.Core
{
    public partial class NewRemittanceViewModel : NMViewModel, INMCloseableViewModel
    {
        /// <summary>
        /// When no remitter account is set, nothing beyond the base state is written. A later
        /// reload then finds no "FinancesViewModelReset" key and returns early, so the form keeps
        /// whatever values it already has.
        /// </summary>
        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            if (RemitterAccount == null)
            {
                return;
            }
            // The three container keys go straight into bundle.Data rather than through SaveData.
            // Because they are always written together, ReloadFromBundle uses the first one as its
            // marker and then reads all three with the indexer.
            bundle.Data["FinancesViewModelReset"] = _ResetDataContainerKey;
            bundle.Data["RestoreQrCode"] = _QrCodeDataContainerKey;
            bundle.Data["RestoreRemitterAccount"] = _RemitterAccountDataContainerKey;
            bundle.SaveData("RestoreViewModelStateKey", this.ViewModelState);
            bundle.SaveData("AmountViewModelStateKey", _Amount.ValueString);
            // Only the account's integer Id is stored. ReloadFromBundle puts it into
            // _RemitterAccountId and does not set RemitterAccount itself.
            bundle.SaveData("RemitterAccountIdViewModelStateKey", _RemitterAccount.Id.Value);
            bundle.SaveData("NewRemittanceRemitteeStyleViewModelStateKey", _RemitteeStyle);
            // The display name, the unpurified name and the unpurified IBAN are saved whatever the
            // remittee style is. On reload, the display name is used only by the Combined style,
            // and the IBAN only by NameAndIban and Combined.
            bundle.SaveData("RemitteeDisplayNameViewModelStateKey", GetRemitteeName());
            bundle.SaveData("RemitteeNameViewModelStateKey", GetUnpurifiedRemitteeName());
            bundle.SaveData("RemitteeIbanViewModelStateKey", GetUnpurifiedIbanString());
            bundle.SaveData("IntendedUseViewModelStateKey", IntendedUseItem.Value);
            // These three groups are saved only when the account supports them. On reload a
            // missing key yields the fallback: default(DateTime) for the order date, and false for
            // instant payment and standing order.
            if (RemitterAccount.Characteristics.CanBeUsedForDateOrder)
            {
                bundle.SaveData("DateOfOrderViewModelStateKey", DateOfOrderItem.Value);
            }
            if (RemitterAccount.Characteristics.CanBeUsedForInstantPayment)
            {
                bundle.SaveData("InstantPaymentViewModelStateKey", InstantPaymentItem.Value);
            }
            if (RemitterAccount.Characteristics.CanBeUsedForStandingOrder)
            {
                bundle.SaveData("StandingOrderViewModelStateKey", StandingOrderItem.Value);
                // The cycle is stored as two separate values, its time unit and its length.
                // ReloadFromBundle rebuilds it with a new StandingOrderCycle.
                bundle.SaveData("StandingOrderCycleTimeUnitViewModelStateKey", StandingOrderCycleItem.Cycle.TimeUnit);
                bundle.SaveData("StandingOrderCycleLengthViewModelStateKey", StandingOrderCycleItem.Cycle.CycleLength);
                bundle.SaveData("StandingOrderLastExecutionViewModelStateKey", StandingOrderLastExecutionItem.Value);
            }
            bundle.SaveData("TemplateNameViewModelStateKey", TemplateNameItem.Value);
        }

        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);
            // A bundle saved while no remitter account was set lacks this marker. In that case
            // none of this class's fields are restored.
            if (!state.Data.ContainsKey("FinancesViewModelReset"))
            {
                return;
            }
            _ResetDataContainerKey = state.Data["FinancesViewModelReset"];
            _QrCodeDataContainerKey = state.Data["RestoreQrCode"];
            _RemitterAccountDataContainerKey = state.Data["RestoreRemitterAccount"];
            // If the key is missing, the state falls back to Edit.
            ViewModelState = state.GetEnumData<NewRemittanceViewModelState>("RestoreViewModelStateKey", NewRemittanceViewModelState.Edit);
            _Amount.ValueString = state.GetStringData("AmountViewModelStateKey", null);
            // A missing Id yields 0.
            _RemitterAccountId = state.GetIntData("RemitterAccountIdViewModelStateKey", 0);
            _RemitteeStyle = state.GetEnumData<NewRemittanceRemitteeStyle>("NewRemittanceRemitteeStyleViewModelStateKey", NewRemittanceRemitteeStyle.Unknown);
            // When the style is Unknown, including the fallback for a missing key, no case matches
            // and no remittee field is restored.
            switch (_RemitteeStyle)
            {
                case NewRemittanceRemitteeStyle.NameOnly:
                {
                    RemitteeNameItem.Value = state.GetStringData("RemitteeNameViewModelStateKey", null);
                    break;
                }
                case NewRemittanceRemitteeStyle.NameAndIban:
                {
                    RemitteeNameItem.Value = state.GetStringData("RemitteeNameViewModelStateKey", null);
                    RemitteeIbanItem.Value = state.GetStringData("RemitteeIbanViewModelStateKey", null);
                    break;
                }
                case NewRemittanceRemitteeStyle.Combined:
                {
                    RemitteeItem.DisplayName = state.GetStringData("RemitteeDisplayNameViewModelStateKey", null);
                    RemitteeItem.Name = state.GetStringData("RemitteeNameViewModelStateKey", null);
                    RemitteeItem.Iban = state.GetStringData("RemitteeIbanViewModelStateKey", null);
                    break;
                }
            }
            IntendedUseItem.Value = state.GetStringData("IntendedUseViewModelStateKey", null);
            DateOfOrderItem.Value = state.GetDateTimeData("DateOfOrderViewModelStateKey", default(DateTime));
            InstantPaymentItem.Value = state.GetBoolData("InstantPaymentViewModelStateKey", false);
            StandingOrderItem.Value = state.GetBoolData("StandingOrderViewModelStateKey", false);
            // The cycle and the last execution date are read only when the restored standing-order
            // flag is true. If the flag is false, for example on an account without standing
            // orders whose flag fell back to false, StandingOrderCycleItem keeps its current
            // cycle.
            if (StandingOrderItem.Value)
            {
                // If the keys are missing, the cycle is rebuilt as Week with length 0.
                var timeUnit = state.GetEnumData<StandingOrderTimeUnit>("StandingOrderCycleTimeUnitViewModelStateKey", StandingOrderTimeUnit.Week);
                var cycleLength = state.GetIntData("StandingOrderCycleLengthViewModelStateKey", 0);
                StandingOrderCycleItem.Cycle = new StandingOrderCycle(timeUnit, cycleLength);
                StandingOrderLastExecutionItem.Value = state.GetDateTimeData("StandingOrderLastExecutionViewModelStateKey", default(DateTime));
            }
            TemplateNameItem.Value = state.GetStringData("TemplateNameViewModelStateKey", null);
        }

        /// <summary>
        /// Each token is assigned only while it is null, so calling this twice leaves a single
        /// subscription for each of the six message types.
        /// </summary>
        private void SubscribeToMessages()
        {
            if (this.RemitterAccountSelectedToken == null)
            {
                this.RemitterAccountSelectedToken = this.Messenger.Subscribe<RemitterAccountSelectedMessage>(OnRemitterAccountSelected);
            }
            if (this.AppDidEnterBackgroundToken == null)
            {
                this.AppDidEnterBackgroundToken = this.Messenger.Subscribe<NMAppDidEnterBackgroundMessage>(OnAppDidEnterBackground);
            }
            if (this.AppLockedToken == null)
            {
                this.AppLockedToken = this.Messenger.Subscribe<AppLockedMessage>(OnAppLocked);
            }
            if (this.ExternalInputDataToken == null)
            {
                this.ExternalInputDataToken = this.Messenger.Subscribe<NewRemittanceExternalInputDataMessage>(OnExternalInputData);
            }
            if (this.ClearOrderViewDataToken == null)
            {
                this.ClearOrderViewDataToken = this.Messenger.Subscribe<ClearOrderViewDataMessage>(OnClearOrderViewData);
            }
            if (this.PermissionsForEldarelGrantedToken == null)
            {
                this.PermissionsForEldarelGrantedToken = this.Messenger.Subscribe<PermissionsForEldarelGrantedMessage>(OnPermissionsForEldarelGranted);
            }
        }

        /// <summary>
        /// Each token is cleared after unsubscribing, so a later SubscribeToMessages call
        /// subscribes again instead of skipping that message type.
        /// </summary>
        private void UnsubscribeFromMessages()
        {
            if (this.RemitterAccountSelectedToken != null)
            {
                this.Messenger.Unsubscribe<RemitterAccountSelectedMessage>(this.RemitterAccountSelectedToken);
                this.RemitterAccountSelectedToken = null;
            }
            if (this.AppDidEnterBackgroundToken != null)
            {
                this.Messenger.Unsubscribe<NMAppDidEnterBackgroundMessage>(this.AppDidEnterBackgroundToken);
                this.AppDidEnterBackgroundToken = null;
            }
            if (this.AppLockedToken != null)
            {
                this.Messenger.Unsubscribe<AppLockedMessage>(this.AppLockedToken);
                this.AppLockedToken = null;
            }
            if (this.ExternalInputDataToken != null)
            {
                this.Messenger.Unsubscribe<NewRemittanceExternalInputDataMessage>(this.ExternalInputDataToken);
                this.ExternalInputDataToken = null;
            }
            if (this.ClearOrderViewDataToken != null)
            {
                this.Messenger.Unsubscribe<ClearOrderViewDataMessage>(this.ClearOrderViewDataToken);
                this.ClearOrderViewDataToken = null;
            }
            if (this.PermissionsForEldarelGrantedToken != null)
            {
                this.Messenger.Unsubscribe<PermissionsForEldarelGrantedMessage>(this.PermissionsForEldarelGrantedToken);
                this.PermissionsForEldarelGrantedToken = null;
            }
        }

        /// <summary>
        /// The style is chosen in order of precedence. A non-default style on the input wins.
        /// Otherwise a default or NewTemplate input mode gives NameOnly, and any other mode gives
        /// Combined. For example, a null input with _InputMode set to NewTemplate gives NameOnly.
        /// _InputMode must be set before this method is called.
        /// </summary>
        private void InitRemitteeStyle(Input input)
        {
            if (input != null && input.RemitteeStyle != default(NewRemittanceRemitteeStyle))
            {
                this._RemitteeStyle = input.RemitteeStyle;
            }
            else if (this._InputMode == default(NewRemittanceInputMode) || this._InputMode == NewRemittanceInputMode.NewTemplate)
            {
                this._RemitteeStyle = NewRemittanceRemitteeStyle.NameOnly;
            }
            else
            {
                this._RemitteeStyle = NewRemittanceRemitteeStyle.Combined;
            }
        }

        /// <summary>
        /// The remittee section is always first. The remittance and template sections are appended
        /// only when their builders return non-null. Items is replaced with a new list rather than
        /// updated in place.
        /// </summary>
        private void CreateRemittanceItems()
        {
            var remittanceItems = new List<INewRemittanceSectionItem>();
            remittanceItems.Add(this.BuildRemitteeSectionItem());
            var firstSectionItem = this.NewRemittanceSection();
            if (firstSectionItem != null)
            {
                remittanceItems.Add(firstSectionItem);
            }
            var secondSectionItem = this.NewTemplateSection();
            if (secondSectionItem != null)
            {
                remittanceItems.Add(secondSectionItem);
            }
            this.Items = remittanceItems;
        }

        /// <summary>
        /// Every branch returns an untitled section that ends with IntendedUseItem; only the
        /// remittee fields before it differ. NameAndIban has separate name and IBAN items, Combined
        /// uses the single RemitteeItem, and every other style uses only the name item.
        /// </summary>
        private INewRemittanceSectionItem BuildRemitteeSectionItem()
        {
            switch (this._RemitteeStyle)
            {
                case NewRemittanceRemitteeStyle.NameAndIban:
                {
                    var nameSectionItem = new NewRemittanceSectionItem()
                    {
                        Title = string.Empty
                    };
                    nameSectionItem.RemittanceItems = new List<INewRemittanceItem>()
                    {
                        this.RemitteeNameItem,
                        this.RemitteeIbanItem,
                        this.IntendedUseItem
                    };
                    return nameSectionItem;
                }
                case NewRemittanceRemitteeStyle.Combined:
                {
                    var nameSectionItem = new NewRemittanceSectionItem()
                    {
                        Title = string.Empty
                    };
                    nameSectionItem.RemittanceItems = new List<INewRemittanceItem>()
                    {
                        this.RemitteeItem,
                        this.IntendedUseItem
                    };
                    return nameSectionItem;
                }
                // This branch handles NameOnly and also Unknown or any other value, so an
                // unrestored style still produces a usable name-only section.
                default:
                {
                    var nameSectionItem = new NewRemittanceSectionItem()
                    {
                        Title = string.Empty
                    };
                    nameSectionItem.RemittanceItems = new List<INewRemittanceItem>()
                    {
                        this.RemitteeNameItem,
                        this.IntendedUseItem
                    };
                    return nameSectionItem;
                }
            }
        }
    }
}
