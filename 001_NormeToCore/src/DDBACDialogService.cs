using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using MvvmCross.Platform;
using QuasaDex.Misc.Core.Timer;
using DDBAC.Net;
using DDBAC.Net.FinTS;
using BACChallengeResponseCallback = System.Func<DDBAC.Net.BACContact, string, DDBAC.Net.BACChallengeResponseData, System.Threading.Tasks.Task<DDBAC.Net.BACSecureString>>;

namespace NormeTo.Core
{
	/// <summary>
	/// Keeps at most one open dialog per bank contact id so later orders and challenge-responses
	/// reuse it, and a timer loop ends expired dialogs in the background.
	/// </summary>
	public class DDBACDialogService : IDDBACDialogService
	{
		protected const string MvxTraceTagBAC = "BACTICKET";
		protected const string MvxTraceTagCACHE = "BACDIALOGCACHE";

		/// <summary>
		/// Interval of the cleanup timer in milliseconds: 50000 ms = 50 s.
		/// </summary>
		protected const int DialogTimeoutLoopMillis = 50000;

		protected const bool RetryOnServerTimeout = true;

		protected const int DialogLockTimeoutMillis = 5000;

		#region HBCI status codes

		protected const int HbciStatusCodeInitialPin = 3916;

		#endregion

		/// <summary>
		/// Outcome of getting a dialog: Error carries only a message, New and Resumed carry the
		/// dialog.
		/// </summary>
		protected enum DialogCacheResult
		{
			Error,
			New,
			Resumed
		}

		/// <summary>
		/// Keyed by bank contact id; every access is guarded by _mutex.
		/// </summary>
		protected readonly Dictionary<int, DDBACDialog> _dialogCache;
		protected readonly SemaphoreSlim _mutex;

		readonly NMTimer _dialogTimeoutLoop;

		protected readonly BACTicket _bacTicket;

		public DDBACDialogService ()
		{
			_dialogCache = new Dictionary<int, DDBACDialog>();
			_bacTicket = new BACTicket ();
			// Library traces are forwarded under the BACTICKET tag; the hint is not logged.
			_bacTicket.OnTrace += (level, trace, hint) => Mvx.TaggedTrace (MvxTraceTagBAC, "Level {0}: {1}", level, trace);
			_mutex = new SemaphoreSlim (1, 1);
			_dialogTimeoutLoop = new NMTimer (DialogTimeoutLoopMillis, DialogTimeoutLoopAsync);
			_dialogTimeoutLoop.Start ();
		}

		/// <summary>
		/// Executes the order, can throw <see cref="ChallengeResponseSuspendedException"/> if <paramref name="challengeResponseCallback"/> returns <c>null</c>.
		/// You can call this method again to proceed with the order after inserting your SCA generator (eg. a TAN list).
		/// </summary>
		/// <returns>The order.</returns>
		/// <param name="bankContactId">Bank contact identifier.</param>
		/// <param name="bacContact">BAC contact.</param>
		/// <param name="contactInfo">Contact info.</param>
		/// <param name="customerId">Customer identifier.</param>
		/// <param name="bacSecurity">BAC security.</param>
		/// <param name="order">Order.</param>
		/// <param name="challengeResponseCallback">Challenge response callback.</param>
		public async Task <DDBACResultAndMessage> ExecuteOrder (int bankContactId, BACContact bacContact, string contactInfo, string customerId,
			IBACSecurity bacSecurity, BACTransactionBase order, BACChallengeResponseCallback challengeResponseCallback)
		{
			var startOrder = await StartOrFinishDialogAsync (bankContactId, bacContact, contactInfo, customerId, bacSecurity, false, challengeResponseCallback);

			CheckResultForError (startOrder.Result, startOrder.Message);

			BACMessage bacMessage;

			// returns a boolean, but the result is in that message, which can tell us if an error occured
			var orderSuccess = startOrder.Dialog.ExecuteOrder (order, out bacMessage);

			// Only a resumed dialog is retried, and only once, when the failure is code 9800 with
			// a server-timeout text; forceNewDialog bypasses the cache so the retry begins a fresh
			// dialog.
			if (!orderSuccess && startOrder.Result == DialogCacheResult.Resumed && IsBackendInternalError(bacMessage))
			{
				// the resumed dialog reported a server timeout, so retry once on a new dialog
				startOrder = await StartOrFinishDialogAsync(bankContactId, bacContact, contactInfo, customerId, bacSecurity, true, challengeResponseCallback);
				
				CheckResultForError(startOrder.Result, startOrder.Message);		
				orderSuccess = startOrder.Dialog.ExecuteOrder(order, out bacMessage);
			}

			if (!orderSuccess)
			{
				// A failed order evicts the dialog so the next order begins a new one.
				RemoveDialogById (bankContactId);
			}

			return new DDBACResultAndMessage(orderSuccess, bacMessage);
		}

