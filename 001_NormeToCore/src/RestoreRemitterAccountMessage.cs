using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	/// <summary>
	/// Hands the remitter account, chosen under a data-container key while the account chooser was shown, back to the screen that asked for it.
	/// </summary>
	public class RestoreRemitterAccountMessage : MvxMessage
	{
		/// <summary>
		/// The key lets a receiver tell whether the chosen account belongs to the data it saved
		/// before showing the account chooser.
		/// </summary>
		public RestoreRemitterAccountMessage(object sender, string dataContainerKey, Account remitterAccount) : base(sender)
		{
			DataContainerKey = dataContainerKey;
			RemitterAccount = remitterAccount;
		}

		public string DataContainerKey { get; private set; }

		public Account RemitterAccount { get; private set; }
	}
}
