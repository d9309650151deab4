/*
 * Concrete view model with no behavior of its own; it hands both dependencies unchanged to its
 * abstract base.
 */
namespace NormeTo.Core
{
	using MvvmCross.Plugins.Messenger;

	public class TabRemittanceViewModel : AbstractTabRemittanceViewModel
	{
		#region Constructors

		public TabRemittanceViewModel(IBankContactDataService bankContactDataService, IMvxMessenger messenger)
            : base(bankContactDataService, messenger)
		{
		}

		#endregion Constructors
	}
}
