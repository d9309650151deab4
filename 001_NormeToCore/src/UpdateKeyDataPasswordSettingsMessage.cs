/*
 * MvvmCross messenger message with only its sender and no data.
 */
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	public class UpdateKeyDataPasswordSettingsMessage : MvxMessage
	{
		public UpdateKeyDataPasswordSettingsMessage(object sender) : base(sender)
		{
		}
	}
}
