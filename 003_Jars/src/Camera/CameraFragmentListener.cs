/*
 * Binds a nested Java callback interface through which a document check reports either acceptance,
 * or rejection with a string. The invoker follows the same pattern as the camera-fragment invoker.
 * C# calls look up each Java method ID lazily on the wrapped object's class and call it through
 * JNI. Java calls enter through the `n_` methods, which the cached handler delegates point to, and
 * these forward to the managed implementation. `class_ref` is created in the constructor and
 * released in `Dispose`.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Camera
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='net.eldarel.android.vision.camera']/interface[@name='CameraFragmentListener.DocumentCheckResultCallback']"
	[global::Android.Runtime.Register("net/eldarel/android/vision/camera/CameraFragmentListener$DocumentCheckResultCallback", DoNotGenerateAcw=true)]
	public interface ICameraFragmentListenerDocumentCheckResultCallback : global::Java.Lang.IObject
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.camera']/interface[@name='CameraFragmentListener']/interface[@name='CameraFragmentListener.DocumentCheckResultCallback']/method[@name='documentAccepted' and count(parameter)=0]"
		[global::Android.Runtime.Register("documentAccepted", "()V", "GetDocumentAcceptedHandler")]
		void DocumentAccepted();

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.camera']/interface[@name='CameraFragmentListener']/interface[@name='CameraFragmentListener.DocumentCheckResultCallback']/method[@name='documentRejected' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register("documentRejected", "(Ljava/lang/String;)V", "GetDocumentRejected_Ljava_lang_String_Handler")]
		void DocumentRejected(string p0);

	}

	[global::Android.Runtime.Register ("net/eldarel/android/vision/camera/CameraFragmentListener$DocumentCheckResultCallback", DoNotGenerateAcw=true)]
	internal class ICameraFragmentListenerDocumentCheckResultCallbackInvoker : global::Java.Lang.Object, global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentListenerDocumentCheckResultCallback {
		/// <summary>
		/// Global reference to the wrapped object's runtime class, used for method ID lookups and
		/// freed in `Dispose`.
		/// </summary>
		IntPtr class_ref;

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public static new ICameraFragmentListenerDocumentCheckResultCallback GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<ICameraFragmentListenerDocumentCheckResultCallback> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Checks that the object implements the nested callback interface and throws before
			// construction if it does not. The nested Java type is named with `$` in JNI form and
			// with `.` in the message.
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "net.eldarel.android.vision.camera.CameraFragmentListener.DocumentCheckResultCallback"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Frees the class reference only while it is set, then zeroes it so repeated disposal
			// does not free it twice.
			if (this.class_ref != IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ICameraFragmentListenerDocumentCheckResultCallbackInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// Promotes the class's local reference to a global one so it outlives this JNI frame,
			// then releases the local one.
			IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (Handle);
			this.class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Shared table keyed by the nested Java type name; it backs `java_class_ref` and
		/// `ThresholdType`.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/camera/CameraFragmentListener$DocumentCheckResultCallback", typeof (ICameraFragmentListenerDocumentCheckResultCallbackInvoker));
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Delegate for `documentAccepted` calls from Java, created on first request and reused
		/// after that.
		/// </summary>
		private static Delegate cb_documentAccepted;
		static Delegate GetDocumentAcceptedHandler ()
		{
			if (cb_documentAccepted == null)
				cb_documentAccepted = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_DocumentAccepted);
			return cb_documentAccepted;
		}

		static void n_DocumentAccepted (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed callback for the Java `this` without taking ownership and forwards
			// the call.
			global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentListenerDocumentCheckResultCallback __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentListenerDocumentCheckResultCallback> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.DocumentAccepted ();
		}

		IntPtr id_documentAccepted;
		public unsafe void DocumentAccepted ()
		{
			// The method ID is resolved once against the concrete class and cached in the field.
			if (id_documentAccepted == IntPtr.Zero)
				id_documentAccepted = JNIEnv.GetMethodID (class_ref, "documentAccepted", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_documentAccepted);
		}

		/// <summary>
		/// Delegate for `documentRejected` calls from Java; the third `IntPtr` carries the Java
		/// string.
		/// </summary>
		private static Delegate cb_documentRejected_Ljava_lang_String_;
		static Delegate GetDocumentRejected_Ljava_lang_String_Handler ()
		{
			if (cb_documentRejected_Ljava_lang_String_ == null)
				cb_documentRejected_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_DocumentRejected_Ljava_lang_String_);
			return cb_documentRejected_Ljava_lang_String_;
		}

		static void n_DocumentRejected_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentListenerDocumentCheckResultCallback __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentListenerDocumentCheckResultCallback> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Copies the rejection text into a .NET string; the caller keeps its Java reference.
			string p0 = JNIEnv.GetString (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.DocumentRejected (p0);
		}

		IntPtr id_documentRejected_Ljava_lang_String_;
		public unsafe void DocumentRejected (string p0)
		{
			if (id_documentRejected_Ljava_lang_String_ == IntPtr.Zero)
				id_documentRejected_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "documentRejected", "(Ljava/lang/String;)V");
			// The text becomes a local Java string reference, which this method frees after the
			// call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			JNIEnv.CallVoidMethod  (Handle, id_documentRejected_Ljava_lang_String_, __args);
			// Must come after `CallVoidMethod`, because the Java side reads the string during that
			// call.
			JNIEnv.DeleteLocalRef (native_p0);
		}

	}
}
