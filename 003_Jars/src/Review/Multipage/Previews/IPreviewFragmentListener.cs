/*
 * Defines the callbacks a single preview page raises for the ImageDocument it shows: one asks for
 * that document to be deleted, the other for its upload to be retried. Both take the document and
 * return void.
 */
using Android.Runtime;
using Java.Interop;
using Net.Eldarel.Android.Vision.Document;
using Net.Eldarel.Android.Vision.Review.Multipage.Previews;

namespace Net.Eldarel.Android.Vision.Review.Multipage.Previews {
	[Register ("net/eldarel/android/vision/review/multipage/previews/PreviewFragmentListener", "", "Net.Eldarel.Android.Vision.Review.Multipage.Previews.IPreviewFragmentListenerInvoker")]
	public interface IPreviewFragmentListener : IJavaObject, IJavaPeerable {
		/// <summary>
		/// The parameter is the concrete ImageDocument class from the Document namespace, as named
		/// in the JNI signature.
		/// </summary>
		[Register ("onDeleteDocument", "(Lnet/eldarel/android/vision/document/ImageDocument;)V", "GetOnDeleteDocument_Lnet_eldarel_android_vision_document_ImageDocument_Handler:Net.Eldarel.Android.Vision.Review.Multipage.Previews.IPreviewFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnDeleteDocument (Net.Eldarel.Android.Vision.Document.ImageDocument p0);

		[Register ("onRetryUpload", "(Lnet/eldarel/android/vision/document/ImageDocument;)V", "GetOnRetryUpload_Lnet_eldarel_android_vision_document_ImageDocument_Handler:Net.Eldarel.Android.Vision.Review.Multipage.Previews.IPreviewFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnRetryUpload (Net.Eldarel.Android.Vision.Document.ImageDocument p0);

	}
}
