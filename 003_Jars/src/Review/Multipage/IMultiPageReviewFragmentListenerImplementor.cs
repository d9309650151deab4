/*
 * Adapts the three Java listener callbacks to C# events. Each callback method reads its handler
 * field once and, if a handler is set, raises it with the sender given at construction. The
 * constructor first creates the matching Java object through its no-argument constructor, so Java
 * code can hold this object as its listener.
 */
using System;
using Android.Runtime;

namespace Net.Eldarel.Android.Vision.Review.Multipage {

	public class ProceedToAnalysisScreenEventArgs : EventArgs {
		private Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument p0;

		public ProceedToAnalysisScreenEventArgs (Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument p0)
		{
			this.p0 = p0;
		}

		public Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument P0 {
			get { return p0; }
		}
	}

	[global::Android.Runtime.Register ("mono/net/eldarel/android/vision/review/multipage/MultiPageReviewFragmentListenerImplementor")]
	internal sealed class IMultiPageReviewFragmentListenerImplementor : Java.Lang.Object, IMultiPageReviewFragmentListener {
		object sender;

		/// <summary>
		/// The Java instance is created and its local reference is handed to the base before
		/// FinishCreateInstance runs the Java constructor for that handle.
		/// </summary>
		public IMultiPageReviewFragmentListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/net/eldarel/android/vision/review/multipage/MultiPageReviewFragmentListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		public EventHandler? OnImportedDocumentReviewCancelledHandler;
		public void OnImportedDocumentReviewCancelled ()
		{
			// Copying the field to a local first means a handler removed between the null check
			// and the call cannot cause a NullReferenceException.
			var __h = OnImportedDocumentReviewCancelledHandler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}

		public EventHandler<ProceedToAnalysisScreenEventArgs>? OnProceedToAnalysisScreenHandler;
		public void OnProceedToAnalysisScreen (Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument? p0)
		{
			var __h = OnProceedToAnalysisScreenHandler;
			// The document is passed through as received, including null.
			if (__h != null)
				__h (sender, new ProceedToAnalysisScreenEventArgs (p0));
		}

		public EventHandler? OnReturnToCameraScreenHandler;
		public void OnReturnToCameraScreen ()
		{
			var __h = OnReturnToCameraScreenHandler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}

		/// <summary>
		/// Returns true only when all three handler fields are null.
		/// </summary>
		internal static bool __IsEmpty (IMultiPageReviewFragmentListenerImplementor value)
		{
			return
				value.OnImportedDocumentReviewCancelledHandler == null &&
				value.OnProceedToAnalysisScreenHandler == null &&
				value.OnReturnToCameraScreenHandler == null;
		}
	}
}
