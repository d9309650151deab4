/*
 * Carries the id, title and description of a point of interest for map display, as plain settable
 * strings.
 */
namespace NormeTo.Core
{
    public class PointOfInterestMapViewItem : ViewItem
    {
        private string id;
        private string title;
        private string subtitle;

        public PointOfInterestMapViewItem()
        {
        }

        /**
         * Id
         */
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        /**
         * Title
         * */
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /**
         * Description
         * */
        public string Description
        {
            // Reads and writes the subtitle field, since there is no separate description field.
            get { return subtitle; }
            set { subtitle = value; }
        }
    }
}
