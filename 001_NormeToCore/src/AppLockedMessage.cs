namespace NormeTo.Core
{
	using MvvmCross.Plugins.Messenger;

	/// <summary>
	/// App locked message. This message serves to notify all views/viewmodels that the
	/// app is about to lock.
	/// </summary>
	public class AppLockedMessage : MvxMessage
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="T:NormeTo.Core.AppLockedMessage"/> class.
		/// </summary>
		/// <param name="sender">Sender.</param>
		public AppLockedMessage(object sender) : base(sender)
		{
		}
	}
}
