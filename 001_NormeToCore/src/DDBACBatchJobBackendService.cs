/*
 * Runs bank synchronisation batch jobs for one set of credentials: every public Update method
 * forwards to ExecuteBatchJobAsync, which runs inside the base class's ExecuteOperation, builds a
 * job with CreateTanBatchJobAsync, and sends it through SendBatchJobAsync. The job covers only the
 * accounts named in the sync-date dictionary and may get an extra XKOLB order. Helpers also map
 * order segments to result lists and read standing-order and dated-order limits from the account's
 * BPD segments. Most injected services are only stored here and passed to the base constructor.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DDBAC.Net;
using MvvmCross.Platform.Converters;
using Newtonsoft.Json;
using QuasaDex.Misc;
using SQLite;

namespace NormeTo.Core
{
	public partial class DDBACBatchJobBackendService : AbstractDDBACService, IBatchJobBackendService
	{
		/// <summary>
		/// Batch options used for every job this class builds.
		/// </summary>
		private const BACBatchOptions TanBatchJobOptions = (BACBatchOptions)3;

		private readonly IAccountDataService accountDataService;
		private readonly IAccountMovementDataService accountMovementDataService;
		private readonly IDDBACXKOLBService xkolbService;
		private readonly IMobileMenuChangeService mobileMenuChangeService;
		private readonly ITelephoneBankingRelatedDataDataService telephoneBankingRelatedDataDataService;
		private readonly ITelephoneBankingTopicsDataService telephoneBankingTopicsDataService;
		private readonly ITelephoneBankingRelatedDataService telephoneBankingRelatedDataService;
		private readonly ICardManagementDataService cardManagementDataService;
		private readonly ICardRelatedDataDataService cardRelatedDataDataService;

		public DDBACBatchJobBackendService(
			IAccountDataService accountDataService,
			IAccountMovementDataService accountMovementDataService,
			IDDBACXKOLBService xkolbService,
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
			ITelephoneBankingRelatedDataService telephoneBankingRelatedDataService,
			ICardManagementDataService cardManagementDataService,
			ICardRelatedDataDataService cardRelatedDataDataService)
			: base(configurationService, ddbacContactProcessService, ddbacSecurityService, reachabilityService, settingsDataService, ddbacDialogService, dataContainerService, securityFunctionService, appLockService)
		{
			this.accountDataService = accountDataService;
			this.accountMovementDataService = accountMovementDataService;
			this.xkolbService = xkolbService;
			this.mobileMenuChangeService = mobileMenuChangeService;
			this.telephoneBankingRelatedDataDataService = telephoneBankingRelatedDataDataService;
			this.telephoneBankingTopicsDataService = telephoneBankingTopicsDataService;
			this.telephoneBankingRelatedDataService = telephoneBankingRelatedDataService;
			this.cardManagementDataService = cardManagementDataService;
			this.cardRelatedDataDataService = cardRelatedDataDataService;
		}

		/// <summary>
		/// Like the other Update methods below, this ignores its specific purpose and runs the same
		/// batch job; updateBPD is not read.
		/// </summary>
		public Task<IList<IBatchJobResultItem>> UpdateAccountsStatementsAndOrdersWithCredentials(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, Dictionary<string, DateTime?> accounts, bool updateBPD = false)
		{
			return ExecuteBatchJobAsync(credentials, accounts, challengeResponseCallback);
		}

		public Task<IList<IBatchJobResultItem>> UpdateTemplates(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, Dictionary<string, DateTime?> accounts)
		{
			return ExecuteBatchJobAsync(credentials, accounts, challengeResponseCallback);
		}

		public Task<IList<IBatchJobResultItem>> UpdateOrdersForAccount(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, Dictionary<string, DateTime?> accounts)
		{
			return ExecuteBatchJobAsync(credentials, accounts, challengeResponseCallback);
		}

		public Task<IList<IBatchJobResultItem>> UpdateBalanceStatementsAndOrdersForAccount(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, Dictionary<string, DateTime?> accounts)
		{
			return ExecuteBatchJobAsync(credentials, accounts, challengeResponseCallback);
		}

		public Task<IList<IBatchJobResultItem>> UpdateBalanceAndStatementsForAccount(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, Dictionary<string, DateTime?> accounts)
		{
			return ExecuteBatchJobAsync(credentials, accounts, challengeResponseCallback);
		}

		public Task<IList<IBatchJobResultItem>> UpdateBalancesAndStatementsForTransfer(Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, Dictionary<string, DateTime?> accounts)
		{
			return ExecuteBatchJobAsync(credentials, accounts, challengeResponseCallback);
		}

		/// <summary>
		/// Delegates to the base overload that takes an already built job and a resolved contact
		/// and security.
		/// </summary>
		private Task<IList<IBatchJobResultItem>> SendBatchJobAsync(BACBatchJob job, BACContact contact, IBACSecurity security, Credentials credentials, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
		{
			return ExecuteBatchJobAsync(contact, credentials, security, job, challengeResponseCallback);
		}

		/// <summary>
		/// Chooses the result parser from the order segment type: HKCDB goes to standing orders,
		/// HKCVB to remittance templates, and any other type goes to pending orders. A null
		/// OrderSegment also falls to pending orders.
		/// </summary>
		private IList<IBatchJobResultItem> GetOrderResults(BankContact bankContact, Account account, BACBatchTransactionOrders orders)
		{
			switch (orders.OrderSegment?.Type)
			{
				case "HKCDB":
					return GetStandingOrderInformationFromJob(bankContact, account, orders);
				case "HKCVB":
					return GetRemittanceTemplateInformationFromJob(bankContact, account, orders);
				default:
					return GetPendingOrderInformationFromJob(bankContact, account, orders);
			}
		}

		/// <summary>
		/// Builds standing-order limits from the best matching BPD segment for the SEPA standing
		/// order code. If there is no segment or no parameter block, it returns default options
		/// instead of failing.
		/// </summary>
		private StandingOrderOptions ConvertStandingOrders(BACAccount account)
		{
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

			// A missing lead time becomes 0, so a bank that gives only a minimum of 2 yields
			// limits of 2 and 0.
			var minLeadTime = parameter != null && parameter.Min_LeadTime.HasValue ? parameter.Min_LeadTime.Value : 0;
			var maxLeadTime = parameter != null && parameter.Max_LeadTime.HasValue ? parameter.Max_LeadTime.Value : 0;

			return new StandingOrderOptions(parameter.Week_Days_Available, parameter.Month_Days_Available, parameter.PeriodLen_InWeeks, parameter.PeriodLen_InMonths, minLeadTime, maxLeadTime);
		}

		/// <summary>
		/// Like ConvertStandingOrders, but for post-dated single remittances. It returns defaults
		/// when the segment is missing, and 0 for each absent lead time or when the whole parameter
		/// is null.
		/// </summary>
		private DateOrderOptions ConvertDateOrders(BACAccount account)
		{
			var segment = account.FindOptimalBPDSegment(DDBAC.Net.FinTS.SEPA.SubmitPostdatedSEPASingRemitt.Parameter.HBCICode);
			if (segment == null)
			{
				return new DateOrderOptions();
			}

			var parameter = new DDBAC.Net.FinTS.SEPA.SubmitPostdatedSEPASingRemitt.Parameter(segment).SubmitPostdatedSEPASingRemitt_Param;

			return new DateOrderOptions(parameter?.Min_LeadTime ?? 0, parameter?.Max_LeadTime ?? 0);
		}

		/// <summary>
		/// The result starts as an empty list, so if the operation callback never assigns it,
		/// callers get an empty list rather than null.
		/// </summary>
		public async Task<IList<IBatchJobResultItem>> ExecuteBatchJobAsync(Credentials credentials, Dictionary<string, DateTime?> lastSyncDates, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> verificationCodeGetter)
		{
			IList<IBatchJobResultItem> results = new List<IBatchJobResultItem>();
			// Job creation and sending both happen inside the callback, because the contact and
			// security objects are only available there.
			await ExecuteOperation(credentials, async (contact, security, function) =>
				{
					var job = await CreateTanBatchJobAsync(credentials, contact, TanBatchJobOptions, lastSyncDates).ConfigureAwait(false);
					results = await SendBatchJobAsync(job, contact, security, credentials, verificationCodeGetter).ConfigureAwait(false);
				}, waitForLock: false).ConfigureAwait(false);
			return results;
		}

		/// <summary>
		/// Builds the batch job. A null dictionary lets BACBatchJob.Create decide the accounts.
		/// Otherwise, only contact accounts whose AccountId is a key in the dictionary are added,
		/// each with its own start date.
		/// </summary>
		private async Task<BACBatchJob> CreateTanBatchJobAsync(Credentials credentials, BACContact contact, BACBatchOptions batchOptions, Dictionary<string, DateTime?> lastSyncDates)
		{
			BACBatchJob job;
			if (lastSyncDates == null)
			{
				job = BACBatchJob.Create(contact, batchOptions, null, null);
			}
			else
			{
				job = new BACBatchJob(contact);
				job.Options = batchOptions;
				foreach (BACAccount account in contact.Accounts)
				{
					DateTime? syncDate;
					// Accounts without an entry are skipped, so an empty dictionary gives a job
					// with no accounts.
					if (!lastSyncDates.TryGetValue(account.AccountId, out syncDate))
					{
						continue;
					}

					// A sync date equal to default(DateTime) is treated like null. For example, an
					// entry of DateTime.MinValue and an entry of null both create the account with
					// no start date.
					var acc = BACBatchAccount.Create(account, batchOptions, (syncDate == default(DateTime) ? null : syncDate), null);
					job.Accounts.Add(acc);
				}
			}
			// Attaches the ticket kept by the base class to the job before it is sent.
			job.Ticket = _bacTicket;
			// For these contacts the job also carries an XKOLB order, using the device id from the
			// telephone-banking data. That data is created first if it does not exist.
			// BankContact.Id must have a value here, or .Value throws.
			if (credentials.BankContact.IsDravavanBankContact())
			{
				var teleRelated = await telephoneBankingRelatedDataDataService.GetOrCreateTelephoneBankingRelatedData(credentials.BankContact.Id.Value);
				await xkolbService.AddXKOLBOrderToBatchJob(job, teleRelated.DeviceId, credentials.BankContact.Id.Value);
			}
			return job;
		}
	}
}
