/*
 * Base for view items, supplying MvvmCross property-change notification.
 */
using MvvmCross.Core.ViewModels;

namespace NormeTo.Core
{
	public class ViewItem : MvxNotifyPropertyChanged, IViewItem { }
}
