/*
 * MvvmCross messenger message that carries nothing but its sender.
 */
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	public class NewRemittanceExternalInputDataMessage : MvxMessage
	{
		public NewRemittanceExternalInputDataMessage(object sender) : base(sender)
		{
		}
	}
}
