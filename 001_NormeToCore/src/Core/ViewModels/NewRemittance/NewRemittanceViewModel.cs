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
        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);
            if (RemitterAccount == null)
            {
                return;
            }
            bundle.Data["FinancesViewModelReset"] = a3;
            bundle.Data["RestoreQrCode"] = a4;
            bundle.Data["RestoreRemitterAccount"] = a2;
            bundle.SaveData("RestoreViewModelStateKey", this.ViewModelState);
            bundle.SaveData("AmountViewModelStateKey", bh.ValueString);
            bundle.SaveData("RemitterAccountIdViewModelStateKey", bi.Id.Value);
            bundle.SaveData("NewRemittanceRemitteeStyleViewModelStateKey", a1);
            bundle.SaveData("RemitteeDisplayNameViewModelStateKey", y());
            bundle.SaveData("RemitteeNameViewModelStateKey", x());
            bundle.SaveData("RemitteeIbanViewModelStateKey", w());
            bundle.SaveData("IntendedUseViewModelStateKey", bhb.Value);
            if (RemitterAccount.Characteristics.CanBeUsedForDateOrder)
            {
                bundle.SaveData("DateOfOrderViewModelStateKey", bhc.Value);
            }
            if (RemitterAccount.Characteristics.CanBeUsedForInstantPayment)
            {
                bundle.SaveData("InstantPaymentViewModelStateKey", bhd.Value);
            }
            if (RemitterAccount.Characteristics.CanBeUsedForStandingOrder)
            {
                bundle.SaveData("StandingOrderViewModelStateKey", @as.Value);
                bundle.SaveData("StandingOrderCycleTimeUnitViewModelStateKey", at.Cycle.TimeUnit);
                bundle.SaveData("StandingOrderCycleLengthViewModelStateKey", at.Cycle.CycleLength);
                bundle.SaveData("StandingOrderLastExecutionViewModelStateKey", au.Value);
            }
            bundle.SaveData("TemplateNameViewModelStateKey", av.Value);
        }

        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);
            if (!state.Data.ContainsKey("FinancesViewModelReset"))
            {
                return;
            }
            a3 = state.Data["FinancesViewModelReset"];
            a4 = state.Data["RestoreQrCode"];
            a2 = state.Data["RestoreRemitterAccount"];
            ViewModelState = state.GetEnumData<NewRemittanceViewModelState>("RestoreViewModelStateKey", NewRemittanceViewModelState.Edit);
            bh.ValueString = state.GetStringData("AmountViewModelStateKey", null);
            a0 = state.GetIntData("RemitterAccountIdViewModelStateKey", 0);
            a1 = state.GetEnumData<NewRemittanceRemitteeStyle>("NewRemittanceRemitteeStyleViewModelStateKey", NewRemittanceRemitteeStyle.Unknown);
            switch (a1)
            {
                case NewRemittanceRemitteeStyle.NameAndIban:
                {
                    bgz.Value = state.GetStringData("RemitteeNameViewModelStateKey", null);
                    bha.Value = state.GetStringData("RemitteeIbanViewModelStateKey", null);
                    break;
                }
                case NewRemittanceRemitteeStyle.Combined:
                {
                    bgy.DisplayName = state.GetStringData("RemitteeDisplayNameViewModelStateKey", null);
                    bgy.Name = state.GetStringData("RemitteeNameViewModelStateKey", null);
                    bgy.Iban = state.GetStringData("RemitteeIbanViewModelStateKey", null);
                    break;
                }
            }
            bhb.Value = state.GetStringData("IntendedUseViewModelStateKey", null);
            bhc.Value = state.GetDateTimeData("DateOfOrderViewModelStateKey", default(DateTime));
            bhd.Value = state.GetBoolData("InstantPaymentViewModelStateKey", false);
            @as.Value = state.GetBoolData("StandingOrderViewModelStateKey", false);
            if (@as.Value)
            {
                var timeUnit = state.GetEnumData<StandingOrderTimeUnit>("StandingOrderCycleTimeUnitViewModelStateKey", StandingOrderTimeUnit.Week);
                var cycleLength = state.GetIntData("StandingOrderCycleLengthViewModelStateKey", 0);
                at.Cycle = new StandingOrderCycle(timeUnit, cycleLength);
                au.Value = state.GetDateTimeData("StandingOrderLastExecutionViewModelStateKey", default(DateTime));
            }
            av.Value = state.GetStringData("TemplateNameViewModelStateKey", null);
        }

        private void SubscribeToMessages()
        {
            if (this.a6 == null)
            {
                this.a6 = this.bgt.Subscribe<RemitterAccountSelectedMessage>(a);
            }
            if (this.a7 == null)
            {
                this.a7 = this.bgt.Subscribe<NMAppDidEnterBackgroundMessage>(a);
            }
            if (this.a8 == null)
            {
                this.a8 = this.bgt.Subscribe<AppLockedMessage>(a);
            }
            if (this.a9 == null)
            {
                this.a9 = this.bgt.Subscribe<NewRemittanceExternalInputDataMessage>(a);
            }
            if (this.ba == null)
            {
                this.ba = this.bgt.Subscribe<ClearOrderViewDataMessage>(a);
            }
            if (this.bb == null)
            {
                this.bb = this.bgt.Subscribe<PermissionsForEldarelGrantedMessage>(a);
            }
        }

        private void UnsubscribeFromMessages()
        {
            if (this.a6 != null)
            {
                this.bgt.Unsubscribe<RemitterAccountSelectedMessage>(this.a6);
                this.a6 = null;
            }
            if (this.a7 != null)
            {
                this.bgt.Unsubscribe<NMAppDidEnterBackgroundMessage>(this.a7);
                this.a7 = null;
            }
            if (this.a8 != null)
            {
                this.bgt.Unsubscribe<AppLockedMessage>(this.a8);
                this.a8 = null;
            }
            if (this.a9 != null)
            {
                this.bgt.Unsubscribe<NewRemittanceExternalInputDataMessage>(this.a9);
                this.a9 = null;
            }
            if (this.ba != null)
            {
                this.bgt.Unsubscribe<ClearOrderViewDataMessage>(this.ba);
                this.ba = null;
            }
            if (this.bb != null)
            {
                this.bgt.Unsubscribe<PermissionsForEldarelGrantedMessage>(this.bb);
                this.bb = null;
            }
        }

        private void InitRemitteeStyle(Input input)
        {
            if (input != null && input.RemitteeStyle != default(NewRemittanceRemitteeStyle))
            {
                this.a1 = input.RemitteeStyle;
            }
            else if (this.ay == default(NewRemittanceInputMode) || this.ay == NewRemittanceInputMode.NewTemplate)
            {
                this.a1 = NewRemittanceRemitteeStyle.NameOnly;
            }
            else
            {
                this.a1 = NewRemittanceRemitteeStyle.Combined;
            }
        }

        private void CreateRemittanceItems()
        {
            var remittanceItems = new List<INewRemittanceSectionItem>();
            remittanceItems.Add(this.BuildRemitteeSectionItem());
            var firstSectionItem = this.aj();
            if (firstSectionItem != null)
            {
                remittanceItems.Add(firstSectionItem);
            }
            var secondSectionItem = this.ak();
            if (secondSectionItem != null)
            {
                remittanceItems.Add(secondSectionItem);
            }
            this.Items = remittanceItems;
        }

        private INewRemittanceSectionItem BuildRemitteeSectionItem()
        {
            switch (this.a1)
            {
                case NewRemittanceRemitteeStyle.NameAndIban:
                {
                    var nameSectionItem = new NewRemittanceSectionItem()
                    {
                        Title = string.Empty
                    };
                    nameSectionItem.RemittanceItems = new List<INewRemittanceItem>()
                    {
                        this.bgz,
                        this.bha,
                        this.bhb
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
                        this.bgy,
                        this.bhb
                    };
                    return nameSectionItem;
                }
                default:
                {
                    var nameSectionItem = new NewRemittanceSectionItem()
                    {
                        Title = string.Empty
                    };
                    nameSectionItem.RemittanceItems = new List<INewRemittanceItem>()
                    {
                        this.bgz,
                        this.bhb
                    };
                    return nameSectionItem;
                }
            }
        }
    }
}
