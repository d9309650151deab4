/*
 * Exposes a static Java helper that turns a stream into a byte array; managed callers pass a
 * System.IO.Stream, which is wrapped as a Java InputStream for the length of the call.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Internal.Util
{
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='StreamHelper']"
	[global::Android.Runtime.Register ("net/eldarel/android/vision/internal/util/StreamHelper", DoNotGenerateAcw=true)]
	public sealed partial class StreamHelper : global::Java.Lang.Object
	{
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The only constructor wraps an existing reference and is internal, so managed code uses
		/// the class only through its static method.
		/// </summary>
		internal StreamHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='StreamHelper']/method[@name='inputStreamToByteArray' and count(parameter)=1 and parameter[1][@type='java.io.InputStream']]"
		[Register ("inputStreamToByteArray", "(Ljava/io/InputStream;)[B", "")]
		public static unsafe byte[] InputStreamToByteArray (global::System.IO.Stream inputStream)
		{
			const string __id = "inputStreamToByteArray.(Ljava/io/InputStream;)[B";
			// InputStreamAdapter wraps the managed stream as a Java InputStream and returns a
			// local reference, which the finally block frees even if the Java call throws.
			IntPtr native_inputStream = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (inputStream);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_inputStream);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The Java byte array is copied into a new managed byte[] and its local reference
				// released; a null Java result gives null.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				JNIEnv.DeleteLocalRef (native_inputStream);
			}
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/internal/util/StreamHelper", typeof (StreamHelper));
	}
}
