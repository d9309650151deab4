/*
 * Root view model of the post viewer: Init stores the navigation input and copies its title, then
 * Start shows PostViewerViewModel with the same input, so Init must run before Start.
 */
using MvvmCross.Core.ViewModels;
using QuasaDex.Core.Core;

namespace NormeTo.Core
{
	public class PostViewerViewRootViewViewModel : NMViewModel
	{
		Input _input;

		public void Init (Input input)
		{
			_input = input;
			Title = _input.Title;
		}

		public override void Start ()
		{
			base.Start ();

			ShowViewModel<PostViewerViewModel> (_input);
		}

		public string Title
		{
			get { return _title; }
			set
			{
				_title = value;
				// Notifies bindings on every set, even when the value is unchanged.
				RaisePropertyChanged ("Title");
			}
		}
		string _title;
	}

	public class Input
	{
		public Input ()
		{
		}

		public Input (int postDocumentId, string title)
		{
			PostDocumentId = postDocumentId;
			Title = title;
		}

		public int PostDocumentId { get; private set; }
		public string Title { get; private set; }
	}
}
