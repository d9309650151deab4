/*
 * Adapts a Java listener interface to C# events. Construction creates a Java peer object under the
 * registered class name. Each Java callback wraps its arguments in an EventArgs object and invokes
 * the matching public handler field, passing the sender given to the constructor. A callback whose
 * handler is unassigned is silently dropped. Both OnProceedToAnalysisScreen overloads feed one
 * handler, and __IsEmpty reports whether any handler is still assigned.
 */
using Net.Eldarel.Android.Vision.Review;
using System;
using System.Collections.Generic;
using static Android.Runtime.JNIEnv;

namespace Net.Eldarel.Android.Vision.Review {
	/// <summary>
	/// This name must match the class name passed to StartCreateInstance in the constructor, since
	/// both refer to the same Java class.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("mono/net/eldarel/android/vision/review/ReviewFragmentListenerImplementor")]
	internal sealed class IReviewFragmentListenerImplementor : global::Java.Lang.Object, IReviewFragmentListener {

		/// <summary>
		/// Every raised event receives this object as its sender, not this listener instance.
		/// </summary>
		object sender;

		public EventHandler<DocumentReviewedAndAnalyzedEventArgs> OnDocumentReviewedAndAnalyzedHandler;
		public EventHandler<DocumentWasRotatedEventArgs> OnDocumentWasRotatedHandler;
		public EventHandler<ErrorEventArgs> OnErrorHandler;
		public EventHandler<ExtractionsAvailableEventArgs> OnExtractionsAvailableHandler;
		public EventHandler<ProceedToAnalysisScreenEventArgs> OnProceedToAnalysisScreenHandler;
		public EventHandler<ProceedToNoExtractionsScreenEventArgs> OnProceedToNoExtractionsScreenHandler;
		public EventHandler<ShouldAnalyzeDocumentEventArgs> OnShouldAnalyzeDocumentHandler;

		/// <summary>
		/// StartCreateInstance builds the Java object through its no-argument constructor, "()V",
		/// and TransferLocalRef hands the returned local reference to this peer;
		/// FinishCreateInstance must then run with the same signature before the object is used.
		/// </summary>
		public IReviewFragmentListenerImplementor (object sender) : base (StartCreateInstance ("mono/net/eldarel/android/vision/review/ReviewFragmentListenerImplementor", "()V", Array.Empty<global::Android.Runtime.JValue> ()), global::Android.Runtime.JniHandleOwnership.TransferLocalRef)
		{
			FinishCreateInstance (Handle, "()V", Array.Empty<global::Android.Runtime.JValue> ());

			this.sender = sender;
		}

		public void OnDocumentReviewedAndAnalyzed (IDocument p0)
		{
			// Copying the delegate to a local keeps a handler removed between the null check and
			// the call from causing a null invocation.
			var handler = OnDocumentReviewedAndAnalyzedHandler;
			if (handler != null)
				handler (this.sender, new DocumentReviewedAndAnalyzedEventArgs (p0));
		}

		/// <summary>
		/// Both integers are passed to the event args unchanged.
		/// </summary>
		public void OnDocumentWasRotated (IDocument p0, int p1, int p2)
		{
			var handler = OnDocumentWasRotatedHandler;
			if (handler != null)
				handler (this.sender, new DocumentWasRotatedEventArgs (p0, p1, p2));
		}

		public void OnError (EldarelVisionError p0)
		{
			var handler = OnErrorHandler;
			if (handler != null)
				handler (this.sender, new ErrorEventArgs (p0));
		}

		public void OnExtractionsAvailable (IDictionary<string, Network.Model.EldarelVisionSpecificExtraction> p0)
		{
			var handler = OnExtractionsAvailableHandler;
			if (handler != null)
				handler (this.sender, new ExtractionsAvailableEventArgs (p0));
		}

		public void OnProceedToAnalysisScreen (IDocument p0)
		{
			var handler = OnProceedToAnalysisScreenHandler;
			if (handler != null)
				handler (this.sender, new ProceedToAnalysisScreenEventArgs (p0));
		}

		/// <summary>
		/// This overload raises the same handler as the one-argument version, adding the string to
		/// the event args.
		/// </summary>
		public void OnProceedToAnalysisScreen (IDocument p0, string p1)
		{
			var handler = OnProceedToAnalysisScreenHandler;
			if (handler != null)
				handler (this.sender, new ProceedToAnalysisScreenEventArgs (p0, p1));
		}

		public void OnProceedToNoExtractionsScreen (IDocument p0)
		{
			var handler = OnProceedToNoExtractionsScreenHandler;
			if (handler != null)
				handler (this.sender, new ProceedToNoExtractionsScreenEventArgs (p0));
		}

		public void OnShouldAnalyzeDocument (IDocument p0)
		{
			var handler = OnShouldAnalyzeDocumentHandler;
			if (handler != null)
				handler (this.sender, new ShouldAnalyzeDocumentEventArgs (p0));
		}

		/// <summary>
		/// Returns true only when every handler field is null; a null value argument throws
		/// NullReferenceException.
		/// </summary>
		internal static bool __IsEmpty (global::Net.Eldarel.Android.Vision.Review.IReviewFragmentListenerImplementor value)
		{
			return value.OnDocumentReviewedAndAnalyzedHandler == null && value.OnDocumentWasRotatedHandler == null && value.OnErrorHandler == null && value.OnExtractionsAvailableHandler == null && value.OnProceedToAnalysisScreenHandler == null && value.OnProceedToAnalysisScreenHandler == null && value.OnProceedToNoExtractionsScreenHandler == null && value.OnShouldAnalyzeDocumentHandler == null;
		}
	}
}
