/*
 * Binds the Java ReviewFragmentInterface, through which a host sets the review fragment's listener
 * and, through two members marked Obsolete, signals that analysis finished or found no
 * extractions. The Register attribute on each member ties it to a Java method by name and JNI
 * signature.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Review {

	[Register ("net/eldarel/android/vision/review/ReviewFragmentInterface", "", "Net.Eldarel.Android.Vision.Review.IReviewFragmentInterfaceInvoker")]
	public interface IReviewFragmentInterface : IJavaObject, IJavaPeerable {
		/// <summary>
		/// Both no-argument methods are marked Obsolete, so any use of them is flagged; SetListener
		/// is not marked.
		/// </summary>
		[Obsolete ("deprecated")]
		[Register ("onDocumentAnalyzed", "()V", "GetOnDocumentAnalyzedHandler:Net.Eldarel.Android.Vision.Review.IReviewFragmentInterfaceInvoker, Net.Eldarel.Android.Vision")]
		void OnDocumentAnalyzed ();

		[Obsolete ("deprecated")]
		[Register ("onNoExtractionsFound", "()V", "GetOnNoExtractionsFoundHandler:Net.Eldarel.Android.Vision.Review.IReviewFragmentInterfaceInvoker, Net.Eldarel.Android.Vision")]
		void OnNoExtractionsFound ();

		/// <summary>
		/// Expects an IReviewFragmentListener, the callback set declared in the same namespace.
		/// </summary>
		[Register ("setListener", "(Lnet/eldarel/android/vision/review/ReviewFragmentListener;)V", "GetSetListener_Lnet_eldarel_android_vision_review_ReviewFragmentListener_Handler:Net.Eldarel.Android.Vision.Review.IReviewFragmentInterfaceInvoker, Net.Eldarel.Android.Vision")]
		void SetListener (Net.Eldarel.Android.Vision.Review.IReviewFragmentListener p0);

	}
}
