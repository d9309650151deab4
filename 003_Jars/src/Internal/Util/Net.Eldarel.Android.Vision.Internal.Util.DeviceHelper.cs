/*
 * Binds two static Java methods that each take a Context and return a Java string. Both pass the
 * context handle in a single-slot argument array and invoke through the shared JniPeerMembers
 * cache. Each converts the returned string reference into a .NET string, letting GetString release
 * the local reference.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Internal.Util
{
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='DeviceHelper']"
	[global::Android.Runtime.Register ("net/eldarel/android/vision/internal/util/DeviceHelper", DoNotGenerateAcw=true)]
	public sealed partial class DeviceHelper : global::Java.Lang.Object {
		/// <summary>
		/// Keyed by the JNI class name. Both methods below resolve their method IDs through this
		/// instance.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/internal/util/DeviceHelper", typeof (DeviceHelper));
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

		internal DeviceHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}


// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='DeviceHelper']/method[@name='getDeviceOrientation' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getDeviceOrientation", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetDeviceOrientation (global::Android.Content.Context context)
		{
			// The result crosses JNI as a java.lang.String, so the .NET caller gets text. Whatever
			// set of values is possible is defined by the Java method alone.
			const string __id = "getDeviceOrientation.(Landroid/content/Context;)Ljava/lang/String;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// InvokeObjectMethod yields a local reference. TransferLocalRef hands ownership to
				// GetString, which frees it after copying the characters.
				return JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod (__id, __args).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}


// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='DeviceHelper']/method[@name='getDeviceType' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getDeviceType", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetDeviceType (global::Android.Content.Context context)
		{
			const string __id = "getDeviceType.(Landroid/content/Context;)Ljava/lang/String;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Same conversion as GetDeviceOrientation. Every call makes a new JNI call, and
				// nothing is kept between calls.
				return JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod (__id, __args).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}
}
