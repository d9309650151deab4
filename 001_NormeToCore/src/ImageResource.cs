/*
 * A class that wraps a settable resource name, which stays null until it is assigned.
 */
namespace NormeTo.Core
{
    public class ImageResource
    {
        private string _resourceName;
        public ImageResource() { }

        public string ResourceName
        {
            get { return _resourceName; }
            set { _resourceName = value; }
        }
    }
}
