using MvvmCross.Core.ViewModels;

namespace NormeTo.Core
{
	/// <summary>
	/// CloseCommand is get-only, so the view model owns the command instance.
	/// </summary>
	public interface INMCloseableViewModel
	{
		/// <summary>
		/// A Command to close the ViewModel.
		/// </summary>
		IMvxCommand CloseCommand { get; }
	}
}
