/*
 * Checks the generated implementor that turns calls on the camera screen's listener into .NET
 * events. A direct call, and a call arriving through the JNI native registered for it, both reach
 * the attached handler. The implementor reports itself empty until a handler is attached.
 */
using System;
using Android.Runtime;
using Net.Eldarel.Android.Vision;
using Net.Eldarel.Android.Vision.Camera;
using Net.Eldarel.Android.Vision.Document;
using Xunit;

namespace Net.Eldarel.Android.Vision.Tests
{
	// The camera screen reports to a listener; the binding's implementor turns those calls into .NET events.
	public class CameraFragmentListenerTests
	{
		// A Java object of the class, as the capture library would hand one over.
		static T JavaObject<T> (string jniClass) where T : class, IJavaObject
			=> Java.Lang.Object.GetObject<T> (JNIEnv.StartCreateInstance (jniClass, "()V"), JniHandleOwnership.TransferLocalRef);

		[Fact]
		public void CheckImportedDocumentRaisesItsEventWithDocumentAndCallback ()
		{
			var sender = new object ();
			// The object passed to the constructor is what the event hands over as its sender, as
			// the first assertion checks.
			var listener = new ICameraFragmentListenerImplementor (sender);
			object raisedBy = null;
			CheckImportedDocumentEventArgs raised = null;
			listener.OnCheckImportedDocumentHandler += (s, e) => { raisedBy = s; raised = e; };
			var document = JavaObject<IDocument> ("net/eldarel/android/vision/document/PdfDocument");
			var callback = JavaObject<ICameraFragmentListenerDocumentCheckResultCallback> ("net/eldarel/android/vision/camera/CameraFragmentListener$DocumentCheckResultCallback");

			listener.OnCheckImportedDocument (document, callback);

			Assert.Same (sender, raisedBy);
			// Assert.Same checks reference identity, so the event args must carry the very
			// wrappers passed in, not new peers of the same Java objects.
			Assert.Same (document, raised.P0);
			Assert.Same (callback, raised.P1);
		}

		[Fact]
		public void DocumentCallFromJavaRaisesDocumentAvailableWithThePeerOfItsDocument ()
		{
			var listener = new ICameraFragmentListenerImplementor (this);
			DocumentAvailableEventArgs raised = null;
			listener.OnDocumentAvailableHandler += (s, e) => raised = e;
			var javaDocument = JNIEnv.StartCreateInstance ("net/eldarel/android/vision/document/ImageDocument", "()V");
			// What the runtime registers for onDocumentAvailable: the handler named in the interface's [Register] connector.
			var javaCall = JNIEnv.RegisterJniNatives (typeof (ICameraFragmentListenerImplementor)) ["onDocumentAvailable.(Lnet/eldarel/android/vision/Document;)V"];

			// The native receives the JNI environment pointer (zero here), the listener's handle
			// as the Java this, and the raw document handle, so the handler must wrap that handle
			// itself.
			javaCall.DynamicInvoke (IntPtr.Zero, listener.Handle, javaDocument);

			// The peer is typed after the Java object's runtime class, ImageDocument, although the
			// registered signature names only Document.
			var document = Assert.IsType<ImageDocument> (raised.P0);
			Assert.Equal (javaDocument, document.Handle);
		}

		[Fact]
		public void ImplementorCountsAsEmptyUntilAHandlerIsAttached ()
		{
			var listener = new ICameraFragmentListenerImplementor (this);
			// A fresh implementor counts as empty, and attaching any single handler, here OnError,
			// is enough to change that.
			Assert.True (ICameraFragmentListenerImplementor.__IsEmpty (listener));

			listener.OnErrorHandler += (s, e) => { };

			Assert.False (ICameraFragmentListenerImplementor.__IsEmpty (listener));
		}
	}
}
