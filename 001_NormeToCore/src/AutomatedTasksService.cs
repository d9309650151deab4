using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DDBAC.Net;
using MvvmCross.Platform;

namespace NormeTo.Core
{
	/// <summary>
	/// Runs the app's background tasks once the app is unlocked: refreshing the webservice resources (legal texts,
	/// certificate pins, card images), refreshing the points of interest and, when a TAN callback is at hand,
	/// synchronizing all bank contacts. The contact update is skipped while a process holds a lock on it
	/// (e.g. a bank contact being set up or an order waiting for its TAN).
	/// </summary>
	public class AutomatedTasksService : IAutomatedTasksService
	{
		private const string Tag = "AutomatedTasks";

		private const string ExternalRemittanceLockToken = "ExternalRemittance";

		private readonly IMasterKeyService _masterKeyService;
		private readonly IWebserviceResourcesProcessService _webserviceResourcesProcessService;
		private readonly IPointOfInterestProcessService _pointOfInterestProcessService;
		private readonly ISynchronizationProcessService _synchronizationProcessService;

		/// <summary>
		/// A set, so adding the same token twice counts once and one AllowContactUpdateTask call
		/// releases it.
		/// </summary>
		private readonly ISet<string> _contactUpdateLockTokens = new HashSet<string>();
		private readonly object _lock = new object();

		private bool _shouldRunAutomatedTasks;
		private bool _isExecuting;
		private DateTime _lastPointsOfInterestUpdate = DateTime.MinValue;

		public AutomatedTasksService(IMasterKeyService masterKeyService,
			IWebserviceResourcesProcessService webserviceResourcesProcessService,
			IPointOfInterestProcessService pointOfInterestProcessService,
			ISynchronizationProcessService synchronizationProcessService)
		{
			_masterKeyService = masterKeyService;
			_webserviceResourcesProcessService = webserviceResourcesProcessService;
			_pointOfInterestProcessService = pointOfInterestProcessService;
			_synchronizationProcessService = synchronizationProcessService;
		}

		public string ExternalRemittanceToken
		{
			get { return ExternalRemittanceLockToken; }
		}

		public void SetShouldRunAutomatedTasks()
		{
			lock (_lock)
			{
				_shouldRunAutomatedTasks = true;
			}
		}

		public void PreventContactUpdateTask(string token)
		{
			lock (_lock)
			{
				_contactUpdateLockTokens.Add(token);
			}
		}

		public void AllowContactUpdateTask(string token)
		{
			lock (_lock)
			{
				_contactUpdateLockTokens.Remove(token);
			}
		}

		/// <summary>
		/// Runs the tasks in order: webservice resources, then points of interest, then bank
		/// contacts. A call made while a run is in progress is dropped, not queued.
		/// </summary>
		public async Task ExecuteApplicableTasks(Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback, bool ignoreFlag)
		{
			lock (_lock)
			{
				// The data can only be read and written once the app is unlocked.
				if (_isExecuting || !_masterKeyService.IsMasterKeyAvailable || !(_shouldRunAutomatedTasks || ignoreFlag))
				{
					return;
				}

				// Checking and setting _isExecuting in one lock lets only one caller start a run.
				// The flag is cleared before the work starts, so a SetShouldRunAutomatedTasks call
				// made during a run triggers the next call.
				_isExecuting = true;
				_shouldRunAutomatedTasks = false;
			}

			// If one task throws (wrapped as AutomatedTaskException), the later tasks are skipped
			// for this run.
			try
			{
				await UpdateWebserviceResources().ConfigureAwait(false);
				await UpdatePointsOfInterest().ConfigureAwait(false);
				await UpdateBankContacts(challengeResponseCallback).ConfigureAwait(false);
			}
			finally
			{
				// Reset in finally so a failed run does not block all later runs.
				lock (_lock)
				{
					_isExecuting = false;
				}
			}
		}

		private async Task UpdateWebserviceResources()
		{
			try
			{
				if (await _webserviceResourcesProcessService.ShouldUpdateWebServiceResources().ConfigureAwait(false))
				{
					await _webserviceResourcesProcessService.UpdateWebserviceResources().ConfigureAwait(false);
				}
			}
			catch (Exception ex)
			{
				throw new AutomatedTaskException("Failed to update the webservice resources.", ex);
			}
		}

		private async Task UpdatePointsOfInterest()
		{
			try
			{
				if (await _pointOfInterestProcessService.ShouldUpdatePointsOfInterest(_lastPointsOfInterestUpdate).ConfigureAwait(false))
				{
					await _pointOfInterestProcessService.UpdateAllPointsOfInterest().ConfigureAwait(false);
					// Stamped only after a successful update, so a failed update is retried on the
					// next run.
					_lastPointsOfInterestUpdate = DateTime.UtcNow;
				}
			}
			catch (Exception ex)
			{
				throw new AutomatedTaskException("Failed to update the points of interest.", ex);
			}
		}

		private async Task UpdateBankContacts(Func<BACContact, string, BACChallengeResponseData, Task<BACSecureString>> challengeResponseCallback)
		{
			// Without a callback a TAN asked for by the bank could not be answered.
			if (challengeResponseCallback == null)
			{
				return;
			}

			// The lock is released before the sync starts, so a token added after this check does
			// not stop a sync that is already running.
			lock (_lock)
			{
				if (_contactUpdateLockTokens.Count > 0)
				{
					Mvx.TaggedTrace(Tag, "Contact update skipped: {0} process(es) hold a lock on it.", _contactUpdateLockTokens.Count);
					return;
				}
			}

			// Avoids starting a second synchronization while one is running.
			if (_synchronizationProcessService.IsSynchronizing)
			{
				return;
			}

			try
			{
				await _synchronizationProcessService.SynchronizeDataForAllBankContacts(challengeResponseCallback).ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				throw new AutomatedTaskException("Failed to update the bank contacts.", ex);
			}
		}
	}
}
