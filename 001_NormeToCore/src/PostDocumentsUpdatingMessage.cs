using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	/// <summary>
	/// Published when an update of the post documents starts or finishes.
	/// </summary>
	public class PostDocumentsUpdatingMessage : MvxMessage
	{
		public enum UpdateState
		{
			Started,
			Finished,
			DownloadingDocuments = Started,
			FinishedUpdating = Finished
		}

		public PostDocumentsUpdatingMessage(object sender, UpdateState state) : base(sender)
		{
			State = state;
		}

		public UpdateState State { get; private set; }

		public bool IsUpdating
		{
			get { return State == UpdateState.Started; }
		}
	}
}
