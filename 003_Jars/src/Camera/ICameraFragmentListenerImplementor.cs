/*
 * Turns Java calls on a camera fragment listener into managed events. The constructor creates a
 * Java peer under the class name given in the Register attribute. Each listener method wraps its
 * parameters in the matching event-args type and invokes that callback's handler field with the
 * stored sender. Handlers are public delegate fields, a callback with no handler does nothing, and
 * __IsEmpty reports whether any handler is set.
 */
using System;
using Android.Runtime;

namespace Net.Eldarel.Android.Vision.Camera {

[global::Android.Runtime.Register ("mono/net/eldarel/android/vision/camera/CameraFragmentListenerImplementor")]
internal sealed class ICameraFragmentListenerImplementor : global::Java.Lang.Object, global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentListener {

		/// <summary>
		/// Passed as the sender argument of every event raised here, so handlers see the owning
		/// object rather than this listener.
		/// </summary>
		object sender;

		public ICameraFragmentListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/net/eldarel/android/vision/camera/CameraFragmentListenerImplementor", "()V"),
			JniHandleOwnership.TransferLocalRef)
		{
			// The base constructor only allocated the Java object from the class name and took
			// over its local reference. This call runs the Java no-argument constructor ("()V") on
			// that handle, so the peer is initialized before sender is stored.
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}
		
#pragma warning disable 0169
		public void OnCheckImportedDocument (global::Net.Eldarel.Android.Vision.IDocument p0, global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentListenerDocumentCheckResultCallback p1)
		{
			// The handler is read once into a local, so an unsubscription between the null check
			// and the call cannot turn the invocation into a call on null.
			var __h = OnCheckImportedDocumentHandler;
			if (__h != null)
				__h (sender, new CheckImportedDocumentEventArgs (p0, p1));
		}

		public void OnDocumentAvailable (global::Net.Eldarel.Android.Vision.IDocument p0)
		{
			var __h = OnDocumentAvailableHandler;
			if (__h != null)
				__h (sender, new DocumentAvailableEventArgs (p0));
		}

		public void OnError (global::Net.Eldarel.Android.Vision.EldarelVisionError p0)
		{
			var __h = OnErrorHandler;
			if (__h != null)
				__h (sender, new ErrorEventArgs (p0));
		}

		public void OnExtractionsAvailable (global::System.Collections.Generic.IDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction> p0)
		{
			var __h = OnExtractionsAvailableHandler;
			if (__h != null)
				__h (sender, new ExtractionsAvailableEventArgs (p0));
		}

		public void OnProceedToMultiPageReviewScreen (global::Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument p0)
		{
			var __h = OnProceedToMultiPageReviewScreenHandler;
			if (__h != null)
				__h (sender, new ProceedToMultiPageReviewScreenEventArgs (p0));
		}

		public void OnQRCodeAvailable (global::Net.Eldarel.Android.Vision.Document.QRCodeDocument p0)
		{
			var __h = OnQRCodeAvailableHandler;
			if (__h != null)
				__h (sender, new QRCodeAvailableEventArgs (p0));
		}
#pragma warning restore 0169

	/// <summary>
	/// Returns true only when all six handler fields are null; a null value argument throws a
	/// NullReferenceException.
	/// </summary>
	internal static bool __IsEmpty (ICameraFragmentListenerImplementor value)
	{
		return value.OnCheckImportedDocumentHandler == null && value.OnDocumentAvailableHandler == null && value.OnErrorHandler == null && value.OnExtractionsAvailableHandler == null && value.OnProceedToMultiPageReviewScreenHandler == null && value.OnQRCodeAvailableHandler == null;
	}

#pragma warning disable 0169
	public EventHandler<global::Net.Eldarel.Android.Vision.Camera.CheckImportedDocumentEventArgs> OnCheckImportedDocumentHandler;

	public EventHandler<global::Net.Eldarel.Android.Vision.Camera.DocumentAvailableEventArgs> OnDocumentAvailableHandler;

	public EventHandler<global::Net.Eldarel.Android.Vision.Camera.ErrorEventArgs> OnErrorHandler;

	public EventHandler<global::Net.Eldarel.Android.Vision.Camera.ExtractionsAvailableEventArgs> OnExtractionsAvailableHandler;

	public EventHandler<global::Net.Eldarel.Android.Vision.Camera.ProceedToMultiPageReviewScreenEventArgs> OnProceedToMultiPageReviewScreenHandler;

	public EventHandler<global::Net.Eldarel.Android.Vision.Camera.QRCodeAvailableEventArgs> OnQRCodeAvailableHandler;
#pragma warning restore 0169
}
}
