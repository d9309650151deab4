/*
 * MvvmCross messenger message carrying Credentials, whose public setter lets the value be replaced
 * after construction.
 */
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	public class UpdateBankContactWithCredentialsMessage : MvxMessage
	{
		public Credentials Credentials { get; set; }

		public UpdateBankContactWithCredentialsMessage(object sender, Credentials credentials) : base(sender)
		{
			this.Credentials = credentials;
		}
	}
}
