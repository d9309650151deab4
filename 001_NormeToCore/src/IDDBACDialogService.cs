using System;
using System.Threading.Tasks;
using DDBAC.Net;

namespace NormeTo.Core
{
	/// <summary>
	/// Every member takes the int bankContactId; EndDialog takes the same id that was used to start
	/// the order.
	/// </summary>
	public interface IDDBACDialogService
	{
		/// <summary>
		/// Executes an single order transaction for the specified bank contact.
		/// 
		/// Throws a ParallelUseOfBankContactException if the order is already being executed in another request or thread.
		/// </summary>
		/// <returns>A value indicating whether the transaction completed sucessfully.</returns>
		/// <param name="bacContact">Bac contact.</param>
		/// <param name="contactInfo">Contact info.</param>
		/// <param name="customerId">Customer identifier.</param>
		/// <param name="bacSecurity">Bac security.</param>
		/// <param name="aOrder">A order.</param>
		/// <param name="challengeResponseCallback">Challenge response callback.</param>
		Task<DDBACResultAndMessage> ExecuteOrder(int bankContactId, BACContact bacContact, string contactInfo, string customerId, IBACSecurity bacSecurity, BACTransactionBase aOrder, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);

		/// <summary>
		///  Executes an batch job transaction for the specified bank contact.
		///  Throws a ParallelUseOfBankContactException if the order is already being executed in another request or thread.
		/// </summary>
		/// <returns>A value indicating whether the transaction completed sucessfully.</returns>
		/// <param name="bankContactId">The id of the BankContact that is used.</param>
		/// <param name="bacContact">Bac contact.</param>
		/// <param name="contactInfo">Contact info.</param>
		/// <param name="customerId">Customer identifier.</param>
		/// <param name="bacSecurity">Bac security.</param>
		/// <param name="batchJob">Batch job.</param>
		/// <param name="challengeResponseCallback">Challenge response callback.</param>
		Task<DDBACResultAndMessage> ExecuteBatchJob(int bankContactId, BACContact bacContact, string contactInfo, string customerId, IBACSecurity bacSecurity, BACBatchJob batchJob, BACBatchJob.BACBatchTransactionCompleteCallback callback, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback);

		/// <summary>
		/// Finishes a transaction that was created with a finIdentificationRequired == true and initialized with a tan.
		/// </summary>
		/// <returns>The two step transaction.</returns>
		/// <param name="bankContactId">The id of the BankContact that was used in the starting order.</param>
		/// <param name="bacMessage">The message that was returned by the bank, required for the next request</param>
		/// <param name="tan">The tan</param>
		/// <param name="resultMessage">Message that is returned by the bank, if the tan was incorrect</param>
		bool FinishTwoStepTransaction(int bankContactId, BACMessage bacMessage, BACSecureString tan, out BACMessage resultMessage);

		/// <summary>
		/// Ends an Dialog so DDBAC can finish its HBCI Dialog and clean up resources.
		/// </summary>
		/// <param name="bankContactId">The id of the BankContact that is used.</param>
		void EndDialog(int bankContactId);
	}
}
