// Stands in for the Xamarin.Android host's binding of the TouchImageView library (com.ortiz.touch)
// that 003 builds on. No view framework stands behind it.
using System;
using Android.Runtime;

namespace Com.Ortiz.Touch
{
	[Register ("com/ortiz/touch/TouchImageView", DoNotGenerateAcw = true)]
	public class TouchImageView : Android.Widget.ImageView
	{
		protected TouchImageView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
