/*
 * MvvmCross messenger message carrying only its sender, with no further fields.
 */
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	public class CashOrderSubmittedMessage : MvxMessage
	{
		public CashOrderSubmittedMessage(object sender) : base(sender)
		{
		}
	}
}
