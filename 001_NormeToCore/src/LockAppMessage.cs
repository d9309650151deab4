/*
 * MvvmCross messenger message with no data other than its sender.
 */
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	public class LockAppMessage : MvxMessage
	{
		public LockAppMessage(object sender) : base(sender)
		{
		}
	}
}
