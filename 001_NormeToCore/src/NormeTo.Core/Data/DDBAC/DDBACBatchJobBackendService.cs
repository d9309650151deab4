using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DDBAC.Net;
using MvvmCross.Platform.Converters;
using Newtonsoft.Json;
using QuasaDex.Log;
using QuasaDex.Misc;
using SQLite;

namespace NormeTo.Core
{
	public partial class DDBACBatchJobBackendService : AbstractDDBACService, IBatchJobBackendService
	{
		private const BACBatchOptions TanBatchJobOptions = (BACBatchOptions)3;

		public async Task<IList<IBatchJobResultItem>> ExecuteBatchJobAsync(Credentials credentials, Dictionary<string, DateTime?> lastSyncDates, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> verificationCodeGetter)
		{
			IList<IBatchJobResultItem> results = new List<IBatchJobResultItem>();
			await ExecuteOperation(credentials, async (contact, security, function) =>
				{
					var job = await CreateTanBatchJobAsync(credentials, contact, TanBatchJobOptions, lastSyncDates).ConfigureAwait(false);
					results = await SendBatchJobAsync(job, contact, security, credentials, verificationCodeGetter).ConfigureAwait(false);
				}, disallowXKOLBBatchJobsOnXKOLBBankContacts: false).ConfigureAwait(false);
			return results;
		}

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
					if (!lastSyncDates.TryGetValue(account.AccountId, out syncDate))
					{
						continue;
					}

					var acc = BACBatchAccount.Create(account, batchOptions, (syncDate == default(DateTime) ? (DateTime?)null : syncDate), null);
					job.Accounts.Add(acc);
				}
			}
			job.Ticket = _bacTicket;
			if (credentials.BankContact.IsDravavanBankContact())
			{
				var teleRelated = await telephoneBankingRelatedDataDataService.GetOrCreateTelephoneBankingRelatedData(credentials.BankContact.Id.Value);
				await xkolbService.AddXKOLBOrderToBatchJob(job, teleRelated.DeviceId, credentials.BankContact.Id.Value);
			}
			return job;
		}
	}
}
