/*
 * Defines the callbacks a review fragment raises toward its host: errors, extraction results,
 * rotation of a document, and requests to go on to analysis or to a no-extractions screen. Four of
 * the eight members are marked Obsolete. The unmarked ones are OnError, OnExtractionsAvailable,
 * the two-argument OnProceedToAnalysisScreen and OnProceedToNoExtractionsScreen. Each is matched
 * to its Java method by the name and JNI signature in its Register attribute.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;
using Net.Eldarel.Android.Vision.Network.Model;

namespace Net.Eldarel.Android.Vision.Review {

	[Register ("net/eldarel/android/vision/review/ReviewFragmentListener", "", "Net.Eldarel.Android.Vision.Review.IReviewFragmentListenerInvoker")]
	public interface IReviewFragmentListener : IJavaObject, IJavaPeerable {
		/// <summary>
		/// The Java signature names the class net/eldarel/android/vision/Document, while the
		/// managed parameter is the interface IDocument.
		/// </summary>
		[Obsolete ("deprecated")]
		[Register ("onDocumentReviewedAndAnalyzed", "(Lnet/eldarel/android/vision/Document;)V", "GetOnDocumentReviewedAndAnalyzed_Lnet_eldarel_android_vision_Document_Handler:Net.Eldarel.Android.Vision.Review.IReviewFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnDocumentReviewedAndAnalyzed (Net.Eldarel.Android.Vision.IDocument p0);

		/// <summary>
		/// The JNI signature (Document;II)V means a document followed by two Java ints, and these
		/// arrive as p1 and p2.
		/// </summary>
		[Obsolete ("deprecated")]
		[Register ("onDocumentWasRotated", "(Lnet/eldarel/android/vision/Document;II)V", "GetOnDocumentWasRotated_Lnet_eldarel_android_vision_Document_IIHandler:Net.Eldarel.Android.Vision.Review.IReviewFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnDocumentWasRotated (Net.Eldarel.Android.Vision.IDocument p0, int p1, int p2);

		[Register ("onError", "(Lnet/eldarel/android/vision/EldarelVisionError;)V", "GetOnError_Lnet_eldarel_android_vision_EldarelVisionError_Handler:Net.Eldarel.Android.Vision.Review.IReviewFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnError (Net.Eldarel.Android.Vision.EldarelVisionError p0);

		/// <summary>
		/// Java passes a java.util.Map here; on the managed side it appears as an IDictionary from
		/// string keys to EldarelVisionSpecificExtraction values.
		/// </summary>
		[Register ("onExtractionsAvailable", "(Ljava/util/Map;)V", "GetOnExtractionsAvailable_Ljava_util_Map_Handler:Net.Eldarel.Android.Vision.Review.IReviewFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnExtractionsAvailable (System.Collections.Generic.IDictionary<string, Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction> p0);

		/// <summary>
		/// This overload and the next one share the Java name onProceedToAnalysisScreen. Only the
		/// JNI signature in each Register attribute tells them apart: the second adds a
		/// java.lang.String, which arrives as p1.
		/// </summary>
		[Obsolete ("deprecated")]
		[Register ("onProceedToAnalysisScreen", "(Lnet/eldarel/android/vision/Document;)V", "GetOnProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_Handler:Net.Eldarel.Android.Vision.Review.IReviewFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnProceedToAnalysisScreen (Net.Eldarel.Android.Vision.IDocument p0);

		[Register ("onProceedToAnalysisScreen", "(Lnet/eldarel/android/vision/Document;Ljava/lang/String;)V", "GetOnProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_Ljava_lang_String_Handler:Net.Eldarel.Android.Vision.Review.IReviewFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnProceedToAnalysisScreen (Net.Eldarel.Android.Vision.IDocument p00, string p1);

		[Register ("onProceedToNoExtractionsScreen", "(Lnet/eldarel/android/vision/Document;)V", "GetOnProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_Handler:Net.Eldarel.Android.Vision.Review.IReviewFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnProceedToNoExtractionsScreen (Net.Eldarel.Android.Vision.IDocument p0);

		[Obsolete ("deprecated")]
		[Register ("onShouldAnalyzeDocument", "(Lnet/eldarel/android/vision/Document;)V", "GetOnShouldAnalyzeDocument_Lnet_eldarel_android_vision_Document_Handler:Net.Eldarel.Android.Vision.Review.IReviewFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnShouldAnalyzeDocument (Net.Eldarel.Android.Vision.IDocument p0);

	}
}
