/*
 * Reorders bank contacts and their accounts, saves the new weights, toggles whether a contact's
 * accounts are shown, and rebuilds the contact list. Each move changes the order in memory first,
 * copies list positions into weights, then saves the extracted view configs. Database failures and
 * other failures are reported separately. A refresh cannot overlap with another refresh, and Edit
 * mode falls back to View mode when no bank contacts remain.
 */
using System;
using QuasaDex.Misc.Core;
using System.Linq;
using System.Threading.Tasks;
using DDBAC.Net;
using MvvmCross.Core.ViewModels;
using QuasaDex.Data.Core;
using QuasaDex.Resources.Core;
using MvvmCross.Plugins.PhoneCall;
using MvvmCross.Platform;
using QuasaDex.Network.Core;

namespace NormeTo.Core
{
	public partial class FinancesViewModel : BaseTanChallengeViewModel
	{
		#region BankContactItems Handling
			
		private async void MoveBankContact(int fromWeight, int toWeight)
		{
			BankContactItems.Move(fromWeight, toWeight);
			// Weights are synced to the new order before extraction, so the saved configs carry
			// the post-move order.
			BankContactItems.ReflectListOrderToWeight();
			var bankContactViewConfigs = ExtractViewConfigs(BankContactItems);

			try
			{
				await bankContactViewConfigDataService.SaveUpdatedWeightFromBankContactViewConfigs(bankContactViewConfigs);
			}
			catch (UnexpectedDatabaseException exc)
			{
				exceptionReportingService.ReportUnexpectedDatabaseException(exc, true);
			}
			catch (Exception exc)
			{
				exceptionReportingService.ReportException(exc, true, null);
			}
		}
		
		private async void MoveAccount(int bankContactIndex, int fromWeight, int toWeight)
		{
			// An invalid index is logged and nothing is moved or saved.
			if (!BankContactItems.IsValidIndex(bankContactIndex))
			{
				BankContactItems.LogInvalidIndex(bankContactIndex, "bankContactIndex is invalid");
				return;
			}
			
			var accountItems = BankContactItems[bankContactIndex].AccountItems;
			accountItems.Move(fromWeight, toWeight);
			accountItems.ReflectListOrderToWeight();
			var accountViewConfigs = ExtractViewConfigs(accountItems);

			try
			{
				await accountViewConfigDataService.SaveUpdatedWeightFromAccountViewConfigs(accountViewConfigs);
			}
			catch (UnexpectedDatabaseException exc)
			{
				exceptionReportingService.ReportUnexpectedDatabaseException(exc, true);
			}
			catch (Exception exc)
			{
				exceptionReportingService.ReportException(exc, true, null);
			}
		}

		private async Task UpdateBankContactItems(bool raisePropertyChanged)
		{
			// While a refresh is running, a second call skips the reload and only raises the state
			// notification if asked.
			if (isUpdatingBankContactItems)
			{
				if (raisePropertyChanged)
				{
					RaisePropertyChanged(() => ViewModelState);
				}

				return;
			}

			try
			{
				// The flag is cleared in finally, so a failed generation does not block later
				// refreshes; BankContactItems then keeps its old value.
				isUpdatingBankContactItems = true;
				BankContactItems = await GenerateBankContactItems();
			}
			catch (Exception exc)
			{
				exceptionReportingService.ReportException(exc, true, null);
			}
			finally
			{
				isUpdatingBankContactItems = false;
			}

			UpdateHasBankContacts();

			// Edit mode with no contacts left switches to View and forces the notifications below.
			if (ViewModelState == FinancesViewModelState.Edit && HasBankContacts == FinancesViewBankContactUpdateState.HasNoBankContact)
			{
				ViewModelState = FinancesViewModelState.View;
				raisePropertyChanged = true;
			}

			UpdateViewElements();

			if (raisePropertyChanged)
			{
				RaisePropertyChanged(() => ViewModelState);
				RaisePropertyChanged(() => IsViewEditable);
			}
		}
			
		private async void ToggleShowAccountsForBankContactItem(BankContactItem bankContactItem)
		{
			// A shown list is hidden; a hidden list is shown only if approved, so hidden and
			// unapproved stays false.
			bankContactItem.ShowsAccounts = bankContactItem.ShowsAccounts ? false : bankContactItem.IsApproved;

			try
			{
				await bankContactViewConfigDataService.SaveUpdatedAccountVisibilityFromBankContactViewConfigs(new [] { bankContactItem.BankContactViewConfig }.ToList());
			}
			catch (UnexpectedDatabaseException exc)
			{
				exceptionReportingService.ReportUnexpectedDatabaseException(exc, true);
			}
			catch (Exception exc)
			{
				exceptionReportingService.ReportException(exc, true, null);
			}
		}
			
		#endregion
	}
}
