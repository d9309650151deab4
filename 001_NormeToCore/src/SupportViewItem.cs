/*
 * Describes one selectable entry with an image resource name, a title and an MvvmCross command for
 * selection; the properties are plain, unchecked and null until set.
 */
using MvvmCross.Core.ViewModels;

namespace NormeTo.Core {
    public class SupportViewItem {
        string _ImageResourceName;
        string _Title;
        IMvxCommand _SelectCommand;

        public SupportViewItem() {

        }

        public string ImageResourceName {
            get { return _ImageResourceName; }
            set { _ImageResourceName = value; }
        }

        public string Title {
            get { return _Title; }
            set { _Title = value; }
        }

        public IMvxCommand SelectCommand {
            get { return _SelectCommand; }
            set { _SelectCommand = value; }
        }
    }
}
