/*
 * Declares the callbacks Java raises on a camera-fragment listener: an imported document to check,
 * a captured document, an error, extractions, a multi-page document for review, and a QR code
 * document. Each Register attribute maps the member to its Java name and JNI signature, plus a
 * handler getter on ICameraFragmentListenerInvoker used for calls arriving from Java.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Camera {

	[Register ("net/eldarel/android/vision/camera/CameraFragmentListener", "", "Net.Eldarel.Android.Vision.Camera.ICameraFragmentListenerInvoker")]
	public interface ICameraFragmentListener : IJavaObject, IJavaPeerable {
		/// <summary>
		/// The second parameter is a Java CameraFragmentListener$DocumentCheckResultCallback, the $
		/// naming a nested class. Here it is typed as
		/// ICameraFragmentListenerDocumentCheckResultCallback, through which the check result is
		/// handed back.
		/// </summary>
		[Register ("onCheckImportedDocument", "(Lnet/eldarel/android/vision/Document;Lnet/eldarel/android/vision/camera/CameraFragmentListener$DocumentCheckResultCallback;)V", "GetOnCheckImportedDocument_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_camera_CameraFragmentListener_DocumentCheckResultCallback_Handler:Net.Eldarel.Android.Vision.Camera.ICameraFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnCheckImportedDocument (global::Net.Eldarel.Android.Vision.IDocument p0, global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentListenerDocumentCheckResultCallback p1);

		[Register ("onDocumentAvailable", "(Lnet/eldarel/android/vision/Document;)V", "GetOnDocumentAvailable_Lnet_eldarel_android_vision_Document_Handler:Net.Eldarel.Android.Vision.Camera.ICameraFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnDocumentAvailable (global::Net.Eldarel.Android.Vision.IDocument p0);

		[Register ("onError", "(Lnet/eldarel/android/vision/EldarelVisionError;)V", "GetOnError_Lnet_eldarel_android_vision_EldarelVisionError_Handler:Net.Eldarel.Android.Vision.Camera.ICameraFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnError (global::Net.Eldarel.Android.Vision.EldarelVisionError p0);

		/// <summary>
		/// A java.util.Map from Java, presented as an IDictionary of string keys to
		/// EldarelVisionSpecificExtraction values.
		/// </summary>
		[Register ("onExtractionsAvailable", "(Ljava/util/Map;)V", "GetOnExtractionsAvailable_Ljava_util_Map_Handler:Net.Eldarel.Android.Vision.Camera.ICameraFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnExtractionsAvailable (global::System.Collections.Generic.IDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction> p0);

		/// <summary>
		/// Receives the Java EldarelVisionMultiPageDocument wrapped as its managed peer type.
		/// </summary>
		[Register ("onProceedToMultiPageReviewScreen", "(Lnet/eldarel/android/vision/document/EldarelVisionMultiPageDocument;)V", "GetOnProceedToMultiPageReviewScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_Handler:Net.Eldarel.Android.Vision.Camera.ICameraFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnProceedToMultiPageReviewScreen (global::Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument p0);

		/// <summary>
		/// Receives the Java QRCodeDocument wrapped as its managed peer type.
		/// </summary>
		[Register ("onQRCodeAvailable", "(Lnet/eldarel/android/vision/document/QRCodeDocument;)V", "GetOnQRCodeAvailable_Lnet_eldarel_android_vision_document_QRCodeDocument_Handler:Net.Eldarel.Android.Vision.Camera.ICameraFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnQRCodeAvailable (global::Net.Eldarel.Android.Vision.Document.QRCodeDocument p0);
	}
}
