/*
 * Runs DDBAC batch jobs to refresh account data from the bank and saves what comes back. Each
 * public Update method reads the active bank contact and builds BACBatchOptions with an
 * instruction and default day windows. It then hands MakeRequestWhithChallenge a delegate that
 * maps the accounts dictionary to a batch job, sends it, and routes the result to StoreOrders or
 * StoreResultContent. Both storers resolve each received batch account to a local Account, first
 * by combined ID, then by IBAN, else a new one built from the batch data. They then write
 * balances, movements, card breakdowns, date orders, standing orders or templates through the
 * account data service. A failure for one account is logged and skipped, so callers can get
 * partial results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DDBAC.Net;
using MvvmCross.Platform;
namespace NormeTo.Core
{
	public partial class DDBACBatchJobBackendService : AbstractDDBACService, IBatchJobBackendService
	{
		// subsystem-identifier for log
		private const string __tag = "DDBACBATCHJOB";

		/// <summary>
		/// Dependencies used only by this partial class; the shared services are passed to
		/// AbstractDDBACService and read here through base members such as _configurationService.
		/// </summary>
		private readonly IAccountDataService _accountDataService;
		private readonly IAccountMovementDataService _accountMovementDataService;
		private readonly IDDBACXKOLBService _ddbacXkolbService;
		private readonly IMobileMenuChangeService _mobileMenuChangeService;
		private readonly ITelephoneBankingRelatedDataDataService _telephoneBankingRelatedDataDataService;
		private readonly ITelephoneBankingTopicsDataService _telephoneBankingTopicsDataService;
		private readonly ITelephoneBankingProcessService _telephoneBankingProcessService;
		private readonly ITelephoneBankingRelatedDataService _telephoneBankingRelatedDataService;
		private readonly ICardManagementDataService _cardManagementDataService;
		private readonly ICardRelatedDataDataService _cardRelatedDataDataService;

		/// <summary>
		/// Takes every collaborator by injection, forwards the common DDBAC services to the base
		/// constructor and keeps the rest in the readonly fields above.
		/// </summary>
		public DDBACBatchJobBackendService(
			IAccountDataService accountDataService,
			IAccountMovementDataService accountMovementDataService,
			IDDBACXKOLBService ddbacXkolbService,
			IConfigurationService configurationService,
			IDDBACContactProcessService ddbacContactProcessService,
			IDDBACSecurityService ddbacSecurityService,
			IReachabilityService reachabilityService,
			IDDBACDialogService ddbacDialogService,
			IDataContainerService dataContainerService,
			ISettingsDataService settingsDataService,
			ISecurityFunctionService securityFunctionService,
			IAppLockService appLockService,
			IMobileMenuChangeService mobileMenuChangeService,
			ITelephoneBankingRelatedDataDataService telephoneBankingRelatedDataDataService,
			ITelephoneBankingTopicsDataService telephoneBankingTopicsDataService,
			ITelephoneBankingProcessService telephoneBankingProcessService,
			ITelephoneBankingRelatedDataService telephoneBankingRelatedDataService,
			ICardManagementDataService cardManagementDataService,
			ICardRelatedDataDataService cardRelatedDataDataService
		) : base(configurationService, ddbacContactProcessService, ddbacSecurityService, reachabilityService, settingsDataService, ddbacDialogService, dataContainerService, securityFunctionService, appLockService)
		{
			_accountDataService = accountDataService;
			_accountMovementDataService = accountMovementDataService;
			_ddbacXkolbService = ddbacXkolbService;
			_telephoneBankingRelatedDataDataService = telephoneBankingRelatedDataDataService;
			_mobileMenuChangeService = mobileMenuChangeService;
			_telephoneBankingTopicsDataService = telephoneBankingTopicsDataService;
			_telephoneBankingProcessService = telephoneBankingProcessService;
			_telephoneBankingRelatedDataService = telephoneBankingRelatedDataService;
			_cardManagementDataService = cardManagementDataService;
			_cardRelatedDataDataService = cardRelatedDataDataService;
		}

		/// <summary>
		/// connects to DDBAC to retrieve new balances, statements and orders from the server.
		/// valid credentials must exist before calling this method and the accounts dictionary must be filled with
		/// at least one entry.
		/// </summary>
		/// <param name="credentials">The credentials.</param>
		/// <param name="challengeResponseCallback">A provider for Challenge/Response procedures.</param>
		/// <param name="accounts">Use this to define which accounts to update and what dates to use when requesting statements.</param>
		/// <param name="updateBPD">If true the bpd (bank parameter data) will be updated as well</param>
		/// <returns>The list of updates that have been requested.</returns>
		public async Task<IList<IBatchJobResultItem>> UpdateAccountsStatementsAndOrdersWithCredentials(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, Dictionary<string, DateTime?> accounts, bool updateBPD = false)
		{
			// Logging and the credential check run before any request is built, so an invalid
			// state stops the call before the bank is contacted.
			this.LogMethodCall();
			this.AssertValidCredentials();
			// The fourth argument is passed as a fixed false and updateBPD is forwarded unchanged
			// to the overload that does the work.
			return await UpdateAccountsStatementsAndOrders(credentials, challengeResponseCallback, accounts, false, updateBPD);
		}

		public async Task<IList<IBatchJobResultItem>> UpdateTemplates(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, Dictionary<string, DateTime?> accounts)
		{
			// The body runs in Task.Factory.StartNew and returns a Task of the request task; the
			// Unwrap at the end flattens this so callers await the stored results, not the inner
			// task.
			return await Task.Factory.StartNew(() =>
			{
				// Runs before the request, so every account is marked disabled for card even when
				// the request later fails.
				_accountDataService.MarkAllAccountsAsDisabledForCard();

				var contact = _configurationService.ActiveBankContact;

				// Balance window is 3 days, orders window is TimeSpan.FromDays(112).Days = 112,
				// and statement window is 28 * 6 = 168 days.
				var batchOptions = new BACBatchOptions()
				{
					CustomerID = credentials.CustomerId,
					Instructions = BACBatchInstructions.UpdateTemplateBalanceStatementsAndOrders,
					DefaultBalanceDays = 3,
					DefaultOrdersDays = TimeSpan.FromDays(28 * 4).Days,
					DefaultStatementDays = 28 * 6,
				};

				// The request is passed as a lambda, so nothing is sent until
				// MakeRequestWhithChallenge invokes it. The continuation reads t.Result, so a
				// faulted request rethrows inside StoreOrders' task rather than storing anything.
				return MakeRequestWhithChallenge(
					contact,
					challengeResponseCallback,
					() => this
					.RequestBatchJobForAccounts(credentials, contact, batchOptions, accounts)
	                .ContinueWith(t => this.StoreOrders(t.Result, credentials)).Unwrap()
				);
			}).Unwrap();
		}

		/// <summary>
		/// Updates the orders for account.
		/// </summary>
		/// <returns>The orders for account.</returns>
		/// <param name="credentials">Credentials.</param>
		/// <param name="challengeResponseCallback">Challenge response callback.</param>
		/// <param name="accounts">Accounts.</param>
		public async Task<IList<IBatchJobResultItem>> UpdateOrdersForAccount(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, Dictionary<string, DateTime?> accounts)
		{
			// Only the active contact is used, so the accounts passed in are expected to belong to
			// that bank.
			var contact = _configurationService.ActiveBankContact;

			var batchOptions = new BACBatchOptions()
			{
				CustomerID = credentials.CustomerId,
				Instructions = BACBatchInstructions.UpdateOrders,
				DefaultOrdersDays = TimeSpan.FromDays(30).Days * 4,
			};

			// Results go to StoreOrders, so only order data is persisted and returned, even when
			// the bank sends other transaction types.
			return await MakeRequestWhithChallenge(
					contact,
					challengeResponseCallback,
				    () => RequestBatchJobForAccounts(credentials, contact, batchOptions, accounts)
				        .ContinueWith(t => this.StoreOrders(t.Result, credentials)).Unwrap()
			);
		}

		/// <summary>
		/// Updates the balance statements and orders for account.
		/// </summary>
		/// <returns>The balance statements and orders for account.</returns>
		/// <param name="credentials">Credentials.</param>
		/// <param name="challengeResponseCallback">Challenge response callback.</param>
		/// <param name="accounts">Accounts.</param>
		public async Task<IList<IBatchJobResultItem>> UpdateBalanceStatementsAndOrdersForAccount(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, Dictionary<string, DateTime?> accounts)
		{
			var contact = _configurationService.ActiveBankContact;

			// Same windows as UpdateTemplates (112 days of orders, 168 of statements, 3 of
			// balance), but without marking accounts disabled for card and without the StartNew
			// wrapper.
			var batchOptions = new BACBatchOptions()
			{
				CustomerID = credentials.CustomerId,
				Instructions = BACBatchInstructions.UpdateBalanceStatementsAndOrders,
				DefaultOrdersDays = 28 * 4,
				DefaultStatementDays = 28 * 6,
				DefaultBalanceDays = 3
			};

			// Routed to StoreOrders, so balances and statements in this job's response are not
			// written by this path; only the first orders transaction per account is stored.
			return await MakeRequestWhithChallenge(
					contact,
				    challengeResponseCallback,
				    () => RequestBatchJobForAccounts(credentials, contact, batchOptions, accounts)
				        .ContinueWith(t => this.StoreOrders(t.Result, credentials)).Unwrap()
			);
		}

		public async Task<IList<IBatchJobResultItem>> UpdateBalanceAndStatementsForAccount(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, Dictionary<string, DateTime?> accounts)
		{
			var contact = _configurationService.ActiveBankContact;

			// No orders window is set, because the UpdateBalanceAndStatements instruction does not
			// ask for orders.
			var batchOptions = new BACBatchOptions()
			{
				CustomerID = credentials.CustomerId,
				Instructions = BACBatchInstructions.UpdateBalanceAndStatements,
				DefaultStatementDays = 28 * 6,
				DefaultBalanceDays = 3
			};

			// Routed to StoreResultContent, which handles balance, statement and sales-information
			// transactions; null is passed for the security argument.
			return await MakeRequestWhithChallenge(
				contact,
				challengeResponseCallback,
				() => RequestBatchJobForAccounts(credentials, contact, batchOptions, accounts)
					.ContinueWith(t => this.StoreResultContent(t.Result, contact, null, credentials, challengeResponseCallback)).Unwrap()
			);
		}

		/// <summary>
		/// Updates the Balances and Statements of given accounts
		/// </summary>
		/// <returns>The balances and statements for transfer.</returns>
		/// <param name="credentials">Credentials.</param>
		/// <param name="challengeResponseCallback">Challenge response callback.</param>
		/// <param name="accounts">Accounts.</param>
		public async Task<IList<IBatchJobResultItem>> UpdateBalancesAndStatementsForTransfer(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, Dictionary<string, DateTime?> accounts)
		{
			var contact = _configurationService.ActiveBankContact;

			// Same instruction as UpdateBalanceAndStatementsForAccount, but the statement window
			// is 28 * 5 = 140 days instead of 168.
			var batchOptions = new BACBatchOptions()
			{
				CustomerID = credentials.CustomerId,
				Instructions = BACBatchInstructions.UpdateBalanceAndStatements,
				DefaultBalanceDays = 3,
				DefaultStatementDays = 28 * 5
			};

			return await MakeRequestWhithChallenge(
				contact,
				challengeResponseCallback,
				() => RequestBatchJobForAccounts(credentials, contact, batchOptions, accounts)
					.ContinueWith(t => this.StoreResultContent(t.Result, contact, null, credentials, challengeResponseCallback)).Unwrap()
			);
		}

		/// <summary>
		/// Builds the batch job from the dictionary keys, using each key's date as the start date
		/// for its statements, then sends it through RequestAccountUpdate.
		/// </summary>
		private async Task<BACBatchJob> RequestBatchJobForAccounts(Credentials credentials, BACContact bankContact, BACBatchOptions batchOptions, Dictionary<string, DateTime?> accounts)
		{
			var batchJob = BACBatchJobMapping.MapBatchJobFromCredentials(credentials, bankContact, batchOptions, accounts.Keys, (k) =>
			{
				// The lookup reads only keys enumerated from the same dictionary, so it cannot
				// miss; a null value leaves the date choice to the mapping and the option
				// defaults.
				return accounts[k];
			});

			return await RequestAccountUpdate(batchJob);
		}

		private async Task<IList<IBatchJobResultItem>> StoreResultContent(BACBatchJob batchJob, BACContact bankContact, IBACSecurity bacSecurity, Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
		{
			// Duplicate template transactions are stripped before any account is processed, so
			// later loops see at most the first template download.
			this.RemoveRepeatedTemplatesTransactions(batchJob);

			this.LogMethodCall();

			this.LogInfo("{0} accounts received with balance and statements for bank: {1}", batchJob.Accounts.Count, bankContact.Name);

			// Accounts are handled one at a time in batch order, and each account's items are
			// added only after its store call succeeds.
			var results = new List<IBatchJobResultItem>();
			foreach (var batchAccount in batchJob.Accounts)
			{
				try
				{
					this.LogInfo("Account {0} recieved.", batchAccount.Account.SecurityName);

					// Index 0 is always passed, so an unmatched account with no product name is
					// named "#0".
					var account = await GetAccountWithBatchAccount(batchAccount, 0);
					var items = await this.AddTransactionsForAccount(account, batchAccount);
					// Persists the account together with its statement items before the items are
					// counted as results.
					_accountDataService.StoreWithAccountWithStatements(items);
					results.AddRange(items);
				}
				catch (Exception ex)
				{
					this.LogError(ex.Message);
				}
			}

			return results;
		}

		/// <summary>
		/// The templatesFound flag is shared across all accounts, so only the first template
		/// transaction in the whole job is kept. For example, with accounts A and B each holding
		/// one template transaction, A's is kept and B's is removed.
		/// </summary>
		private void RemoveRepeatedTemplatesTransactions(BACBatchJob batchJob)
		{
			var templatesFound = false;
			foreach (var batchAccount in batchJob.Accounts)
			{
				BACBatchTransaction repeatedTransaction = null;
				foreach (var transaction in batchAccount.Transactions)
				{
					if (transaction.IsTemplatesRetrievalTransaction())
					{
						if (templatesFound)
						{
							repeatedTransaction = transaction;
							// Breaking here means at most one repeated transaction is removed per
							// account, which also avoids changing the collection while it is being
							// enumerated.
							break;
						}
						templatesFound = true;
					}
				}

				if (repeatedTransaction != null)
				{
					// The removal happens after the inner loop ends, because removing inside the
					// foreach would invalidate its enumerator.
					batchAccount.Transactions.Remove(repeatedTransaction);
				}
			}
		}

		private async Task<IList<IBatchJobResultItem>> StoreOrders(BACBatchJob batchJob, Credentials credentials)
		{
			// Reads the active contact again rather than taking it as a parameter, so it has to be
			// the same contact the request used.
			var bankContact = _configurationService.ActiveBankContact;

			this.LogMethodCall();

			this.LogInfo("{0} accounts received with orders for bank: {1}", batchJob.Accounts.Count, bankContact.Name);

			var results = new List<IBatchJobResultItem>();
			foreach (var batchAccount in batchJob.Accounts)
			{
				try
				{
					this.LogInfo("Account {0} received.", batchAccount.Account.SecurityName);

					// Resolving the account can already write batch data to an existing account,
					// even when it turns out to have no orders.
					var account = await GetAccountWithBatchAccount(batchAccount, 0);

					// Only the first transaction carrying Orders is used; accounts with none add
					// nothing to the results.
					var batchTransaction = batchAccount.Transactions.FirstOrDefault(transaction => transaction.Orders != null);
					if (batchTransaction != null)
					{
						var items = this.StoreOrdersForAccount(bankContact, account, batchTransaction.Orders);
						// Saves the account after its orders are stored so that the order
						// collections and update timestamps are persisted together.
						_accountDataService.StoreOrders(account);
						results.AddRange(items);
					}
				}
				catch (Exception ex)
				{
					this.LogError(ex.Message);
				}
			}

			return results;
		}

		/// <summary>
		/// Looks up by combined account ID first and falls back to IBAN, so an account whose ID
		/// format changed is still matched.
		/// </summary>
		private async Task<Account> GetAccountWithBatchAccount(BACBatchAccount batchAccount, int accountIndex)
		{
			var account = _accountDataService.FindByAccountId(batchAccount.Account.CombinedAccountID());
			if (account == null)
			{
				account = _accountDataService.FindByIBAN(batchAccount.Account.IBAN);
			}

			if (account == null)
			{
				this.LogInfo("Account >{0}|{1}< not found. Adding it from batch account!", batchAccount.Account.ID, batchAccount.Account.KTV.ToString());

				// A new account comes from AsAccount and is not stored here; callers persist it
				// through later store calls.
				account = batchAccount.AsAccount();
				// A blank or whitespace product name falls back to "#" plus the index, for example
				// "#0".
				account.Name = string.IsNullOrWhiteSpace(batchAccount.Account.ProductName) ? string.Format("#{0}", accountIndex) : batchAccount.Account.ProductName;
			}
			else
			{
				// Existing accounts get the country code from the batch data before
				// StoreWithBatchAccount writes the remaining batch fields.
				account.BankCountryCode = batchAccount.Account.BankID.CountryCodeStr;
				this._accountDataService.StoreWithBatchAccount(account, batchAccount);
			}

			return account;
		}

		private IList<IBatchJobResultItem> StoreOrdersForAccount(BankContact bankContact, Account account, BACBatchTransactionOrders orders)
		{
			// Checks run in the order date orders, standing orders, templates; the first match
			// wins and unmatched order types give an empty list.
			if (orders.AreDateOrders())
			{
				Mvx.TaggedTrace(__tag, "Received {0} date-orders", orders.Orders.Count);
				return StoreDateOrders(bankContact, account, orders);
			}

			if (orders.AreStandingOrders())
			{
				Mvx.TaggedTrace(__tag, "Received {0} standing-orders", orders.Orders.Count);
				return StoreStandingOrders(bankContact, account, orders);
			}

			if (orders.AreTemplates())
			{
				Mvx.TaggedTrace(__tag, "Received {0} templates", orders.Orders.Count);
				return this.StoreTemplates(bankContact, account, orders);
			}
			return new List<IBatchJobResultItem>();
		}

		private IList<IBatchJobResultItem> StoreTemplates(BankContact bankContact, Account account, BACBatchTransactionOrders orders)
		{
			// The last-update timestamp is written before the orders are mapped, so it changes
			// even when every template fails to map.
			this._accountDataService.StoreLastTemplatesUpdateWithAccount(account);
			// Each BACOrder becomes an OrderModel bound to this account and contact through
			// SelectCatchingExceptions.
			var templates = orders.Orders.SelectCatchingExceptions<BACOrder, OrderModel>((BACOrder order) => order.CompleteTemplateOrderModel(account, bankContact));
			this._accountDataService.StoreTemplates(account, templates);
			var templatesJobResultItem = new TemplatesJobResultItem();
			templatesJobResultItem.Account = account;
			templatesJobResultItem.Orders = templates;
			var results = new List<IBatchJobResultItem>();
			results.Add(templatesJobResultItem);
			return results;
		}

		private IList<IBatchJobResultItem> StoreStandingOrders(BankContact bankContact, Account account, BACBatchTransactionOrders orders)
		{
			this._accountDataService.StoreLastStandingOrdersUpdateWithAccount(account);
			var source = orders.Orders.SelectCatchingExceptions((BACOrder order) => order.CompleteStandingOrderModel(account, bankContact));
			// Finds the bank's BPD account with the same country code and bank code as this
			// account; its segments give the allowed scheduling options.
			var options = this.GetStandingOrderOptions(bankContact.MainBPDAccounts.FirstOrDefault((BACAccount bpdAccount) => account.BankCountryCode.Equals(bpdAccount.BankID.CountryCodeStr) && account.BankCode.Equals(bpdAccount.BankID.BankCode)));
			this._accountDataService.StoreStandingOrders(account, source);
			var standingOrderJobResultItem = new StandingOrderJobResultItem();
			standingOrderJobResultItem.Options = options;
			standingOrderJobResultItem.Account = account;
			// The mapped sequence is materialised here for the result, after the same sequence was
			// handed to StoreStandingOrders.
			standingOrderJobResultItem.Orders = source.ToList<StandingOrderModel>();
			var list = new List<IBatchJobResultItem>();
			list.Add(standingOrderJobResultItem);
			return list;
		}

		/// <summary>
		/// Gets the options for standing orders.
		/// </summary>
		/// <returns>The standing order options.</returns>
		/// <param name="account">Account.</param>
		private StandingOrderOptions GetStandingOrderOptions(BACAccount account)
		{
			// Finds the best BPD segment for the SEPA standing-order job; without one, default
			// options are returned.
			var segment = account.FindOptimalBPDSegment(DDBAC.Net.FinTS.SEPA.SetupSEPAStandingOrder.Parameter.HBCICode);
			if (segment == null)
			{
				return new StandingOrderOptions();
			}

			var parameter = new DDBAC.Net.FinTS.SEPA.SetupSEPAStandingOrder.Parameter(segment).Param;
			if (parameter == null)
			{
				return new StandingOrderOptions();
			}

			// Missing lead times become 0. The null check is repeated here even though a null
			// parameter has already returned.
			var minLeadTime = parameter != null && parameter.Min_LeadTime.HasValue ? parameter.Min_LeadTime.Value : 0;
			var maxLeadTime = parameter != null && parameter.Max_LeadTime.HasValue ? parameter.Max_LeadTime.Value : 0;

			// Weekday and month-day lists and the period lengths come straight from the bank
			// parameters.
			return new StandingOrderOptions(parameter.Week_Days_Available, parameter.Month_Days_Available, parameter.PeriodLen_InWeeks, parameter.PeriodLen_InMonths, minLeadTime, maxLeadTime);
		}

		private IList<IBatchJobResultItem> StoreDateOrders(BankContact bankContact, Account account, BACBatchTransactionOrders orders)
		{
			this._accountDataService.StoreLastDateOrdersUpdateWithAccount(account);
			var source = orders.Orders.SelectCatchingExceptions((BACOrder order) => order.CompleteDateOrderModel(account, bankContact));
			// Uses the same BPD account match as standing orders, by country code and bank code.
			var options = this.GetDateOrderOptions(bankContact.MainBPDAccounts.FirstOrDefault((BACAccount bpdAccount) => account.BankCountryCode.Equals(bpdAccount.BankID.CountryCodeStr) && account.BankCode.Equals(bpdAccount.BankID.BankCode)));
			this._accountDataService.StoreDateOrders(account, source);
			return new List<IBatchJobResultItem>
	        {
	            new DateOrderJobResultItem
	            {
	                Account = account,
	                Orders = source.ToList<DateOrderModel>(),
	                Options = options
	            }
	        };
		}

		/// <summary>
		/// Gets the options for date orders.
		/// </summary>
		/// <returns>The order options.</returns>
		/// <param name="account">Account.</param>
		private DateOrderOptions GetDateOrderOptions(BACAccount account)
		{
			// Uses the postdated SEPA single-transfer segment. Without a segment, or when its
			// parameter is null, both lead times come back as 0.
			var segment = account.FindOptimalBPDSegment(DDBAC.Net.FinTS.SEPA.SubmitPostdatedSEPASingRemitt.Parameter.HBCICode);
			if (segment == null)
			{
				return new DateOrderOptions();
			}

			var parameter = new DDBAC.Net.FinTS.SEPA.SubmitPostdatedSEPASingRemitt.Parameter(segment).SubmitPostdatedSEPASingRemitt_Param;
			var minLeadTime = parameter?.Min_LeadTime ?? 0;
			int maxLeadTime;

			if (parameter != null && parameter.Max_LeadTime.HasValue)
			{
				maxLeadTime = parameter.Max_LeadTime.Value;
			}
			else
			{
				maxLeadTime = 0;
			}

			return new DateOrderOptions(minLeadTime, maxLeadTime);
		}

		/// <summary>
		/// Goes through the transactions in order and sends each kind to its store: balance,
		/// statements, or card sales information. Statement movements are gathered across every
		/// statement transaction and saved once at the end.
		/// </summary>
		private async Task<IList<IBatchJobResultItem>> AddTransactionsForAccount(Account account, BACBatchAccount batchAccount)
		{
			var list = new List<AccountMovement>();

			int index = 0;
			foreach (var transaction in batchAccount.Transactions)
			{
				if (transaction.IsBalanceRetrievalTransaction())
				{
					this.LogInfo("account balance will be updated.");
					_accountDataService.StoreWithBATBatchAccount(account, batchAccount, transaction);
				}
				else if (transaction.IsStatementRetrievalTransaction())
				{
					var growList = await CreateAccountMovementsFromTransaction(account, transaction as BACBatchTransactionStatement);

					this.LogInfo("{0} account movements will be updated.", growList.Count);

					list.AddRange(growList);
					// Distinct is given an ID-equality comparer, so movements with the same ID
					// from overlapping statement transactions are merged before saving.
					list = list.Distinct((x1, x2) =>
					{
						return x1.ID.Equals(x2.ID);
					}).ToList();
				}
				else if (transaction.IsSalesInformationRetrievalTransaction())
				{
					this.LogInfo("movements breakdown will be updated.");

					// Credit card information is mapped into a breakdown and stored against the
					// account right away, not collected like movements.
					var breakdown = Mapping.Map(transaction.CreditCardInformations);

					// Save to database
					this._accountDataService.StoreBreakdown(account, breakdown);
				}

				index++;
				// Progress is reported after every transaction, whatever its kind; with 3
				// transactions the calls pass 1, 2 and 3 against a total of 3.
				this.NotifyAccountUpdateProcessed(this._configurationService.CurrentBankCode, account, index, batchAccount.Transactions.Count);
			}

			// All movements are stored in one call after the loop, so an exception thrown earlier
			// in the loop means none are saved.
			this._accountDataService.StoreAccountMovements(account, list);

			return new List<IBatchJobResultItem>
	        {
	            new AccountWithStatementsJobResultItem
	            {
	                // The returned movements are sorted by SaveKey in descending order; the list
	                // passed to storage stays in merge order.
	                Account = account,
	                AccountMovements = list.OrderByDescending(x => x.SaveKey).ToList()
	            }
	        };
		}

		private async Task<IList<AccountMovement>> CreateAccountMovementsFromTransaction(Account account, BACBatchTransactionStatement transaction)
		{
			var movements = new List<AccountMovement>();
			var movementCount = 0;

			var index = 0;
			// An empty or missing statement list only causes warnings, plus the bank's return
			// message if there is one, and an empty result.
			if ((transaction.Statements == null || transaction.Statements.Count == 0))
			{
				this.LogWarning("!!! NO STATEMENTS FOUND ON: " + transaction.JobTaskID);
				if (!string.IsNullOrEmpty(transaction.ReturnMessage))
				{
					this.LogWarning("--> the job transaction had a return message: " + transaction.ReturnMessage);
				}
			}
			else
			{
				this.LogInfo("*** add >{0}< statements", transaction.Statements.Count);
			}

			if (transaction.Statements != null)
			{
				foreach (var statement in transaction.Statements)
				{
					// Movements whose Status is "S" are left out before mapping.
					var filteredMovements = statement.Movements.Where(x => x.Status != "S");
					foreach (var movement in filteredMovements)
					{
						try
						{
							// Each movement is mapped on its own, so a movement that fails to map
							// is logged and dropped while the others are kept.
							var accountMovement = Mapping.Map(account, movement);
							movements.Add(accountMovement);
							movementCount++;
						}
						catch (Exception ex)
						{
							// ignore invalid movements!
							this.LogError(ex.Message);
						}
					}

					// Progress is traced after statements 0, 5, 10 and so on, with the running
					// count of movements mapped so far.
					if (index % 5 == 0)
						MvvmCross.Platform.Mvx.Trace("StatementProcess: {0} movements processed", movementCount);

					index++;
				}
			}

			return movements;
		}
	}
}
