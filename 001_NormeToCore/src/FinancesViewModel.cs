using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NormeTo.Core.Classes;
using NormeTo.Core.Exceptions;
using NormeTo.Core.Interfaces;
using DDBAC.Net;

namespace NormeTo.Core
{
	public partial class FinancesViewModel : BaseTanChallengeViewModel
	{
		protected async Task Synchronize(List<int> bankContactIds, bool forceReload, bool fast)
		{
			try
			{
				try
				{
					if (bankContactIds == null)
					{
						await bcd.SynchronizeDataForAllBankContacts(TanChallengeCallback, forceReload);
					}
					else if (bankContactIds.Count > 0)
					{
						await bcd.SynchronizeDataForBankContacts(bankContactIds, TanChallengeCallback, fast, forceReload);
					}
				}
				catch (SynchronizationException ex)
				{
					if (ex.InnerExceptions.Any(iex => iex is OptigemP2rStepAuthException))
					{
						Pref.HasLeftApplicationOnP2RTanChallenge = true;
						Pref.P2RTanChallengeBankContactIds = bankContactIds;
					}
					else
					{
						sLog.ReportException(ex, true);
					}
				}
				catch (Exception ex)
				{
					sLog.ReportException(ex, true);
				}
			}
			finally
			{
				await RefreshFromCachedBankContactData(false);
				IsSynchronizeBusy = false;
			}
		}


		async Task SynchronizeDelayed(Credentials credentials)
		{
			try
			{
				await bcd.SynchronizeDataForBankContact(credentials, TanChallengeCallback);
				await RefreshFromCachedBankContactData(false);
			}
			catch (SynchronizationException ex)
			{
				if (ex.InnerExceptions.Any(iex => iex is OptigemP2rStepAuthException))
				{
					Pref.HasLeftApplicationOnP2RTanChallenge = true;
					Pref.P2RTanChallengeBankContactIds = new List<int>() { credentials.BankContact.Id.Value };
				}
				else
				{
					sLog.ReportException(ex, true);
				}
			}
			catch (Exception ex)
			{
				sLog.ReportException(ex, true);
			}
		}

		async void AsyncTriggerSynchronize()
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
				tasks.Add(Synchronize(new List<BankContact> { bankContact }, false, false));
			}
			await Task.WhenAll(tasks);

			List<Task> repeatTasks = new List<Task>();
			foreach (var bankContact in bankContacts)
			{
				repeatTasks.Add(Synchronize(new List<BankContact> { bankContact }, false, false));
			}
			await Task.WhenAll(repeatTasks);

			Recursion = false;
		}
	}
}
