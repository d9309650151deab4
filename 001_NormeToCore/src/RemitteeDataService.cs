/*
 * Builds searchable lists of payees (Remittee) from three stores, namely remittance templates,
 * accounts reached through a sender account's transfer IBANs, and manually entered remittees, and
 * records when a payee was last used. GetRemittees picks the stores by filter and wraps each
 * stored object in a Remittee. It then passes the combined list to FilterRemittees, which matches
 * the query on a thread-pool task and sorts the result. UpdateRemitteesLastUsedDate goes back to
 * the matching store through SourceModelObjectId, stamps the current UTC time on the stored object
 * and saves it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NormeTo.Core
{
	public class RemitteeDataService : IRemitteeDataService
	{
		private readonly IAccountDataService accountDataService;
		private readonly IAccountViewConfigDataService accountViewConfigDataService;
		private readonly IRemittanceTemplatesDataService remittanceTemplateDataService;
		private readonly IManuallyEnteredRemitteeDataService manuallyEnteredRemitteeDataService;

		public RemitteeDataService(IAccountDataService accountDataService, IAccountViewConfigDataService accountViewConfigDataService, IRemittanceTemplatesDataService remittanceTemplateDataService, IManuallyEnteredRemitteeDataService manuallyEnteredRemitteeDataService)
		{
			this.accountDataService = accountDataService;
			this.accountViewConfigDataService = accountViewConfigDataService;
			this.remittanceTemplateDataService = remittanceTemplateDataService;
			this.manuallyEnteredRemitteeDataService = manuallyEnteredRemitteeDataService;
		}

		/// <summary>
		/// A filter value not handled by any case returns an empty list. remitterAccount is read
		/// only for Transfers and All. If it is null, those filters contribute no account payees.
		/// </summary>
		public async Task<IList<Remittee>> GetRemittees(string query, RemitteeDataServiceFilter filter, Account remitterAccount = null)
		{
			IList<Remittee> remittees = new List<Remittee>();

			switch (filter)
			{
				case RemitteeDataServiceFilter.Transfers:
					// Passing true loads a view config for each account. The All path passes
					// false, so account payees returned through All carry a null view config.
					var accountRemittees = await this.GetRemitteesForAccount(remitterAccount, true).ConfigureAwait(false);
					remittees = await this.FilterRemittees(accountRemittees, query).ConfigureAwait(false);
					break;
				case RemitteeDataServiceFilter.Templates:
					var templateRemittees = await this.GetRemitteesForTemplates().ConfigureAwait(false);
					remittees = await this.FilterRemittees(templateRemittees, query);
					break;
				case RemitteeDataServiceFilter.ManuallyEnteredRemittees:
					var manuallyEnteredRemittees = await this.GetRemitteesForManuallyEnteredRemittees().ConfigureAwait(false);
					remittees = await this.FilterRemittees(manuallyEnteredRemittees, query).ConfigureAwait(false);
					break;
				case RemitteeDataServiceFilter.All:
					var allRemittees = await this.GetAllRemittees(remitterAccount).ConfigureAwait(false);
					remittees = await this.FilterRemittees(allRemittees, query).ConfigureAwait(false);
					break;
			}

			return remittees;
		}

		/// <summary>
		/// A null remittee does nothing. A RemitteeType not listed in the switch also falls through
		/// without any update.
		/// </summary>
		public async Task UpdateRemitteesLastUsedDate(Remittee remittee)
		{
			if (remittee == null)
				return;

			switch (remittee.RemitteeType)
			{
				case RemitteeType.Transfer:
					var account = await this.accountDataService.GetAccountById(remittee.SourceModelObjectId).ConfigureAwait(false);
					account.LastUsedInRemittance = DateTime.UtcNow;
					await this.accountDataService.UpdateAccounts(new List<Account> { account }).ConfigureAwait(false);
					break;
				case RemitteeType.ManuallyEntered:
					var manuallyEnteredRemittee = await this.manuallyEnteredRemitteeDataService.GetManuallyEnteredRemittee(remittee.SourceModelObjectId).ConfigureAwait(false);
					// When the store has no entry with this id, a new ManuallyEnteredRemittee is
					// built from the remittee itself. That new object is what gets timestamped and
					// passed to the update call.
					if (manuallyEnteredRemittee == null)
					{
						manuallyEnteredRemittee = new ManuallyEnteredRemittee(remittee);
					}
					manuallyEnteredRemittee.LastUsedInRemittance = DateTime.UtcNow;
					await this.manuallyEnteredRemitteeDataService.UpdateManuallyEnteredRemittees(new List<ManuallyEnteredRemittee> { manuallyEnteredRemittee }).ConfigureAwait(false);
					break;
				case RemitteeType.Template:
					var template = await this.remittanceTemplateDataService.GetTemplateById(remittee.SourceModelObjectId);
					template.LastUsedInRemittance = DateTime.UtcNow;
					await this.remittanceTemplateDataService.UpdateRemittanceTemplates(new List<RemittanceTemplate> { template }).ConfigureAwait(false);
					break;
			}
		}

		/// <summary>
		/// Sources are concatenated in this order: templates, then accounts, then manual entries.
		/// FilterRemittees re-sorts the result, so this order does not reach callers.
		/// </summary>
		private async Task<IList<Remittee>> GetAllRemittees(Account senderAccount)
		{
			var templates = await this.GetRemitteesForTemplates().ConfigureAwait(false);
			var accounts = await this.GetRemitteesForAccount(senderAccount, false).ConfigureAwait(false);
			var manualEntries = await this.GetRemitteesForManuallyEnteredRemittees().ConfigureAwait(false);
			var completeRemittees = new List<Remittee>(templates);
			completeRemittees.AddRange(accounts);
			completeRemittees.AddRange(manualEntries);
			return completeRemittees;
		}

		private async Task<IList<Remittee>> GetRemitteesForTemplates()
		{
			var remittanceTemplates = await this.remittanceTemplateDataService.GetTemplates().ConfigureAwait(false);
			var templates = new List<Remittee>();
			foreach (var remittanceTemplate in remittanceTemplates)
			{
				templates.Add(new Remittee(remittanceTemplate));
			}
			return templates;
		}

		private async Task<IList<Remittee>> GetRemitteesForAccount(Account account, bool loadViewConfigs = false)
		{
			var remittees = new List<Remittee>();
			// If the account is null or has no transfer IBANs, the method returns an empty list
			// without doing any lookups.
			if (account == null || !account.Characteristics.HasIbansForTransfers)
				return remittees;

			foreach (var iban in account.Characteristics.IbansForTransfers)
			{
				// Each IBAN is looked up one at a time. An IBAN that matches no stored account is
				// skipped.
				var acc = await this.accountDataService.GetAccountByIban(iban).ConfigureAwait(false);
				if (acc != null)
				{
					var viewConfig = loadViewConfigs ? await this.accountViewConfigDataService.GetOrCreateAccountViewConfig(acc) : null;
					remittees.Add(new Remittee(acc, viewConfig));
				}
			}

			return remittees;
		}

		private async Task<IList<Remittee>> GetRemitteesForManuallyEnteredRemittees()
		{
			var manuallyEnteredRemittees = await this.manuallyEnteredRemitteeDataService.GetAllManuallyEnteredRemittees().ConfigureAwait(false);
			var remittees = new List<Remittee>();
			foreach (var remittee in manuallyEnteredRemittees)
			{
				remittees.Add(new Remittee(remittee));
			}
			return remittees;
		}

		/// <summary>
		/// Entries are dropped if they are null or have a null DisplayName or SearchMetaDataString,
		/// even when the query is empty. A null or empty query keeps every other entry. For
		/// example, query "bank" keeps an entry whose DisplayName is "Sparkbank". The kept entries
		/// are sorted by Remittee's default ordering.
		/// </summary>
		private Task<IList<Remittee>> FilterRemittees(IList<Remittee> remittees, string query)
		{
			return Task.Run<IList<Remittee>>(() =>
			{
				var filteredRemittees = new List<Remittee>();
				foreach (var remittee in remittees)
				{
					if (remittee?.DisplayName != null && remittee.SearchMetaDataString != null &&
						(string.IsNullOrEmpty(query) || IsPartStringWithCaseIgnored(remittee.DisplayName, query) || IsPartStringWithCaseIgnored(remittee.SearchMetaDataString, query)))
					{
						filteredRemittees.Add(remittee);
					}
				}
				filteredRemittees.Sort();
				return filteredRemittees;
			}
			);
		}

		/// <summary>
		/// Performs an ordinal, case-insensitive substring test, so "Miller" with "ILL" finds index
		/// 1 and returns true. A null or empty wholeString returns false. The caller has already
		/// handled an empty or null query, so part is never empty here.
		/// </summary>
		private static bool IsPartStringWithCaseIgnored(string wholeString, string part)
		{
			if (!string.IsNullOrEmpty(wholeString))
			{
				return wholeString.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
			}
			return false;
		}
	}
}
