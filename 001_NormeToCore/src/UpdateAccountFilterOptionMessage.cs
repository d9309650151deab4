/*
 * Messenger message that passes a chosen account filter option from its sender to subscribers.
 */
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	public class UpdateAccountFilterOptionMessage : MvxMessage
	{
		public UpdateAccountFilterOptionMessage(object sender, AccountFilterOption filterOption) : base(sender)
		{
			FilterOption = filterOption;
		}

		public AccountFilterOption FilterOption { get; private set; }
	}
}
