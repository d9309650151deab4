/*
 * Builds the sections and filter options of a remittance entry form, resets its input items, and
 * decides whether editing has begun and whether the remittance may be submitted. Which sections
 * appear depends on _InputMode and on the remitter account's characteristics, and a builder
 * returns null when nothing applies. ValueChanged recomputes CanMakeRemittance and BeganEditing
 * from the current item states. ValueSelected keeps instant payment and standing order from both
 * being on, then updates the date item and execution cycle. VoidIfAmountSelectedChanged re-checks
 * whether instant payment may be toggled.
 */
using System;
using System.Collections.Generic;
using QuasaDex.Core.Core;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	public partial class NewRemittanceViewModel : NMViewModel, INMCloseableViewModel
	{
		#region Private methods

		/// <summary>
		/// Returns the execution section for the current mode. For a new remittance each item is
		/// added only if the account allows it. For example, an account allowing only standing
		/// orders with the toggle on yields the toggle, the cycle and the last execution date. Edit
		/// modes get fixed item lists, and template modes fall through to null.
		/// </summary>
		INewRemittanceSectionItem NewRemittanceSection()
		{
			switch (this._InputMode) {
			case NewRemittanceInputMode.NewRemittance:
				if (this.RemitterAccount == null) {
					return null;
				}
				var new_remittance_section_item = new NewRemittanceSectionItem {
					Title = NMResources.GetString("new_remittance_execution"),
				};
				if (this.RemitterAccount.Characteristics.CanBeUsedForDateOrder) {
					new_remittance_section_item.RemittanceItems.Add(this.DateOfOrderItem);
				}
				if (this.RemitterAccount.Characteristics.CanBeUsedForInstantPayment) {
					new_remittance_section_item.RemittanceItems.Add(this.InstantPaymentItem);
					// The hint is listed only while instant payment is switched on.
					if (this.InstantPaymentItem.Value) {
						new_remittance_section_item.RemittanceItems.Add(this.InstantPaymentHintItem);
					}
				}
				if (this.RemitterAccount.Characteristics.CanBeUsedForStandingOrder) {
					new_remittance_section_item.RemittanceItems.Add(this.StandingOrderItem);
					if (this.StandingOrderItem.Value) {
						new_remittance_section_item.RemittanceItems.Add(this.StandingOrderCycleItem);
						new_remittance_section_item.RemittanceItems.Add(this.StandingOrderLastExecutionItem);
					}
				}
				// An account allowing none of the three order types gets no section rather than an
				// empty one.
				if (new_remittance_section_item.RemittanceItems.Count <= 0) {
					return null;
				}
				return new_remittance_section_item;
			case NewRemittanceInputMode.EditDateOrder:
				var date_order_section_item = new NewRemittanceSectionItem {
					Title = NMResources.GetString("new_remittance_execution"),
				};
				date_order_section_item.RemittanceItems.Add(this.DateOfOrderItem);
				return date_order_section_item;
			case NewRemittanceInputMode.EditStandingOrder:
				var standing_order_section_item = new NewRemittanceSectionItem {
					Title = NMResources.GetString("new_remittance_execution"),
				};
				standing_order_section_item.RemittanceItems.Add(this.DateOfOrderItem);
				standing_order_section_item.RemittanceItems.Add(this.StandingOrderLastExecutionItem);
				return standing_order_section_item;
				
			}
			return null;
		}
		
		/// <summary>
		/// Only the two template modes get a section, which holds just the template name.
		/// </summary>
		INewRemittanceSectionItem NewTemplateSection()
		{
			switch (this._InputMode) {
			case NewRemittanceInputMode.NewRemittance:
			case NewRemittanceInputMode.EditDateOrder:
			case NewRemittanceInputMode.EditStandingOrder:
				return null;
				
			case NewRemittanceInputMode.NewTemplate:
			case NewRemittanceInputMode.EditTemplate:
				var section = new NewRemittanceSectionItem {
					Title = NMResources.GetString("new_remittance_template"),
				};
				section.RemittanceItems.Add(this.TemplateNameItem);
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

		/// <summary>
		/// Turns the search result entry into a "create new remittee" row that shows the name typed
		/// so far.
		/// </summary>
		void ConfigureNewRemitteeItem()
		{
			this.RemitteeSearchResultItem.DisplayName = this.RemitteeNameItem.Value;
			this.RemitteeSearchResultItem.HintText = NMResources.GetString("new_remittance_createnewremittee");
			this.RemitteeSearchResultItem.IsNewRemitteeItem = true;
		}

		/// <summary>
		/// Setting the remittee style back to NameOnly also makes CheckIfCanMakeRemittance fail
		/// until a remittee is chosen again.
		/// </summary>
		void Reset()
		{
			this._RemitteeStyle = NewRemittanceRemitteeStyle.NameOnly;
			this.FilterString = string.Empty;
			this.Amount.Reset();
			this.RemitteeItem.Reset();
			this.RemitteeNameItem.Reset();
			this.RemitteeIbanItem.Reset();
			this.IntendedUseItem.Reset();
			this.DateOfOrderItem.Reset();
			this.InstantPaymentItem.Reset();
			this.InstantPaymentHintItem.Reset();
			this.StandingOrderItem.Reset();
			this.StandingOrderCycleItem.Reset();
			this.StandingOrderLastExecutionItem.Reset();
			this.TemplateNameItem.Reset();
		}

		/// <summary>
		/// Edit modes and new templates count as begun at once. Otherwise a changed amount, a
		/// chosen remittee style or a changed execution item counts.
		/// </summary>
		bool CheckIfBeganEditing()
		{
			if (NewRemittanceInputModeExtensionMethods.IsEditMode(this._InputMode)) {
				return true;
			}
			if (this._InputMode == NewRemittanceInputMode.NewTemplate) {
				return true;
			}
			if (this.Amount.HasValueChanged) {
				return true;
			}
			if (this._RemitteeStyle != NewRemittanceRemitteeStyle.NameOnly) {
				return true;
			}
			if (this.IntendedUseItem.HasValueChanged || this.DateOfOrderItem.HasValueChanged || this.InstantPaymentItem.HasValueChanged) {
				return true;
			}
			return this.StandingOrderItem.HasValueChanged;
		}

		/// <summary>
		/// Runs the checks in order and returns false at the first one that fails. Template modes
		/// also need a template name.
		/// </summary>
		bool CheckIfCanMakeRemittance()
		{
			if (this.RemitterAccount == null) {
				return false;
			}
			// A missing amount or one of zero or less fails.
			if (!this.Amount.Value.HasValue || (this.Amount.Value.Value <= decimal.Zero)) {
				return false;
			}
			// NameOnly means no remittee has been completed yet. Enum values not listed here pass
			// through unchecked.
			switch (this._RemitteeStyle) {
			case NewRemittanceRemitteeStyle.NameOnly:
				return false;
			case NewRemittanceRemitteeStyle.NameAndIban:
				if (string.IsNullOrEmpty(this.RemitteeNameItem.Value) || string.IsNullOrEmpty(this.RemitteeIbanItem.Value)) {
					return false;
				}
				break;
			case NewRemittanceRemitteeStyle.Combined:
				if (string.IsNullOrEmpty(this.RemitteeItem.DisplayName) || string.IsNullOrEmpty(this.RemitteeItem.Name) || string.IsNullOrEmpty(this.RemitteeItem.Iban)) {
					return false;
				}
				break;
			}
			// The default DateTime means no date was picked, so the check is skipped. Otherwise a
			// date before today's UTC date fails.
			if ((this.DateOfOrderItem != null) && (this.DateOfOrderItem.Value != default(DateTime)) && (this.DateOfOrderItem.Value.Date < DateTime.UtcNow.Date)) {
				return false;
			}
			if (this.InstantPaymentItem.Value) {
				// Amounts above 100000 cannot be instant. For example, 100000 passes but 100000.01
				// fails.
				if (this.Amount.Value.Value > new decimal(100000)) {
					return false;
				}
				if (!this._IsValidInstantPaymentRecipient) {
					return false;
				}
			}
			// A last execution date in the past fails only while a standing order is switched on.
			if (this.StandingOrderItem.Value && (this.StandingOrderLastExecutionItem.Value != default(DateTime)) && (this.StandingOrderLastExecutionItem.Value.Date < DateTime.UtcNow.Date)) {
				return false;
			}
			if ((this._InputMode == NewRemittanceInputMode.NewTemplate) || (this._InputMode == NewRemittanceInputMode.EditTemplate)) {
				return !string.IsNullOrEmpty(this.TemplateNameItem.Value);
			}
			return true;
		}
		
		void VoidIfAmountSelectedChanged(object sender, EventArgs e)
		{
			// Keeps the toggle disabled while the amount exceeds the instant limit or the
			// recipient is not valid.
			this.InstantPaymentItem.Enabled = CheckIfCanToggleInstantPayment();
		}
		
		void ValueSelected(object sender, EventArgs e)
		{
			var instant_payment_item = sender as InstantPaymentItem;
			// Switching one option on turns the other off. The handler then returns, skipping the
			// date and cycle updates in this call.
			if ((instant_payment_item != null) && instant_payment_item.HasValueChanged && instant_payment_item.Value && this.StandingOrderItem.Value) {
				this.StandingOrderItem.Value = false;
				return;
			}
			var standing_order_item = sender as StandingOrderItem;
			if ((standing_order_item != null) && standing_order_item.HasValueChanged && standing_order_item.Value && this.InstantPaymentItem.Value) {
				this.InstantPaymentItem.Value = false;
				return;
			}
			// The order date cannot be chosen while instant payment is on.
			this.DateOfOrderItem.Enabled = !this.InstantPaymentItem.Value;
			UpdateExecutionCycle();
		}
		
		bool CheckIfCanToggleInstantPayment()
		{
			// A missing amount counts as zero, so only recipient validity decides.
			if (this.Amount.Value.GetValueOrDefault() > new decimal(100000)) {
				return false;
			}
			return this._IsValidInstantPaymentRecipient;
		}

		void ValueChanged(object sender, EventArgs e)
		{
			this.CanMakeRemittance = CheckIfCanMakeRemittance();
			this.BeganEditing = CheckIfBeganEditing();
		}

		#endregion
	}
}
