/*
 * Turns a stored or passed-in account id into the account selection filter exposed through
 * AccountSelectionFilter. ReloadPreselectedAccountFilter reads the preselected id from the
 * preselection data service and hands it to ApplyPreselectedAccount. That method sets the filter
 * to null when there is no id and to an account filter when there is one. For an id that is not
 * positive, it then swaps in a bank-contact filter for the first non-hidden bank contact. Each
 * call replaces the single filter property.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using QuasaDex.Core.Core.Extensions;
using QuasaDex.Core.Core.Messaging;
using QuasaDex.Data.Core.Services;
using QuasaDex.Misc.Core.Extensions;

namespace NormeTo.Core
{
	public class AccountListFilterService: NMLoggingService, IAccountListFilterService
	{
		#region Member Variables

		private readonly IAccountPreselectionDataService accountPreselectionDataService;
		private readonly IBankContactDataService bankContactDataService;

		#endregion

		#region Constructors

		public AccountListFilterService(
			IAccountPreselectionDataService accountPreselectionDataService,
			IBankContactDataService bankContactDataService)
		{
			this.accountPreselectionDataService = accountPreselectionDataService;
			this.bankContactDataService = bankContactDataService;
		}

		#endregion
		

		#region Public Interface Methods

		public async Task ReloadPreselectedAccountFilter()
		{
			var accountId = await accountPreselectionDataService.GetPreselectedAccountId();
			LogVerbose($"accountId: {accountId}");
			await ApplyPreselectedAccount(accountId);
		}

		public async Task<NMResult> ApplyPreselectedAccount(int? accountId)
		{
			LogVerbose();

			if (accountId == null)
			{
				AccountSelectionFilter = null;
				return NMResult.SuccessResult;
			}

			AccountSelectionFilter = new AccountPreselectionFilter(accountId.Value);

			// Only positive ids count as a direct account choice. Zero or a negative id such as -1
			// goes on to the bank-contact fallback, and the account filter set on the line above
			// stays in place until then.
			if (accountId.Value > 0)
				return NMResult.SuccessResult;

			LogVerbose("Invalid preselectetd accountId: " + accountId);

			var bankContacts = await bankContactDataService.GetAllNotHiddenBankContacts();
			LogVerbose($"GetAllNotHiddenBankContacts, count: {bankContacts?.Count}");

			// With no bank contacts, the filter keeps the account filter built from the
			// non-positive id, and the caller gets an error result instead of success.
			if (bankContacts == null || bankContacts.Count <= 0)
			{
				const string invalidPreselectedAccountMessage = "Invalid preselectetd accountId: No bankcontacts found!";
				LogError(invalidPreselectedAccountMessage);
				return new NMResult(NMResult.NMResultCode.CodeError, invalidPreselectedAccountMessage);
			}

			// Uses the contact that comes first in the order the data service returns.
			AccountSelectionFilter = new BankContactSelectionFilter(bankContacts.First().BackendId);
			return NMResult.SuccessResult;
		}

		public IAccountSelectionFilter AccountSelectionFilter { get; private set; }

		#endregion
	}
}
