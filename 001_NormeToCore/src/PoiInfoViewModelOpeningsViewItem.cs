/*
 * A plain view item holding only a title, with no change notification.
 */
namespace NormeTo.Core
{
    public class PoiInfoViewModelOpeningsViewItem : ViewItem
    {
		string title;

        public PoiInfoViewModelOpeningsViewItem()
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
    }
}
