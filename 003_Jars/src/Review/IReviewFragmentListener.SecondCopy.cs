using Android.Runtime;

namespace Net.Eldarel.Android.Vision.Review
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='net.eldarel.android.vision.review']/interface[@name='ReviewFragmentListener']"
	[Register ("net/eldarel/android/vision/review/ReviewFragmentListener", DoNotGenerateAcw=true)]
	public partial interface IReviewFragmentListener : global::Java.Lang.IObject {
		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.review']/interface[@name='ReviewFragmentListener']/method[@name='onDocumentReviewedAndAnalyzed' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.Document']]"
		[Register ("onDocumentReviewedAndAnalyzed", "(Lnet/eldarel/android/vision/Document;)V", "GetOnDocumentReviewedAndAnalyzed_Lnet_eldarel_android_vision_Document_Handler:Net.Eldarel.Android.Vision.Review.IReviewFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnDocumentReviewedAndAnalyzed (global::Net.Eldarel.Android.Vision.IDocument p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.review']/interface[@name='ReviewFragmentListener']/method[@name='onDocumentWasRotated' and count(parameter)=3 and parameter[1][@type='net.eldarel.android.vision.Document'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("onDocumentWasRotated", "(Lnet/eldarel/android/vision/Document;II)V", "GetOnDocumentWasRotated_Lnet_eldarel_android_vision_Document_IIHandler:Net.Eldarel.Android.Vision.Review.IReviewFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnDocumentWasRotated (global::Net.Eldarel.Android.Vision.IDocument p0, int p1, int p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.review']/interface[@name='ReviewFragmentListener']/method[@name='onError' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.EldarelVisionError']]"
		[Register ("onError", "(Lnet/eldarel/android/vision/EldarelVisionError;)V", "GetOnError_Lnet_eldarel_android_vision_EldarelVisionError_Handler:Net.Eldarel.Android.Vision.Review.IReviewFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnError (global::Net.Eldarel.Android.Vision.EldarelVisionError p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.review']/interface[@name='ReviewFragmentListener']/method[@name='onExtractionsAvailable' and count(parameter)=1 and parameter[1][@type='java.util.Map&lt;java.lang.String, net.eldarel.android.vision.network.model.EldarelVisionSpecificExtraction&gt;']]"
		[Register ("onExtractionsAvailable", "(Ljava/util/Map;)V", "GetOnExtractionsAvailable_Ljava_util_Map_Handler:Net.Eldarel.Android.Vision.Review.IReviewFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnExtractionsAvailable (global::System.Collections.Generic.IDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction> p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.review']/interface[@name='ReviewFragmentListener']/method[@name='onProceedToAnalysisScreen' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.Document']]"
		[Register ("onProceedToAnalysisScreen", "(Lnet/eldarel/android/vision/Document;)V", "GetOnProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_Handler:Net.Eldarel.Android.Vision.Review.IReviewFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnProceedToAnalysisScreen (global::Net.Eldarel.Android.Vision.IDocument p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.review']/interface[@name='ReviewFragmentListener']/method[@name='onProceedToAnalysisScreen' and count(parameter)=2 and parameter[1][@type='net.eldarel.android.vision.Document'] and parameter[2][@type='java.lang.String']]"
		[Register ("onProceedToAnalysisScreen", "(Lnet/eldarel/android/vision/Document;Ljava/lang/String;)V", "GetOnProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_Ljava_lang_String_Handler:Net.Eldarel.Android.Vision.Review.IReviewFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnProceedToAnalysisScreen (global::Net.Eldarel.Android.Vision.IDocument p0, string p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.review']/interface[@name='ReviewFragmentListener']/method[@name='onProceedToNoExtractionsScreen' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.Document']]"
		[Register ("onProceedToNoExtractionsScreen", "(Lnet/eldarel/android/vision/Document;)V", "GetOnProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_Handler:Net.Eldarel.Android.Vision.Review.IReviewFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnProceedToNoExtractionsScreen (global::Net.Eldarel.Android.Vision.IDocument p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.review']/interface[@name='ReviewFragmentListener']/method[@name='onShouldAnalyzeDocument' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.Document']]"
		[Register ("onShouldAnalyzeDocument", "(Lnet/eldarel/android/vision/Document;)V", "GetOnShouldAnalyzeDocument_Lnet_eldarel_android_vision_Document_Handler:Net.Eldarel.Android.Vision.Review.IReviewFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnShouldAnalyzeDocument (global::Net.Eldarel.Android.Vision.IDocument p0);
	}
}
