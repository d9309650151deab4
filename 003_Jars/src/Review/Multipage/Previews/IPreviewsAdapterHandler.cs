/*
 * Lets the previews adapter ask its owner which PreviewFragment.ErrorButtonAction fits a given
 * EldarelVisionDocumentError. Alongside the bound Java interface, the delegate
 * PreviewsAdapterHandler has the same parameter and return type as GetErrorButtonAction, so one
 * method body can serve as either.
 */
using Android.Runtime;
using Java.Interop;
using Net.Eldarel.Android.Vision.Document;
using Net.Eldarel.Android.Vision.Review.Multipage.Previews;

namespace Net.Eldarel.Android.Vision.Review.Multipage.Previews {
	[Register ("net/eldarel/android/vision/review/multipage/previews/PreviewsAdapterListener", "", "Net.Eldarel.Android.Vision.Review.Multipage.Previews.IPreviewsAdapterListenerInvoker")]
	public interface IPreviewsAdapterListener : IJavaObject, IJavaPeerable {
		/// <summary>
		/// The $ in the return type's JNI name marks ErrorButtonAction as nested in
		/// PreviewFragment, which is why it appears here as PreviewFragment.ErrorButtonAction.
		/// </summary>
		[Register ("getErrorButtonAction", "(Lnet/eldarel/android/vision/document/EldarelVisionDocumentError;)Lnet/eldarel/android/vision/review/multipage/previews/PreviewFragment$ErrorButtonAction;", "GetGetErrorButtonAction_Lnet_eldarel_android_vision_document_EldarelVisionDocumentError_Handler:Net.Eldarel.Android.Vision.Review.Multipage.Previews.IPreviewsAdapterListenerInvoker, Net.Eldarel.Android.Vision")]
		Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewFragment.ErrorButtonAction GetErrorButtonAction (Net.Eldarel.Android.Vision.Document.EldarelVisionDocumentError p0);
	}

	public delegate Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewFragment.ErrorButtonAction PreviewsAdapterHandler (Net.Eldarel.Android.Vision.Document.EldarelVisionDocumentError p0);
}