		/// <summary>
		/// Executes the order, can throw <see cref="ChallengeResponseSuspendedException"/> if <paramref name="challengeResponseCallback"/> returns <c>null</c>.
		/// You can call this method again to proceed with the order after inserting your SCA generator (eg. a TAN list).
		/// </summary>
		/// <returns>The order.</returns>
		/// <param name="bankContactId">Bank contact identifier.</param>
		/// <param name="bacContact">BAC contact.</param>
		/// <param name="contactInfo">Contact info.</param>
		/// <param name="customerId">Customer identifier.</param>
		/// <param name="bacSecurity">BAC security.</param>
		/// <param name="batchJob">Batch job.</param>
		/// <param name="challengeResponseCallback">Challenge response callback.</param>
		public async Task <DDBACResultAndMessage> ExecuteBatchJob (int bankContactId, BACContact bacContact, string contactInfo, string customerId,
		                                              IBACSecurity bacSecurity, BACBatchJob batchJob, BACBatchJob.BACBatchTransactionCompleteCallback callback,
			BACChallengeResponseCallback challengeResponseCallback)
		{
			var startOrder = await StartOrFinishDialogAsync (bankContactId, bacContact, contactInfo, customerId, bacSecurity, false, challengeResponseCallback);

			CheckResultForError (startOrder.Result, startOrder.Message);

			var batchResult = await startOrder.Dialog.ExecuteBatchJob (bacContact, contactInfo, batchJob, callback, challengeResponseCallback);

			// Same single retry as ExecuteOrder: only for a resumed dialog whose failure looks
			// like a server timeout.
			if (!batchResult.WasLastTransactionSuccessful && startOrder.Result == DialogCacheResult.Resumed && IsBackendInternalError(batchResult.BACMessage))
			{
				// the resumed dialog reported a server timeout, so retry once on a new dialog
				startOrder = await StartOrFinishDialogAsync(bankContactId, bacContact, contactInfo, customerId, bacSecurity, true, challengeResponseCallback);
				
				CheckResultForError(startOrder.Result, startOrder.Message);		
				batchResult = await startOrder.Dialog.ExecuteBatchJob(bacContact, contactInfo, batchJob, callback, challengeResponseCallback);
			}

			if (!batchResult.WasLastTransactionSuccessful)
			{
				RemoveDialogById (bankContactId);
			}

			return batchResult;

		}

		/// <summary>
		/// Can throw <see cref="ChallengeResponseSuspendedException"/> if <paramref name="challengeResponseCallback"/> returns <c>null</c>.
		/// You can call this method again to proceed with the order after inserting your SCA generator (eg. a TAN list).
		/// </summary>
		/// <returns>The order's start result, which tells if the dialog was resumed or created anew and the result of the initial order.</returns>
		async Task <DialogStartResult> StartOrFinishDialogAsync (int bankContactId, BACContact bacContact, string contactInfo, string customerId,
		                                  IBACSecurity bacSecurity, bool forceNewDialog, BACChallengeResponseCallback challengeResponseCallback)
		{
			DDBACDialog existingDialog = null;
			try
			{
				_mutex.Wait();
				// A cached dialog is resumed only if IsExpired(true) is false; otherwise a new
				// dialog is begun and replaces the cached entry on success.
				if (!forceNewDialog && _dialogCache.TryGetValue(bankContactId, out existingDialog) && !existingDialog.IsExpired(true))
				{
					var resumeResult = await existingDialog.Resume(bacContact, contactInfo, challengeResponseCallback);

					if (resumeResult.WasLastTransactionSuccessful)
					{
						return new DialogStartResult(DialogCacheResult.Resumed, existingDialog, null);
					}

					// A failed resume evicts the entry so the next call begins a new dialog.
					_dialogCache.Remove(bankContactId);
					return new DialogStartResult(DialogCacheResult.Error, null, resumeResult.BACMessage);
				}

				existingDialog = new DDBACDialog(bacContact, bacSecurity, _bacTicket);
				var initialOrderResult = await existingDialog.BeginDialog(bacContact, contactInfo, customerId, challengeResponseCallback);
			
				if (initialOrderResult.WasLastTransactionSuccessful)
				{
					// Only dialogs whose initial order succeeded are cached; the indexer
					// overwrites any older entry for this id.
					_dialogCache[bankContactId] = existingDialog;
					return new DialogStartResult(DialogCacheResult.New, existingDialog, initialOrderResult.BACMessage);
				}

				_dialogCache.Remove(bankContactId);
				return new DialogStartResult(DialogCacheResult.Error, null, initialOrderResult.BACMessage);
			}
			catch (ChallengeResponseSuspendedException)
			{
				// If BeginDialog was suspended in partly and the dialog cached when we should use it later.
				// This must be done in the same task that we're going to resume the dialog in because the internal
				// synchronization of the dialog doesn't allow for consecutive BACTransactionManagers!

				var dialogReady = existingDialog != null;
				Mvx.TaggedTrace (MvxTraceTagCACHE, "SCA in BeginBialog was suspended: {0}.", dialogReady);

				// existingDialog is the resumed or the newly begun dialog; caching it lets a later
				// call resume it after the SCA generator is available.
				if (dialogReady)
					_dialogCache[bankContactId] = existingDialog;
				
				throw;
			}
			catch (Exception)
			{
				// Any other failure evicts the entry so a broken dialog is never resumed.
				_dialogCache.Remove(bankContactId);
				throw;
			}
			finally
			{
				_mutex.Release();
			}
		}

