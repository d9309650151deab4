/*
 * Declares the callbacks Java raises on an analysis-fragment listener: a document to analyse, a
 * cancelled PDF-app dialog, an error, available extractions, and a move to the no-extractions
 * screen. Each Register attribute ties the member to its Java name, JNI signature, and a handler
 * getter on IAnalysisFragmentListenerInvoker.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Analysis {

	[Register ("net/eldarel/android/vision/analysis/AnalysisFragmentListener", "", "Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentListenerInvoker")]
	public interface IAnalysisFragmentListener : IJavaObject, IJavaPeerable {
		/// <summary>
		/// Java passes net/eldarel/android/vision/Document, seen here as IDocument.
		/// </summary>
		[Register ("onAnalyzeDocument", "(Lnet/eldarel/android/vision/Document;)V", "GetOnAnalyzeDocument_Lnet_eldarel_android_vision_Document_Handler:Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnAnalyzeDocument (global::Net.Eldarel.Android.Vision.IDocument p0);

		[Register ("onDefaultPDFAppAlertDialogCancelled", "()V", "GetOnDefaultPDFAppAlertDialogCancelledHandler:Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnDefaultPDFAppAlertDialogCancelled ();

		[Register ("onError", "(Lnet/eldarel/android/vision/EldarelVisionError;)V", "GetOnError_Lnet_eldarel_android_vision_EldarelVisionError_Handler:Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnError (global::Net.Eldarel.Android.Vision.EldarelVisionError p0);

		/// <summary>
		/// Java sends a java.util.Map; here it appears as an IDictionary from string keys to
		/// EldarelVisionSpecificExtraction values.
		/// </summary>
		[Register ("onExtractionsAvailable", "(Ljava/util/Map;)V", "GetOnExtractionsAvailable_Ljava_util_Map_Handler:Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnExtractionsAvailable (global::System.Collections.Generic.IDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction> p0);

		[Register ("onProceedToNoExtractionsScreen", "(Lnet/eldarel/android/vision/Document;)V", "GetOnProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_Handler:Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnProceedToNoExtractionsScreen (global::Net.Eldarel.Android.Vision.IDocument p0);
	}
}
