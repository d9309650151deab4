/*
 * Root view model whose Init sets its title from resources and then shows EldarelToSViewModel.
 */
using QuasaDex.Core.Core;
using QuasaDex.Resources.Core;

namespace NormeTo.Core
{
	public class EldarelToSRootViewModel : NMViewModel
	{
		private string _title;

		public void Init()
		{
			Title = NMResources.GetString("eldarel_tos_view_title");
			ShowViewModel<EldarelToSViewModel>();
		}

		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}
	}
}
