/*
 * Wraps one banking dialog so that its calls run one at a time and its idle time can be tracked.
 * Each public operation takes the shared semaphore, calls the underlying dialog, and passes the
 * response to CheckChallenge. CheckChallenge restarts the 45-second expiry window and records
 * whether a TAN is now expected. BeginDialog and ExecuteBatchJob answer TAN challenges through a
 * caller-supplied callback, looping until no challenge remains. A challenge raised during
 * BeginDialog is kept so that Resume can ask for the TAN again and finish it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using MvvmCross.Platform;

using DDBAC.Net;

namespace NormeTo.Core
{
	public class DDBACDialog
	{
		protected const int DialogTimeoutSecs = 45;
		protected const int DialogExtendedTimeoutSecs = 10;
		protected const string MvxTraceTagDDBACDIALOG = "BACDIALOG_DDBACDIALOG";

        /// <summary>
        /// Every call to this object is made while holding m_Semaphore.
        /// </summary>
        private BACDialog m_BACDialog;
        private DateTime m_DialogExpiration;
        /// <summary>
        /// While this is true, IsExpired reports false, so a dialog waiting on user input does not
        /// time out.
        /// </summary>
        private bool m_WaitingForTAN = false;
        private SemaphoreSlim m_Semaphore;
        /// <summary>
        /// Holds the challenge message from BeginDialog while its callback is awaited, so Resume
        /// can repeat the same challenge; it is null at all other times.
        /// </summary>
        private BACMessage m_SCAMessage = null;

        public DDBACDialog(BACContact bacContact, IBACSecurity bacSecurity, BACTicket bacTicket)
        {
            // A contact without a customer system id is rejected before any dialog object is
            // built.
            if (string.IsNullOrEmpty(bacContact.CustomerSystemID))
            {
                throw new RdhBankContactOutOfSyncException("Missing customer system id. Should synchronize.", true);
            }
            m_BACDialog = new BACDialog(bacContact, null, bacSecurity, bacTicket);
            m_DialogExpiration = DateTime.Now.AddSeconds(DialogTimeoutSecs);
            m_WaitingForTAN = false;
            // Initial count 1 and maximum 1 make the semaphore a mutual-exclusion lock.
            m_Semaphore = new SemaphoreSlim(1, 1);
        }
        
        /// <summary>
        /// For a dialog last renewed at time t, this returns true after t+45s, or with extend after
        /// t+55s.
        /// </summary>
        public bool IsExpired(bool extend)
        {
            if (m_WaitingForTAN)
                return false;

            if (extend)
                return DateTime.Now > m_DialogExpiration.AddSeconds(DialogExtendedTimeoutSecs);
            return DateTime.Now > m_DialogExpiration;
        }
        
        public async Task<DDBACResultAndMessage> BeginDialog(BACContact bacContact, string contactInfo, string customerID, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
       {
            BACMessage result;
            try
            {
                Mvx.TaggedTrace(MvxTraceTagDDBACDIALOG, "Creating new dialog.");
                // The lock is held across the awaited callback, so other calls on this object wait
                // until the whole TAN exchange ends.
                m_Semaphore.Wait();
                result = m_BACDialog.BeginDialog(BACDialogTypes.STA, customerID, null);

                // Each FinishTwoStepTransaction response may carry another challenge, so the loop
                // runs until CheckChallenge returns false.
                while (CheckChallenge(result))
                {
                    m_SCAMessage = result;
                    BACSecureString tan = await challengeResponseCallback(bacContact, contactInfo, result.ChallengeResponseData);
                    // Cleared before finishing, so an exception in FinishTwoStepTransaction does
                    // not leave a stale challenge for Resume.
                    m_SCAMessage = null;
                    result = m_BACDialog.FinishTwoStepTransaction(result, tan);
                }

                return new DDBACResultAndMessage(m_BACDialog.WasLastTransactionSuccessful, result);
            }
            finally
            {
                Mvx.TaggedTrace(MvxTraceTagDDBACDIALOG, "Creating of new dialog finished.");
                m_Semaphore.Release();
            }
        }

        public void Resume()
        {
            m_DialogExpiration = DateTime.Now.AddSeconds(DialogTimeoutSecs);
        }

        /// <summary>
        /// With no pending challenge, this only renews the expiry and returns success with a null
        /// message.
        /// </summary>
        public async Task<DDBACResultAndMessage> Resume(BACContact bacContact, string contactInfo, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
        {
            if (m_SCAMessage != null)
            {
                try
                {
                    Mvx.TaggedTrace(MvxTraceTagDDBACDIALOG, "Resuming SCA BeginDialog.");
                    m_Semaphore.Wait();
                    BACSecureString tan = await challengeResponseCallback(bacContact, contactInfo, m_SCAMessage.ChallengeResponseData);
                    // The stored message is copied and the field cleared before finishing, so the
                    // same challenge is not answered twice.
                    BACMessage finalMessage = m_SCAMessage;
                    m_SCAMessage = null;
                    finalMessage = m_BACDialog.FinishTwoStepTransaction(finalMessage, tan);
                    // Only one challenge is answered here; if the response asks for another TAN,
                    // m_WaitingForTAN stays true and the message is returned to the caller.
                    CheckChallenge(finalMessage);
                    return new DDBACResultAndMessage(m_BACDialog.WasLastTransactionSuccessful, finalMessage);
                }
                finally
                {
                    Mvx.TaggedTrace(MvxTraceTagDDBACDIALOG, "Done resuming SCA BeginDialog.");
                    m_Semaphore.Release();
                }
               
            }
            m_DialogExpiration = DateTime.Now.AddSeconds(DialogTimeoutSecs);

            return new DDBACResultAndMessage(true, null);
        }

		public bool ExecuteOrder(BACTransactionBase order, out BACMessage bacMessage)
		{
			bool success;
			try
			{
				m_Semaphore.Wait();
				bacMessage = m_BACDialog.ExecuteOrder(order);
				// A TAN challenge is not answered here; the returned message can be passed to
				// FinishTwoStepTransaction.
				CheckChallenge(bacMessage);
                success = m_BACDialog.WasLastTransactionSuccessful;
            }
            finally
            {
                m_Semaphore.Release();
            }
            return success;
        }

        public async Task<DDBACResultAndMessage> ExecuteBatchJob(BACContact bacContact, string contactInfo, BACBatchJob batchJob, BACBatchJob.BACBatchTransactionCompleteCallback callback, Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
        {

            BACMessage bacMessage;
            try
            {
                Mvx.TaggedTrace(MvxTraceTagDDBACDIALOG, "Start execution of batchjob.");
                m_Semaphore.Wait();
                bacMessage = batchJob.Execute(m_BACDialog, callback);
                while (CheckChallenge(bacMessage))
                {
                    Mvx.TaggedTrace(MvxTraceTagDDBACDIALOG, "Received tan challenge in batchjob.");
                    BACSecureString tan = await challengeResponseCallback(bacContact, contactInfo, bacMessage.ChallengeResponseData);

                    Mvx.TaggedTrace(MvxTraceTagDDBACDIALOG, "User provided tan for challenge in batchjob, continuing batch job.");
                    bacMessage = batchJob.Continue(m_BACDialog, tan, true);
                    // Renews the window again after the continuation, on top of the renewal done
                    // in CheckChallenge.
                    m_DialogExpiration = DateTime.Now.AddSeconds(DialogTimeoutSecs);
                }
                return new DDBACResultAndMessage(m_BACDialog.WasLastTransactionSuccessful, bacMessage);
            }
            finally
            {
                Mvx.TaggedTrace(MvxTraceTagDDBACDIALOG, "Execution of batch job finished.");
                m_Semaphore.Release();
            }
        }

		public bool FinishTwoStepTransaction(BACMessage bacMessage, BACSecureString tan, out BACMessage resultMessage)
        {
            bool success;
            try
            {
                m_Semaphore.Wait();
                resultMessage = m_BACDialog.FinishTwoStepTransaction(bacMessage, tan);
                CheckChallenge(resultMessage);
                success = m_BACDialog.WasLastTransactionSuccessful;
            }
            finally
            {
                m_Semaphore.Release();
            }
            return success;
        }

        public bool EndDialog(out BACMessage bacMessage)
        {
            bool success;
            try
            {
                m_Semaphore.Wait();
                bacMessage = m_BACDialog.EndDialog(null);
                // The waiting flag is cleared directly instead of through CheckChallenge, so
                // ending does not renew the expiry.
                m_WaitingForTAN = false;
                success = m_BACDialog.WasLastTransactionSuccessful;
            }
            finally
            {
                m_Semaphore.Release();
            }
            return success;
        }
        
        private bool CheckChallenge(BACMessage bacMessage)
        {
            // Every response, with or without a challenge, restarts the 45-second window.
            m_DialogExpiration = DateTime.Now.AddSeconds(DialogTimeoutSecs);
            // The assignment stores the result in m_WaitingForTAN and also returns it; a null
            // message or a null EvaluationResult counts as no challenge.
            return m_WaitingForTAN = bacMessage != null && bacMessage.EvaluationResult != null && bacMessage.EvaluationResult.IsTanExpected();
        }
    }
}
