using MvvmCross.Core.ViewModels;
using QuasaDex.Core.Core;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	/// <summary>
	///View model for the Blocked Telephone Banking view.
	/// </summary>
	public class TelephoneBankingBlockedViewModel : NMViewModel
	{
		/// <summary>
		/// Navigation bar title string.
		/// </summary>
		/// <value>The navbar title.</value>
		public string NavbarTitle => NMResources.GetString("more_view_telephone_banking_item_title");

		/// <summary>
		/// View title string.
		/// </summary>
		/// <value>The title.</value>
		public string Title => NMResources.GetString("telephone_banking_blocked_view_title");

		/// <summary>
		/// View subtitle string.
		/// </summary>
		/// <value>The subtitle.</value>
		public string Subtitle => NMResources.GetString("telephone_banking_blocked_view_subtitle");

		/// <summary>
		/// Command for closing the view.
		/// </summary>
		/// <value>The close command.</value>
		public IMvxCommand CloseCommand => new MvxCommand(() => Close(this));
	}
}
