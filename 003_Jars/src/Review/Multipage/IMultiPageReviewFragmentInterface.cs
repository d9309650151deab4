/*
 * Binds the multi-page review fragment's Java interface, whose only method gives the fragment an
 * IMultiPageReviewFragmentListener to report to. The Register attribute names the Invoker type
 * used to wrap a Java object that implements it.
 */
using Android.Runtime;
using Java.Interop;
using Net.Eldarel.Android.Vision.Review.Multipage;

namespace Net.Eldarel.Android.Vision.Review.Multipage {
	[Register ("net/eldarel/android/vision/review/multipage/MultiPageReviewFragmentInterface", "", "Net.Eldarel.Android.Vision.Review.Multipage.IMultiPageReviewFragmentInterfaceInvoker")]
	public interface IMultiPageReviewFragmentInterface : IJavaObject, IJavaPeerable {
		[Register ("setListener", "(Lnet/eldarel/android/vision/review/multipage/MultiPageReviewFragmentListener;)V", "GetSetListener_Lnet_eldarel_android_vision_review_multipage_MultiPageReviewFragmentListener_Handler:Net.Eldarel.Android.Vision.Review.Multipage.IMultiPageReviewFragmentInterfaceInvoker, Net.Eldarel.Android.Vision")]
		void SetListener (Net.Eldarel.Android.Vision.Review.Multipage.IMultiPageReviewFragmentListener p0);

	}
}
