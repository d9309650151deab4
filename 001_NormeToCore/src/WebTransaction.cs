using System;
using System.Threading;
using System.Threading.Tasks;

namespace NormeTo.Core
{
	/// <summary>
	/// Builds one XKOLB request segment (DRAVAVAN web transaction carried in FinTS): it numbers the request and
	/// stamps it with the app's XKOLB client name and version.
	/// </summary>
	public class WebTransaction : IDisposable
	{
		/// <summary>
		/// Shared by all instances, so sequence numbers are unique across the process. The first
		/// segment gets 1, and the counter wraps from int.MaxValue to int.MinValue.
		/// </summary>
		private static int s_lastSequenceNumber;

		private readonly string _action;
		private readonly IDDBACConfigurationService _ddbacConfigurationService;
		private bool _isDisposed;

		public WebTransaction(string action, IDDBACConfigurationService ddbacConfigurationService)
		{
			ArgAssertion.AssertArgumentIsNotNull(action, nameof(action));
			ArgAssertion.AssertArgumentIsNotNull(ddbacConfigurationService, nameof(ddbacConfigurationService));

			_action = action;
			_ddbacConfigurationService = ddbacConfigurationService;
		}

		public async Task<WebTransactionSegment> CreateBatchTransactionSegment()
		{
			// After Dispose no new segments can be made. Segments already returned stay usable.
			if (_isDisposed)
			{
				throw new ObjectDisposedException(nameof(WebTransaction));
			}

			string clientName = await _ddbacConfigurationService.GetApplicationNameForXKOLB().ConfigureAwait(false);
			string clientVersion = await _ddbacConfigurationService.GetApplicationVersionForDDBAC().ConfigureAwait(false);

			// Interlocked gives concurrent callers distinct numbers.
			return new WebTransactionSegment(_action, Interlocked.Increment(ref s_lastSequenceNumber), clientName, clientVersion);
		}

		public void Dispose()
		{
			_isDisposed = true;
		}
	}
}
