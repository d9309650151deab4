/*
 * Reports which preview page became selected: the single method receives one Java int, per its
 * (I)V JNI signature, and returns nothing.
 */
using Android.Runtime;
using Java.Interop;
using Net.Eldarel.Android.Vision.Review.Multipage.Previews;

namespace Net.Eldarel.Android.Vision.Review.Multipage.Previews {
	[Register ("net/eldarel/android/vision/review/multipage/previews/PreviewsPageChangeListener", "", "Net.Eldarel.Android.Vision.Review.Multipage.Previews.IPreviewsPageChangeListenerInvoker")]
	public interface IPreviewsPageChangeListener : IJavaObject, IJavaPeerable {
		[Register ("onPageSelected", "(I)V", "GetOnPageSelected_IHandler:Net.Eldarel.Android.Vision.Review.Multipage.Previews.IPreviewsPageChangeListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnPageSelected (int p0);

	}
}
