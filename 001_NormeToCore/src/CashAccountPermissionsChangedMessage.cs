/*
 * MvvmCross messenger message with no data beyond the sender it carries.
 */
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	public class CashAccountPermissionsChangedMessage : MvxMessage
	{
		public CashAccountPermissionsChangedMessage(object sender) : base(sender)
		{
		}
	}
}
