/*
 * Runs the automated background tasks and turns their failures into user messages, and builds the
 * sorted bank-contact and account items the finances view shows. A stored flag marks a TAN
 * challenge that an automated task left unfinished; it is read and cleared before each run and set
 * again when a synchronization fails with an invalid TAN.
 */
using DDBAC.Net;
using DDBAC.Net.Services;
using MvvmCross.Plugins.Messenger;
using QuasaDex.Core.Core;
using QuasaDex.Resources.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace NormeTo.Core
{
	public partial class FinancesViewModel
		: BaseTanChallengeViewModel
	{
		#region public async methods
		public async Task ExecuteAutomatedTasks()
		{
			try
			{
				// The flag is cleared before the run, so it reaches the service only once unless
				// the catch below sets it again.
				var hasLeftApplication = ApplicationStateService.HasLeftApplicationOnAutomatedTaskTanChallenge;

				if (hasLeftApplication)
				{
					ApplicationStateService.HasLeftApplicationOnAutomatedTaskTanChallenge = false;
				}

				await AutomatedTaskService.ExecuteApplicableTasks(TanChallengeCallback, hasLeftApplication);
			}
			catch (AutomatedTaskException ex)
			{
				// The service wraps failures in AutomatedTaskException, so the inner exception's
				// type decides which user message is shown.
				if (ex.InnerException is UnexpectedDatabaseException)
				{
					UserMessageReporter.ReportUnexpectedDatabaseException(ex.InnerException as UnexpectedDatabaseException, logException: true);
				}
				else if (ex.InnerException is UnexpectedBackendException)
				{
					UserMessageReporter.ReportUnexpectedBackendException(ex.InnerException as UnexpectedBackendException, logException: true);
				}
				else if (ex.InnerException is InternetConnectionNotAvailableException)
				{
					UserMessageReporter.ReportInternetConnectionNotAvailableException(ex.InnerException as InternetConnectionNotAvailableException);
				}
				else if (ex.InnerException is SynchronizationException)
				{
					// An invalid TAN among the synchronization errors is not reported; it sets the
					// flag so the next run is told the challenge was left.
					if ((ex.InnerException as SynchronizationException).InnerExceptions.Any(e => e is InvalidTanException))
					{
						ApplicationStateService.HasLeftApplicationOnAutomatedTaskTanChallenge = true;
					}
					else
					{
						UserMessageReporter.ReportException(ex.InnerException, logException: true);
					}
				}
				else
				{
					UserMessageReporter.ReportException(ex.InnerException, logException: true);
				}
			}
			catch (Exception ex)
			{
				// Any other exception is reported and logged, so nothing escapes to the caller.
				UserMessageReporter.ReportException(ex, logException: true);
			}
		}
		#endregion

		#region private async methods
		/// <summary>
		/// Enabled contacts are built one at a time, each awaited in turn, and the whole list is
		/// then sorted in place.
		/// </summary>
		private async Task<IList<BankContactItem>> FindBankContacts()
		{
			var bankContacts = await BankContactDataService.GetBankContacts(isEnabled: true);
			var bankContactItems = new List<BankContactItem>();

			foreach (var bankContact in bankContacts)
			{
				bankContactItems.Add(await FindBankContact(bankContact));
			}

			bankContactItems.Sort(BankContactItemComparer);

			return bankContactItems;
		}

		private async Task<BankContactItem> FindBankContact(BankContact bankContact)
		{
			// The editing state is fixed from ViewModelState when the item is built and does not
			// follow later changes.
			return new BankContactItem(bankContact: bankContact, bankContactViewConfig: await BankContactViewConfigDataService.GetOrCreateBankContactViewConfig(bankContact), accountItems: await FindAccounts(bankContact), isEditing: ViewModelState == FinancesViewModelState.Edit)
			{
				IsEditing = ViewModelState == FinancesViewModelState.Edit
			};
		}

		private async Task<IList<AccountItem>> FindAccounts(BankContact bankContact)
		{
			// Requires the contact to carry an Id.
			var accounts = await AccountDataService.GetAccountsByBankContactId(bankContact.Id.Value);
			var accountItems = new List<AccountItem>();

			foreach (var account in accounts)
			{
				accountItems.Add(new AccountItem(bankContact: bankContact, account: account, accountViewConfig: await AccountViewConfigDataService.GetOrCreateAccountViewConfig(account)));
			}

			// OrderBy keeps accounts that compare equal in their loaded order.
			return accountItems.OrderBy(accountItem => accountItem, AccountItemComparer).ToList();
		}
		#endregion
	}
}
