/*
 * MvvmCross messenger message that holds nothing besides its sender.
 */
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	public class UpdateAccountMessage : MvxMessage
	{
		public UpdateAccountMessage(object sender) : base(sender)
		{
		}
	}
}
