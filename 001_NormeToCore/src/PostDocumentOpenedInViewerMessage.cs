using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	/// <summary>
	/// Published when a post document is opened in the viewer.
	/// </summary>
	public class PostDocumentOpenedInViewerMessage : MvxMessage
	{
		public PostDocumentOpenedInViewerMessage(object sender) : base(sender)
		{
		}
	}
}
