/*
 * Runs a batch job for a bank contact on a background task by handing it to the dialog service,
 * then loads the job's results. Listed exception types pass through unchanged, and any other is
 * logged and wrapped in UnexpectedBackendException. Afterwards, whether or not the call threw, the
 * returned message's status codes are checked for a desynced bank contact.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DDBAC.Net;
using MvvmCross.Platform;
using DDBAC.Net.Services;

namespace NormeTo.Core
{
	public partial class DDBACBatchJobBackendService : AbstractDDBACService, IBatchJobBackendService
	{
		#region IBatchJobBackendService implementation

		public async Task<IList<IBatchJobResultItem>> ExecuteBatchJobAsync(BACContact bacContact, Credentials credentials, IBACSecurity bacSecurity, BACBatchJob job, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> ddbacChallengeHandler)
		{

			return await Task.Run(async () =>
				{
					bool wasLastTransactionSuccessful = false;
					string customerId = null;
					BACMessage bacMessage = null;

					try
					{
						// Only the first account supplies the customer ID; with no accounts it
						// stays null.
						var dravavanAccount = bacContact.Accounts.FirstOrDefault();
						customerId = dravavanAccount != null ? dravavanAccount.CustomerID : null;

						// The per-transaction callback is empty, so no progress is reported from
						// here.
						var batchJobResult = await _ddbacDialogService.ExecuteBatchJob(credentials.BankContact.Id.Value, bacContact, credentials.BankContact.GetBankContactDisplayString(), customerId, bacSecurity, job, (BACBatchTransaction transaction) => { }, ddbacChallengeHandler);

						wasLastTransactionSuccessful = batchJobResult.WasLastTransactionSuccessful;
						bacMessage = batchJobResult.BACMessage;
					}
					catch (RdhBankContactOutOfSyncException)
					{
						throw;
					}
					catch (BackendErrorException)
					{
						throw;
					}
					catch (BackendWarningException)
					{
						throw;
					}
					catch (ChallengeResponseCancelledException)
					{
						throw;
					}
					catch (ChallengeResponseSuspendedException)
					{
						throw;
					}
					catch (Exception exception)
					{
						Mvx.TaggedError("ERROR", "Failed to execute batch-job for bank-contact with id '{0}'.", credentials.BankContact.Id, exception);
						throw new UnexpectedBackendException(String.Format("Failed to execute batch-job for bank-contact with id '{0}'.", credentials.BankContact.Id), exception);
					}
					finally
					{
						var isProJsonDesynced = false;
						string errorMsg = null;
						// bacMessage is still null if the call threw before returning, and then no
						// desync check is made.
						if (bacMessage != null)
						{
							isProJsonDesynced = DoStatusCodesIndicateDesyncDravavanRdhBankContact(credentials, bacMessage, bacSecurity);
							errorMsg = bacMessage.ResultDisplayString;
						}
						// Throwing here replaces any exception already propagating from the try or
						// catch blocks.
						if (isProJsonDesynced)
							throw new RdhBankContactOutOfSyncException(errorMsg, true);
					}

					Mvx.TaggedTrace("DDBACBATCHJOB", "Received {0} accounts", job.Accounts);

					// Results are requested with a new BACBatchResult built from the job, not from
					// the dialog service's return value.
					return await RetrieveBatchJobResults(credentials, new BACBatchResult(job)).ConfigureAwait(false);
				}).ConfigureAwait(false);
		}
		#endregion
	}
}
