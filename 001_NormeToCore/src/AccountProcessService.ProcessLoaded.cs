/*
 * Sorts batch job results by their runtime type and stores them through repositories. The template
 * and pending-order handlers also publish an update message on the messenger once their repository
 * call finishes. ProcessPanelLoaded saves accounts first, then movements, then holdings, and
 * passes the accounts from the same results to the holdings replacement. TransformAccounts applies
 * a loaded view configuration to each account, corrects its office id and saves the accounts that
 * got a configuration.
 */
using System.Collections.Generic;
using DDBAC.Net;
using System;
using System.Threading.Tasks;
using System.Linq;
using DDBAC.Net.Services;

namespace NormeTo.Core {
	public partial class AccountProcessService : AbstractProcessService, IAccountProcessService {
		public async Task ProcessPanelLoaded(IList<IBatchJobResultItem> results) {
			IList<Account> accounts = new List<Account>();
			IList<AccountMovement> movements = new List<AccountMovement>();
			IList<HoldingsEntry> holdings = new List<HoldingsEntry>();
			// Each item goes into at most one list: it is tested as Account, then AccountMovement,
			// then HoldingsEntry, and items of any other type are dropped.
			foreach (IBatchJobResultItem resultItem in results) {
				Account account = resultItem as Account;

				if (account != null) {
					accounts.Add(account);
				} else {
					AccountMovement movement = resultItem as AccountMovement;

					if (movement != null) {
						movements.Add(movement);
					} else {
						HoldingsEntry holding = resultItem as HoldingsEntry;

						if (holding != null) holdings.Add(holding);
					}
				}
			}

			await accountRepository.UpdateAccounts(accounts).ConfigureAwait(false);
			await accountMovementRepository.UpdateAccountMovements(movements).ConfigureAwait(false);
			await holdingsEntryRepository.ReplaceAllHoldingsEntriesForAccounts(accounts, holdings).ConfigureAwait(false);
		}

		public async Task ProcessTemplatesLoaded(IList<IBatchJobResultItem> results, IList<Account> accounts, BankContact bankContact) {
			IList<RemittanceTemplate> templates = new List<RemittanceTemplate>();

			foreach (IBatchJobResultItem resultItem in results) {
				RemittanceTemplate template = resultItem as RemittanceTemplate;

				// Contains relies on RemittanceTemplate equality, so repeated templates are
				// skipped.
				if (template != null && !templates.Contains(template)) {
					int count = accounts.Where(item => item.Id == template.RemitterAccountId).Count();

					// A template is kept only when its RemitterAccountId matches no account Id.
					// For example, with accounts 3 and 5, a template with remitter 7 is kept and
					// one with remitter 5 is dropped.
					if (count == 0) templates.Add(template);
				}
			}

			await remittanceTemplateRepository.ReplaceAllRemittanceTemplatesForBankContact(bankContact, templates).ConfigureAwait(false);

			messenger.Publish<UpdateTemplatesMessage>(new UpdateTemplatesMessage(this));
		}

		public async Task ProcessPendingOrdersLoaded(IList<IBatchJobResultItem> results, BankContact bankContact) {
			IList<PendingOrder> pendingOrders = new List<PendingOrder>();

			foreach (IBatchJobResultItem resultItem in results) {
				PendingOrder pendingOrder = resultItem as PendingOrder;

				if (pendingOrder != null) pendingOrders.Add(pendingOrder);
			}

			await pendingOrderRepository.ReplaceAllPendingOrdersForBankContact(bankContact, pendingOrders).ConfigureAwait(false);

			messenger.Publish<UpdatePendingOrdersMessage>(new UpdatePendingOrdersMessage(this));
		}

		public async Task<List<Account>> TransformAccounts(IList<Account> accounts) {
			List<Account> accountList = new List<Account>();

			foreach (Account account in accounts) {
				IDictionary<string, object> parameters = new Dictionary<string, object>();

				// The parameters carry the account's runtime type name under the key "account".
				parameters.Add("account", account.GetType().Name);

				AccountViewConfig config = await ViewTransformation<AccountViewConfig>.LoadViewTransformation(account.AccountName, account.InternalName, parameters, true).ConfigureAwait(false);

				if (config != null) {
					// OfficeId becomes 0 when there is no office or the reloaded office has Id ≤
					// 0. Otherwise it takes the office's RemoteId. The reload filter matches on
					// the current OfficeId.
					if (account.MyOffice == null) {
						account.OfficeId = 0;
					} else {
						account.MyOffice.Reload((Office x) => { return x.RemoteId == account.OfficeId; });

						if (account.MyOffice.Id <= 0) {
							account.OfficeId = 0;
						} else {
							account.OfficeId = account.MyOffice.RemoteId;
						}
					}

					account.Set(config);

					accountList.Add(account);
				}

				// The office is unloaded for every account, whether or not it got a configuration.
				Account.UnloadMyOffice(account);
			}

			// Only accounts with a configuration are saved and returned, and empty input saves an
			// empty list.
			await accountRepository.UpdateAccounts(accountList).ConfigureAwait(false);

			return accountList;
		}
	}
}
