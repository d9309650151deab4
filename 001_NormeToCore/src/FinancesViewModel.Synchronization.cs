/*
 * Runs bank data synchronization through the synchronization service and then reloads the view's
 * data. A step-auth failure inside a synchronization exception records the affected bank contact
 * ids in user preferences, and any other failure is reported. SynchronizeAllBankContacts runs one
 * Synchronize per approved, unblocked contact in parallel, twice over.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NormeTo.Core.Exceptions;
using DDBAC.Net;

namespace NormeTo.Core
{
	public partial class FinancesViewModel : BaseTanChallengeViewModel
	{
		/// <summary>
		/// Set while SynchronizeAllBankContacts runs, so that overlapping calls return at once; it
		/// is cleared only after both rounds finish.
		/// </summary>
		bool Recursion;

		protected async Task Synchronize(List<int> bankContactIds, bool forceReload, bool fast)
		{
			try
			{
				try
				{
					// A null list means every bank contact. An empty list syncs nothing but still
					// reloads and clears the busy flag.
					if (bankContactIds == null)
					{
						await synchronizationProcessService.SynchronizeDataForAllBankContacts(TanChallengeCallback, forceReload);
					}
					else if (bankContactIds.Count > 0)
					{
						await synchronizationProcessService.SynchronizeDataForBankContacts(bankContactIds, TanChallengeCallback, fast, forceReload);
					}
				}
				catch (SynchronizationException ex)
				{
					if (ex.InnerExceptions.Any(iex => iex is OptigemP2rStepAuthException))
					{
						userPreferencesService.HasLeftApplicationOnP2RTanChallenge = true;
						// The stored ids are null when the call covered all contacts.
						userPreferencesService.P2RTanChallengeBankContactIds = bankContactIds;
					}
					else
					{
						exceptionReportingService.ReportException(ex, true);
					}
				}
				catch (Exception ex)
				{
					exceptionReportingService.ReportException(ex, true);
				}
			}
			finally
			{
				// Runs on success and on failure, so the view always reloads and IsSynchronizeBusy
				// is cleared.
				await LoadDataAsync(false);
				IsSynchronizeBusy = false;
			}
		}


		async Task SynchronizeDelayed(Credentials credentials)
		{
			try
			{
				await synchronizationProcessService.SynchronizeDataForBankContact(credentials, TanChallengeCallback);
				// Reloads only after a successful sync, unlike Synchronize.
				await LoadDataAsync(false);
			}
			catch (SynchronizationException ex)
			{
				if (ex.InnerExceptions.Any(iex => iex is OptigemP2rStepAuthException))
				{
					userPreferencesService.HasLeftApplicationOnP2RTanChallenge = true;
					userPreferencesService.P2RTanChallengeBankContactIds = new List<int>() { credentials.BankContact.Id.Value };
				}
				else
				{
					exceptionReportingService.ReportException(ex, true);
				}
			}
			catch (Exception ex)
			{
				exceptionReportingService.ReportException(ex, true);
			}
		}

		async void SynchronizeAllBankContacts()
		{
			if (Recursion)
			{
				return;
			}

			Recursion = true;

			List<BankContact> bankContacts = GetBankContactsForSynchronization();

			List<Task> tasks = new List<Task>();
			foreach (var bankContact in bankContacts)
			{
				tasks.Add(Synchronize(new List<int> { bankContact.Id.Value }, false, false));
			}
			await Task.WhenAll(tasks);

			// The second round reuses the same contact list captured before the first round.
			List<Task> repeatTasks = new List<Task>();
			foreach (var bankContact in bankContacts)
			{
				repeatTasks.Add(Synchronize(new List<int> { bankContact.Id.Value }, false, false));
			}
			await Task.WhenAll(repeatTasks);

			Recursion = false;
		}

		List<BankContact> GetBankContactsForSynchronization()
		{
			// Blocked or unapproved contacts are skipped.
			return BankContactItems.Where(item => item.IsApproved && !item.IsBlocked).Select(item => item.BankContact).ToList();
		}
	}
}
