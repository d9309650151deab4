/*
 * Runs three kinds of bank batch job through one shared pattern. Each method calls
 * ExecuteOperation with the caller's credentials, and inside its callback builds a TAN batch job
 * from one batch option and the submitted-transaction map. It then sends that job, passing
 * pRequestTan for challenge handling, and keeps the returned result items. The methods differ only
 * in the option passed to CreateTanBatchJobAsync.
 */
using System;
using System.Collections.Generic;
using QuasaDex;
using System.Threading.Tasks;
using DDBAC.Net;

namespace NormeTo.Core
{
	public partial class DDBACBatchJobBackendService : AbstractDDBACService, IBatchJobBackendService
	{

		public async Task<IList<IBatchJobResultItem>> DispatchStandingOrders (Credentials pCreds, Dictionary<string,DateTime?> pTransactionIdSubmitted, Func<BACContact,string,BACChallengeResponseData,Task<BACSecureString>> pRequestTan)
		{
			// Starts as an empty list, so the caller gets an empty result rather than null if the
			// callback never assigns it.
			IList<IBatchJobResultItem> result = new List<IBatchJobResultItem> ();
			await ExecuteOperation (pCreds, async (bacContact, security, function) => {
				// The job must be created before sending, since SendBatchJobAsync takes it; the
				// option here asks for bank messages.
				var job = await this.CreateTanBatchJobAsync (pCreds, bacContact, BACBatchOptions.DDBAC_BATCH_OPTION_GET_BANK_MESSAGES, pTransactionIdSubmitted).ConfigureAwait(false);
				result = await this.SendBatchJobAsync(job, bacContact, security, pCreds, pRequestTan).ConfigureAwait(false);
			}, false).ConfigureAwait(false);


			return result;
		}

		public async Task<IList<IBatchJobResultItem>> SubmitDispatchStandingOrders (Credentials pCreds, Dictionary<string,DateTime?> pTransactionIdSubmitted, Func<BACContact,string,BACChallengeResponseData,Task<BACSecureString>> pRequestTan)
		{
			IList<IBatchJobResultItem> result = new List<IBatchJobResultItem> ();
			await ExecuteOperation (pCreds, async (bacContact, security, function) => {
				// Same flow, but the option submits standing orders.
				var job = await this.CreateTanBatchJobAsync (pCreds, bacContact, BACBatchOptions.DDBAC_BATCH_OPTION_SUBMIT_STANDING_ORDERS, pTransactionIdSubmitted).ConfigureAwait(false);
				result = await this.SendBatchJobAsync(job, bacContact, security, pCreds, pRequestTan).ConfigureAwait(false);
			}, false).ConfigureAwait(false);

			return result;
		}
		public async Task<IList<IBatchJobResultItem>> DispatchInvoices (Credentials pCreds, Dictionary<string,DateTime?> pTransactionIdSubmitted, Func<BACContact,string,BACChallengeResponseData,Task<BACSecureString>> pRequestTan)
		{
			IList<IBatchJobResultItem> result = new List<IBatchJobResultItem> ();
			await ExecuteOperation (pCreds, async (bacContact, security, function) => {
				// Same flow, with the invoice option selecting the batch content.
				var job = await this.CreateTanBatchJobAsync (pCreds, bacContact, BACBatchOptions.DDBAC_BATCH_OPTION_GET_INVOICES, pTransactionIdSubmitted).ConfigureAwait(false);
				result = await this.SendBatchJobAsync(job, bacContact, security, pCreds, pRequestTan).ConfigureAwait(false);
			}, false).ConfigureAwait(false);



			return result;
		}
	}
}
