namespace NormeTo.Core
{
	public class UnreadPostDocumentsCount: IBatchJobResultItem
	{
		public UnreadPostDocumentsCount(int numberOfUnreadPostDocuments, int bankContactId)
		{
			BankContactId = bankContactId;
			NumberOfUnreadPostDocuments = numberOfUnreadPostDocuments;
		}

		public int BankContactId {
			get;
			private set;
		}

		public int NumberOfUnreadPostDocuments {
			get;
			private set;
		}
	}
}
