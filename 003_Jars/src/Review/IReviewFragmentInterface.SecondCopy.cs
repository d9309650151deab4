using Android.Runtime;

namespace Net.Eldarel.Android.Vision.Review
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='net.eldarel.android.vision.review']/interface[@name='ReviewFragmentInterface']"
	[Register ("net/eldarel/android/vision/review/ReviewFragmentInterface", DoNotGenerateAcw=true)]
	public partial interface IReviewFragmentInterface : global::Java.Lang.IObject {
		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.review']/interface[@name='ReviewFragmentInterface']/method[@name='onDocumentAnalyzed' and count(parameter)=0]"
		[Register ("onDocumentAnalyzed", "()V", "GetOnDocumentAnalyzedHandler")]
		void OnDocumentAnalyzed ();

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.review']/interface[@name='ReviewFragmentInterface']/method[@name='onNoExtractionsFound' and count(parameter)=0]"
		[Register ("onNoExtractionsFound", "()V", "GetOnNoExtractionsFoundHandler")]
		void OnNoExtractionsFound ();

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.review']/interface[@name='ReviewFragmentInterface']/method[@name='setListener' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.review.ReviewFragmentListener']]"
		[Register ("setListener", "(Lnet/eldarel/android/vision/review/ReviewFragmentListener;)V", "GetSetListener_Lnet_eldarel_android_vision_review_ReviewFragmentListener_Handler:Net.Eldarel.Android.Vision.Review.IReviewFragmentInterfaceInvoker, Net.Eldarel.Android.Vision")]
		void SetListener (global::Net.Eldarel.Android.Vision.Review.IReviewFragmentListener p0);
	}
}
