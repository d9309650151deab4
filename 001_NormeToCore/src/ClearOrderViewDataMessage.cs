/*
 * MvvmCross messenger message with no fields of its own beyond the sender.
 */
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	public class ClearOrderViewDataMessage : MvxMessage
	{
		public ClearOrderViewDataMessage(object sender) : base(sender)
		{
		}
	}
}
