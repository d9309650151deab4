using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	/// <summary>
	/// Keeps the number of unread post documents per bank contact, as reported by the bank at each synchronization,
	/// and publishes an UnreadPostDocumentCountChangedMessage whenever the total changes (the post box badge).
	/// The counts are only needed while the app runs; the interface has no read access, so nothing is stored in the database.
	/// </summary>
	public class UnreadPostDocumentsDataService : IUnreadPostDocumentsDataService
	{
		private readonly IMvxMessenger _messenger;

		private readonly IDictionary<int, int> _numberOfUnreadPostDocumentsByBankContactId = new Dictionary<int, int>();

		private readonly object _lock = new object();

		public UnreadPostDocumentsDataService(IMvxMessenger messenger)
		{
			_messenger = messenger;
		}

		public Task SetNumberOfUnreadPostDocuments(int numberOfUnreadPostDocuments, int bankContactId)
		{
			lock (_lock)
			{
				_numberOfUnreadPostDocumentsByBankContactId[bankContactId] = numberOfUnreadPostDocuments < 0 ? 0 : numberOfUnreadPostDocuments;
			}

			PublishTotalCount();
			return Task.FromResult(true);
		}

		public Task DecrementNumberOfUnreadPostDocumentsForBankContact(int bankContactId)
		{
			lock (_lock)
			{
				int numberOfUnreadPostDocuments;
				if (!_numberOfUnreadPostDocumentsByBankContactId.TryGetValue(bankContactId, out numberOfUnreadPostDocuments) || numberOfUnreadPostDocuments == 0)
				{
					return Task.FromResult(false);
				}

				_numberOfUnreadPostDocumentsByBankContactId[bankContactId] = numberOfUnreadPostDocuments - 1;
			}

			PublishTotalCount();
			return Task.FromResult(true);
		}

		public Task RemoveUnreadPostDocumentsCountForBankContact(int bankContactId)
		{
			lock (_lock)
			{
				if (!_numberOfUnreadPostDocumentsByBankContactId.Remove(bankContactId))
				{
					return Task.FromResult(false);
				}
			}

			PublishTotalCount();
			return Task.FromResult(true);
		}

		private void PublishTotalCount()
		{
			int totalCount;
			lock (_lock)
			{
				totalCount = _numberOfUnreadPostDocumentsByBankContactId.Values.Sum();
			}

			_messenger.Publish(new UnreadPostDocumentCountChangedMessage(this, totalCount));
		}
	}
}
