/*
 * MvvmCross messenger message carrying a NavigationArgument string, which the private setter fixes
 * once in the constructor.
 */
using MvvmCross.Plugins.Messenger;

namespace NormeTo.Core
{
	public class ShowCashViewModelMessage : MvxMessage
	{
		public string NavigationArgument { get; private set; }

		public ShowCashViewModelMessage(object sender, string navigationArgument) : base(sender)
		{
			NavigationArgument = navigationArgument;
		}
	}
}