		/// <summary>
		/// Throws a backend exception if the dialog could not be started or resumed, or if a new dialog reports an error regarding the initial pin.
		/// </summary>
		static void CheckResultForError (DDBACDialogService.DialogCacheResult dialogCacheResult, BACMessage dialogInitMessage)
		{
			switch (dialogCacheResult)
			{
				case DDBACDialogService.DialogCacheResult.Error:
					// An Error result without a message has no text to report.
					if (dialogInitMessage == null)
					{
						throw new UnexpectedBackendException();
					}

					var errorText = dialogInitMessage.ResultDisplayString;

					switch (dialogInitMessage.ResultSeverity)
					{
						case BACMessageStatus.Error:
							throw new BackendErrorException(errorText, RetryOnServerTimeout);
						case BACMessageStatus.Warning:
							throw new BackendWarningException(errorText, true);
						default:
							throw new UnexpectedBackendException(errorText);
					}
				case DDBACDialogService.DialogCacheResult.New:
					// The new dialog is already cached at this point, so this warning does not
					// drop it.
					if (dialogInitMessage != null && dialogInitMessage.ResultCode == HbciStatusCodeInitialPin)
					{
						throw new BackendWarningException(dialogInitMessage.ResultDisplayString, true);
					}
					break;
				case DDBACDialogService.DialogCacheResult.Resumed:
					break;
			}
		}

		static bool IsBackendInternalError(BACMessage message)
		{
			// Both checks must hold; code 9800 alone does not count as a server timeout.
			return message.ResultCode == 9800 && BACMessageExtensionMethods.ResultDisplayStringProbablyReportsServerTimeout(message);
		}

		/// <summary>
		/// Continues a dialog which is waiting for a challenge-response
		/// </summary>
		/// <returns><c>true</c>, if two step transaction was finished, <c>false</c> otherwise.</returns>
		/// <param name="bankContactId">Bank contact identifier.</param>
		/// <param name="bacMessage">Bac message.</param>
		/// <param name="tan">Tan.</param>
		public bool FinishTwoStepTransaction(int bankContactId, BACMessage bacMessage, BACSecureString tan, out BACMessage resultMessage)
		{
			DDBACDialog dialog;
			// Fails if the dialog was evicted meanwhile, e.g. by a failed order or the cleanup
			// loop.
			if (!GetAndResumeDialogByContactId(bankContactId, out dialog))
			{
				throw new UnexpectedBackendException("Failed to restore BACDialog to continue the order with the challenge-response");
			}

			var success = dialog.FinishTwoStepTransaction(bacMessage, tan, out resultMessage);

			if (!success)
			{
				RemoveDialogById (bankContactId);	
			}

			return success;
		}

