/*
 * MvvmCross messenger message with only a sender and no further fields.
 */
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	public class PermissionsForEldarelGrantedMessage : MvxMessage
	{
		public PermissionsForEldarelGrantedMessage(object sender) : base(sender)
		{
		}
	}
}
