/*
 * Shows or hides an account through accountProcessService, reporting any failure to
 * exceptionReportingService instead of rethrowing. For accounts recently set visible, it fetches
 * their bank contacts and synchronizes using those contact ids. It also drives the IsSynchronizing
 * flag from progress events and stores the credentials from a completed bank connection.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using NormeTo.Core;

namespace NormeTo.Core
{
	public partial class FinancesViewModel : BaseTanChallengeViewModel
	{
		public async Task ToggleAccountItemVisibility (AccountItem ai) 
		{
			try {		
				// A hidden account is shown directly; hiding needs confirmation, so the item stays
				// visible when the user declines.
				if ( !ai.AccountViewConfig.IsVisible ) {
					await accountProcessService.SetAccountVisible (ai.Account, ai.AccountViewConfig);
					ai.IsVisible = true;
				} else {							
					bool confirmed = await accountProcessService.SetAccountInvisibleWithConfirmationAlert (ai.AccountViewConfig, false);
					ai.IsVisible = !confirmed;
				}
			} catch ( Exception ex ) {
				exceptionReportingService.ReportException (ex);
			}
		}

		public async void UpdatingInfoStarted () 
		{
			IsSynchronizeBusy = false;
		}

		// -----------------------------------------------------------------------------------
		private async Task UpdateBankContactsOfAccountsRecentlySetVisible (bool forceApplyAccountState)
		{
			IList<BankContact> bankContacts = null;

			try {
				IList<Account> accounts = 
					await accountProcessService.GetAndClearListOfAccountsRecentlySetVisible ().ConfigureAwait(false);

				// No recently shown accounts means nothing is synchronized.
				if (accounts == null || accounts.Count == 0)
					return;

				// Get the bank contacts of all recently updated accounts from the server now
				bankContacts = 
					await bankContactDataService.GetBankContactsRelatedToAccounts (accounts).ConfigureAwait(false);

			} catch(Exception ex) {
				exceptionReportingService.ReportException (ex);
			}

			// After a caught failure bankContacts stays null, so Synchronize receives an empty id
			// list.
			await Synchronize (bankContacts?.Select(bankContact => bankContact.Id.Value).ToList() ?? new List<int>(), true, false);
		}

		// -----------------------------------------------------------------------------------
		public async void HandleSynchronizingProgressEvent(object sender, float progress)
		{
			// Wait for a 1/2 second after update is finished just so the progress bar looks nicer
			if(progress > 0.9999) 
				await Task.Delay(500);

			// Progress 0.5 sets true; 1.0 waits 500 ms, then sets false; 0 sets false.
			IsSynchronizing = progress > 0.0001 && progress <= 0.9999;
		}

		// -----------------------------------------------------------------------------------
		public async void HandleBankConnectionCompleted (object sender, UpdateBankContactWithCredentialsMessage msg)
		{
			editingCredentials = msg.Credentials;
		}
	}
}
