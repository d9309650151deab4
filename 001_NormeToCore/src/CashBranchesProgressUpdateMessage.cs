/*
 * MvvmCross messenger message carrying a CashBranchesUpdateState, fixed at construction because
 * the State setter is private.
 */
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	public class CashBranchesProgressUpdateMessage : MvxMessage
	{
		public CashBranchesUpdateState State { get; private set; }

		public CashBranchesProgressUpdateMessage(object sender, CashBranchesUpdateState state) : base(sender)
		{
			State = state;
		}
	}
}
