using System;
using System.Collections.Generic;
using QuasaDex.Core.Core;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	public partial class NewRemittanceViewModel : NMViewModel, INMCloseableViewModel
	{
		#region Private methods

		INewRemittanceSectionItem NewRemittanceSection()
		{
			switch (this.ay) {
			case NewRemittanceInputMode.NewRemittance:
				if (this.RemitterAccount == null) {
					return null;
				}
				var new_remittance_section_item = new NewRemittanceSectionItem {
					Title = NMResources.GetString("new_remittance_execution"),
				};
				if (this.RemitterAccount.Characteristics.CanBeUsedForDateOrder) {
					new_remittance_section_item.RemittanceItems.Add(this.bhc);
				}
				if (this.RemitterAccount.Characteristics.CanBeUsedForInstantPayment) {
					new_remittance_section_item.RemittanceItems.Add(this.bhd);
					if (this.bhd.Value) {
						new_remittance_section_item.RemittanceItems.Add(this.bhe);
					}
				}
				if (this.RemitterAccount.Characteristics.CanBeUsedForStandingOrder) {
					new_remittance_section_item.RemittanceItems.Add(this.@as);
					if (this.@as.Value) {
						new_remittance_section_item.RemittanceItems.Add(this.at);
						new_remittance_section_item.RemittanceItems.Add(this.au);
					}
				}
				if (new_remittance_section_item.RemittanceItems.Count <= 0) {
					return null;
				}
				return new_remittance_section_item;
			case NewRemittanceInputMode.EditDateOrder:
				var date_order_section_item = new NewRemittanceSectionItem {
					Title = NMResources.GetString("new_remittance_execution"),
				};
				date_order_section_item.RemittanceItems.Add(this.bhc);
				return date_order_section_item;
			case NewRemittanceInputMode.EditStandingOrder:
				var standing_order_section_item = new NewRemittanceSectionItem {
					Title = NMResources.GetString("new_remittance_execution"),
				};
				standing_order_section_item.RemittanceItems.Add(this.bhc);
				standing_order_section_item.RemittanceItems.Add(this.au);
				return standing_order_section_item;
				
			}
			return null;
		}
		
		INewRemittanceSectionItem NewTemplateSection()
		{
			switch (this.ay) {
			case NewRemittanceInputMode.NewRemittance:
			case NewRemittanceInputMode.EditDateOrder:
			case NewRemittanceInputMode.EditStandingOrder:
				return null;
				
			case NewRemittanceInputMode.NewTemplate:
			case NewRemittanceInputMode.EditTemplate:
				var section = new NewRemittanceSectionItem {
					Title = NMResources.GetString("new_remittance_template"),
				};
				section.RemittanceItems.Add(this.av);
				return section;
				
			}
			return null;
		}
		
		IList<RemitteeSearchFilterOptionItem> RemitteeSearchFilterOptionItems()
		{
			return new List<RemitteeSearchFilterOptionItem> {
				new RemitteeSearchFilterOptionItem {
					Filter = RemitteeDataServiceFilter.All,
					Name = NMResources.GetString("common_all"),
				},
				new RemitteeSearchFilterOptionItem {
					Filter = RemitteeDataServiceFilter.Templates,
					Name = NMResources.GetString("common_templates"),
				},
				new RemitteeSearchFilterOptionItem {
					Filter = RemitteeDataServiceFilter.Transfers,
					Name = NMResources.GetString("common_transfers"),
				},
			};
		}

		void ConfigureNewRemitteeItem()
		{
			this.aw.DisplayName = this.bgz.Value;
			this.aw.HintText = NMResources.GetString("new_remittance_createnewremittee");
			this.aw.IsNewRemitteeItem = true;
		}

		void Reset()
		{
			this.a1 = NewRemittanceRemitteeStyle.NameOnly;
			this.FilterString = string.Empty;
			this.Amount.Reset();
			this.bgy.Reset();
			this.bgz.Reset();
			this.bha.Reset();
			this.bhb.Reset();
			this.bhc.Reset();
			this.bhd.Reset();
			this.bhe.Reset();
			this.@as.Reset();
			this.at.Reset();
			this.au.Reset();
			this.av.Reset();
		}

		bool CheckIfBeganEditing()
		{
			if (NewRemittanceInputModeExtensionMethods.IsEditMode(this.ay)) {
				return true;
			}
			if (this.ay == NewRemittanceInputMode.NewTemplate) {
				return true;
			}
			if (this.Amount.HasValueChanged) {
				return true;
			}
			if (this.a1 != NewRemittanceRemitteeStyle.NameOnly) {
				return true;
			}
			if (this.bhb.HasValueChanged || this.bhc.HasValueChanged || this.bhd.HasValueChanged) {
				return true;
			}
			return this.@as.HasValueChanged;
		}

		bool CheckIfCanMakeRemittance()
		{
			if (this.RemitterAccount == null) {
				return false;
			}
			if (!this.Amount.Value.HasValue || (this.Amount.Value.Value <= decimal.Zero)) {
				return false;
			}
			switch (this.a1) {
			case NewRemittanceRemitteeStyle.NameOnly:
				return false;
			case NewRemittanceRemitteeStyle.NameAndIban:
				if (string.IsNullOrEmpty(this.bgz.Value) || string.IsNullOrEmpty(this.bha.Value)) {
					return false;
				}
				break;
			case NewRemittanceRemitteeStyle.Combined:
				if (string.IsNullOrEmpty(this.bgy.DisplayName) || string.IsNullOrEmpty(this.bgy.Name) || string.IsNullOrEmpty(this.bgy.Iban)) {
					return false;
				}
				break;
			}
			if ((this.bhc != null) && (this.bhc.Value != default(DateTime)) && (this.bhc.Value.Date < DateTime.UtcNow.Date)) {
				return false;
			}
			if (this.bhd.Value) {
				if (this.Amount.Value.Value > new decimal(100000)) {
					return false;
				}
				if (!this.a5) {
					return false;
				}
			}
			if (this.@as.Value && (this.au.Value != default(DateTime)) && (this.au.Value.Date < DateTime.UtcNow.Date)) {
				return false;
			}
			if ((this.ay == NewRemittanceInputMode.NewTemplate) || (this.ay == NewRemittanceInputMode.EditTemplate)) {
				return !string.IsNullOrEmpty(this.av.Value);
			}
			return true;
		}
		
		void VoidIfAmountSelectedChanged(object sender, EventArgs e)
		{
			this.bhd.Enabled = CheckIfCanToggleInstantPayment();
		}
		
		void ValueSelected(object sender, EventArgs e)
		{
			var instant_payment_item = sender as InstantPaymentItem;
			if ((instant_payment_item != null) && instant_payment_item.HasValueChanged && instant_payment_item.Value && this.@as.Value) {
				this.@as.Value = false;
				return;
			}
			var standing_order_item = sender as StandingOrderItem;
			if ((standing_order_item != null) && standing_order_item.HasValueChanged && standing_order_item.Value && this.bhd.Value) {
				this.bhd.Value = false;
				return;
			}
			this.bhc.Enabled = !this.bhd.Value;
			UpdateExecutionCycle();
		}
		
		bool CheckIfCanToggleInstantPayment()
		{
			if (this.Amount.Value.GetValueOrDefault() > new decimal(100000)) {
				return false;
			}
			return this.a5;
		}

		void ValueChanged(object sender, EventArgs e)
		{
			this.CanMakeRemittance = CheckIfCanMakeRemittance();
			this.BeganEditing = CheckIfBeganEditing();
		}

		#endregion
	}
}
