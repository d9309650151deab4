/*
 * Defines the callbacks from the multi-page review screen to its host: cancelling review of an
 * imported document, returning to the camera, or going on to analysis with the whole multi-page
 * document.
 */
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Review.Multipage {
	[Register ("net/eldarel/android/vision/review/multipage/MultiPageReviewFragmentListener", "", "Net.Eldarel.Android.Vision.Review.Multipage.IMultiPageReviewFragmentListenerInvoker")]
	public interface IMultiPageReviewFragmentListener : IJavaObject, IJavaPeerable {

		[Register ("onImportedDocumentReviewCancelled", "()V", "GetOnImportedDocumentReviewCancelledHandler:Net.Eldarel.Android.Vision.Review.Multipage.IMultiPageReviewFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnImportedDocumentReviewCancelled ();

		/// <summary>
		/// Unlike the single-page listener, this passes the EldarelVisionMultiPageDocument class
		/// rather than an IDocument, matching the Java type in the JNI signature.
		/// </summary>
		[Register ("onProceedToAnalysisScreen", "(Lnet/eldarel/android/vision/document/EldarelVisionMultiPageDocument;)V", "GetOnProceedToAnalysisScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_Handler:Net.Eldarel.Android.Vision.Review.Multipage.IMultiPageReviewFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnProceedToAnalysisScreen (Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument p0);

		[Register ("onReturnToCameraScreen", "()V", "GetOnReturnToCameraScreenHandler:Net.Eldarel.Android.Vision.Review.Multipage.IMultiPageReviewFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnReturnToCameraScreen ();

	}
}
