/*
 * An MvvmCross messenger message that carries nothing but its sender, a bare signal.
 */
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	public class UpdateHoldingsEntriesMessage : MvxMessage
	{
		public UpdateHoldingsEntriesMessage (object sender) : base(sender)
		{
		}
	}
}
