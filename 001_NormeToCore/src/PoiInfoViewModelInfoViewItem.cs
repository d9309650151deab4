/*
 * A plain data holder for one info row: a title, an image, a HasInfo flag and two commands the
 * view can bind to. None of its setters raise a change notification, so later changes are not
 * signalled to bound views.
 */
using System.Windows.Input;
namespace NormeTo.Core
{
    public class PoiInfoViewModelInfoViewItem : ViewItem
    {
		string title;
		bool hasInfo;
		ImageResource image;
		ICommand command;
		ICommand secondCommand;

        public PoiInfoViewModelInfoViewItem()
        {
		}

		public string Title
		{
			get
			{
				return title;
			}
			set
			{
				title = value;
			}
		}

		public bool HasInfo
		{
			get
			{
				return hasInfo;
			}
			set
			{
				hasInfo = value;
			}
		}

		public ImageResource Image
		{
			get
			{
				return image;
			}
			set
			{
				image = value;
			}
		}

		public ICommand Command
		{
			get
			{
				return command;
			}
			set
			{
				command = value;
			}
		}

		public ICommand SecondCommand
		{
			get
			{
				return secondCommand;
			}
			set
			{
				secondCommand = value;
			}
		}
    }
}
