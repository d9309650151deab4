/*
 * MvvmCross messenger message with no fields except its sender.
 */
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	public class SwitchToEldarelWorkflowMessage : MvxMessage
	{
		public SwitchToEldarelWorkflowMessage(object sender) : base(sender)
		{
		}
	}
}