		/// <summary>
		/// Retrieves the BACDialog with the specified id and calls its <see cref="BACDialog.Resume" />.
		/// </summary>
		/// <returns><c>true</c> if <paramref name="bankContactId"/> is present in the cache, <c>false</c> otherwise.</returns>
		bool GetAndResumeDialogByContactId (int bankContactId, out DDBACDialog dialog)
		{
			try
			{
				_mutex.Wait();
				var resumed = _dialogCache.TryGetValue(bankContactId, out dialog);
				if (resumed)
				{
					dialog.Resume();
				}
				return resumed;
			}
			finally
			{
				_mutex.Release();
			}
		}

		/// <summary>
		/// Removes the BACDialog with the specified id from the cache.
		/// </summary>
		/// <returns><c>true</c> if <paramref name="bankContactId"/> is present in the cache, <c>false</c> otherwise.</returns>
		bool RemoveDialogById(int bankContactId)
		{
			try
			{
				_mutex.Wait();
				return _dialogCache.Remove(bankContactId);
			}
			finally
			{
				_mutex.Release();
			}
		}

		/// <summary>
		/// Ends the dialog which is still open after trying to do a logout, removing it from the cache and/or destroying the BACTransactionManager.
		/// </summary>
		/// <param name="bankContactId">Bank contact identifier.</param>
		public void EndDialog(int bankContactId)
		{
			DDBACDialog dialog;
			
			try
			{
				_mutex.Wait();
				
				if (!_dialogCache.TryGetValue(bankContactId, out dialog))
				{
					return;
				}

				// Removed before EndDialog runs, so the entry is gone even if EndDialog throws.
				_dialogCache.Remove(bankContactId);
				
				BACMessage _;
				dialog.EndDialog(out _);
			}
			finally
			{
				_mutex.Release();
			}
		}

		async void DialogTimeoutLoopAsync()
		{
			BACMessage endResult;

			// The timer is cancelled while cleanup runs and started again in the finally block on
			// every exit path.
			_dialogTimeoutLoop.Cancel();

			var lockTaken = false;

			try
			{
				try
				{
					Mvx.TaggedTrace (MvxTraceTagCACHE, "Starting cleanup of dialogs.");
				
					// Waits at most DialogLockTimeoutMillis (5000 ms = 5 s); if the cache is busy,
					// this round is skipped.
					lockTaken = await _mutex.WaitAsync (DialogLockTimeoutMillis);

					if (!lockTaken)
					{
						return;
					}

					// Keys are collected first because removing entries while enumerating Keys
					// would throw.
					List<int> dialogsToClean = new List<int>();
				
					foreach (int bankContactId in _dialogCache.Keys)
					{
						if (_dialogCache[bankContactId].IsExpired (false))
						{
							dialogsToClean.Add (bankContactId);						
						}
					}

					Mvx.TaggedTrace (MvxTraceTagCACHE, "Trying to clean up {0} of {1} dialogs.", dialogsToClean.Count, _dialogCache.Count);

					var tasks = new Task[dialogsToClean.Count];

					for (var i = dialogsToClean.Count - 1; i >= 0; i--)
					{
						var bankId = dialogsToClean[i];
						var dialog = _dialogCache[bankId];

						// Removed under the lock before ending, so no caller can resume a dialog
						// that is being ended.
						_dialogCache.Remove (bankId);

						// Each dialog is ended on the thread pool in parallel; the end messages
						// are ignored.
						tasks[i] = Task.Run(() => dialog.EndDialog (out endResult));
					}

					// The lock stays held until every EndDialog call has finished.
					await Task.WhenAll (tasks).ConfigureAwait (false);
				}
				catch (Exception ex)
				{
					// Logged rather than rethrown, because an exception escaping an async void
					// method cannot be observed by a caller.
					Mvx.TaggedWarning (MvxTraceTagBAC, "Exception in dialog cleanup loop: {0}.", ex);
				}
			}
			finally
			{
				if (lockTaken)
					_mutex.Release();

				_dialogTimeoutLoop.Start();
			}
		}

		#region Nested type: DialogStartResult

		/// <summary>
		/// Dialog is null whenever Result is Error.
		/// </summary>
		class DialogStartResult
		{
			public DialogStartResult(DialogCacheResult result, DDBACDialog dialog, BACMessage message)
			{
				Result = result;
				Dialog = dialog;
				Message = message;
			}

			public DialogCacheResult Result { get; private set; }

			public DDBACDialog Dialog { get; private set; }

			public BACMessage Message { get; private set; }
		}

		#endregion
	}
}
