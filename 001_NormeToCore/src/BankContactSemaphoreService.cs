using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace NormeTo.Core
{
	/// <summary>
	/// Service that uses a semaphore per key for thread synchronization.
	/// Callers attach to a Bank Contact via its key (using the <see cref="Register"/> method);
	/// only one caller at a time may hold a given key, others wait up to the given time.
	/// </summary>
	public class BankContactSemaphoreService :
		IBankContactSemaphoreService
	{
		#region Fields

		/// <summary>
		/// Guards only the dictionary; the per-contact semaphores are awaited outside it.
		/// </summary>
		readonly SemaphoreSlim _semaphoreSlim;
		/// <summary>
		/// Entries are never removed, so there is one semaphore (max count 1) per contact id ever
		/// registered.
		/// </summary>
		readonly Dictionary<int, SemaphoreSlim> _semaphores;

		#endregion

		#region Constructors

		public BankContactSemaphoreService ()
		{
			_semaphoreSlim = new SemaphoreSlim (1, 1);
			_semaphores = new Dictionary<int, SemaphoreSlim> ();
		}

		#endregion

		#region Public Methods

		public async Task<bool> Register (int bankContactId, int waitTimeInMs)
		{
			var aWaitTask = default (SemaphoreSlim);

			await _semaphoreSlim.WaitAsync ();

			try {
				if ( !_semaphores.TryGetValue (bankContactId, out aWaitTask)) {
					aWaitTask = new SemaphoreSlim (1, 1);
					_semaphores.Add (bankContactId, aWaitTask);
				}
			} finally {
				_semaphoreSlim.Release ();
			}

			// Awaited after the dictionary lock is released, so a long wait on one contact never
			// blocks other contacts. False means the timeout elapsed and the key is not held.
			return await aWaitTask.WaitAsync (waitTimeInMs);
		}

		public async Task Unregister (int bankContactId)
		{
			var aWaitTask = default (SemaphoreSlim);

			await _semaphoreSlim.WaitAsync ();

			try {
				// Unknown ids are ignored. Call this only after Register returned true: releasing
				// an unheld key throws SemaphoreFullException.
				if (_semaphores.TryGetValue (bankContactId, out aWaitTask))
					aWaitTask.Release ();
			} finally {
				_semaphoreSlim.Release ();
			}
		}

		#endregion
	}
}
