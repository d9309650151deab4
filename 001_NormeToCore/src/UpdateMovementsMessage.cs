/*
 * An MvvmCross messenger message that carries nothing but its sender, a bare signal.
 */
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	public class UpdateMovementsMessage : MvxMessage
	{
		public UpdateMovementsMessage (object sender) : base(sender)
		{
		}
	}
}
