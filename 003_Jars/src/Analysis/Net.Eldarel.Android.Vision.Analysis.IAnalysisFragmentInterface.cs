/*
 * Declares the managed face of the Java interface AnalysisFragmentInterface: showing and hiding
 * errors, starting and stopping a scan animation, reporting analysis outcomes, and attaching an
 * IAnalysisFragmentListener. Each member's Register attribute pairs it with a Java method name, a
 * JNI signature, and a connector that names a handler getter on IAnalysisFragmentInterfaceInvoker.
 * The runtime uses these to route calls in both directions.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Analysis {

	/// <summary>
	/// The third argument names the type used to wrap Java objects that arrive typed as this
	/// interface.
	/// </summary>
	[Register ("net/eldarel/android/vision/analysis/AnalysisFragmentInterface", "", "Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentInterfaceInvoker")]
	public interface IAnalysisFragmentInterface : IJavaObject, IJavaPeerable {
		[Register ("hideError", "()V", "GetHideErrorHandler:Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentInterfaceInvoker, Net.Eldarel.Android.Vision")]
		void HideError ();

		[Register ("onDocumentAnalyzed", "()V", "GetOnDocumentAnalyzedHandler:Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentInterfaceInvoker, Net.Eldarel.Android.Vision")]
		void OnDocumentAnalyzed ();

		[Register ("onNoExtractionsFound", "()V", "GetOnNoExtractionsFoundHandler:Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentInterfaceInvoker, Net.Eldarel.Android.Vision")]
		void OnNoExtractionsFound ();

		/// <summary>
		/// The listener crosses as a Java AnalysisFragmentListener reference, so a managed
		/// implementation must also be a Java peer.
		/// </summary>
		[Register ("setListener", "(Lnet/eldarel/android/vision/analysis/AnalysisFragmentListener;)V", "GetSetListener_Lnet_eldarel_android_vision_analysis_AnalysisFragmentListener_Handler:Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentInterfaceInvoker, Net.Eldarel.Android.Vision")]
		void SetListener (global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentListener p0);

		/// <summary>
		/// Signature (Ljava/lang/String;I)V takes a string and an int and returns nothing; the two
		/// ShowError overloads differ only by signature, so each carries its own connector.
		/// </summary>
		[Register ("showError", "(Ljava/lang/String;I)V", "GetShowError_Ljava_lang_String_IHandler:Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentInterfaceInvoker, Net.Eldarel.Android.Vision")]
		void ShowError (string p0, int p1);

		/// <summary>
		/// This overload takes two strings and a View$OnClickListener; the $ marks the nested Java
		/// class mapped to View.IOnClickListener.
		/// </summary>
		[Register ("showError", "(Ljava/lang/String;Ljava/lang/String;Landroid/view/View$OnClickListener;)V", "GetShowError_Ljava_lang_String_Ljava_lang_String_Landroid_view_View_OnClickListener_Handler:Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentInterfaceInvoker, Net.Eldarel.Android.Vision")]
		void ShowError (string p0, string p1, global::Android.Views.View.IOnClickListener p2);

		[Register ("startScanAnimation", "()V", "GetStartScanAnimationHandler:Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentInterfaceInvoker, Net.Eldarel.Android.Vision")]
		void StartScanAnimation ();

		[Register ("stopScanAnimation", "()V", "GetStopScanAnimationHandler:Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentInterfaceInvoker, Net.Eldarel.Android.Vision")]
		void StopScanAnimation ();
	}
}
