/*
 * Binds two static Java methods. One takes an Application and a MIME type string and returns a
 * boolean. The other takes an Activity and returns nothing. Both build a JNI argument array on the
 * stack, call through the shared JniPeerMembers cache and release any JNI references they created.
 * The answer and any side effect come entirely from the Java code.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Internal.Util
{
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='ApplicationHelper']"
	[global::Android.Runtime.Register ("net/eldarel/android/vision/internal/util/ApplicationHelper", DoNotGenerateAcw=true)]
	public sealed partial class ApplicationHelper : global::Java.Lang.Object {
		/// <summary>
		/// Holds the JNI class name and caches the method IDs that both static methods look up by
		/// their key strings.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/internal/util/ApplicationHelper", typeof (ApplicationHelper));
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

		internal ApplicationHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}


// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='ApplicationHelper']/method[@name='isDefaultForMimeType' and count(parameter)=2 and parameter[1][@type='android.app.Application'] and parameter[2][@type='java.lang.String']]"
		[Register ("isDefaultForMimeType", "(Landroid/app/Application;Ljava/lang/String;)Z", "")]
		public static unsafe bool IsDefaultForMimeType (global::Android.App.Application app, string mimeType)
		{
			// The signature takes an Application and a String and returns Z (boolean). Its order
			// matches the two argument slots filled below.
			const string __id = "isDefaultForMimeType.(Landroid/app/Application;Ljava/lang/String;)Z";
			// The MIME type is the only value this method turns into a new local reference, so it
			// is the only one deleted in finally.
			IntPtr native_mimeType = JNIEnv.NewString (mimeType);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// The Application is already a Java object, so only its handle is passed. No
				// reference is created or released for it.
				__args [0] = new JniArgumentValue (app == null ? IntPtr.Zero : ((global::Java.Lang.Object) app).Handle);
				__args [1] = new JniArgumentValue (native_mimeType);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_mimeType);
			}
		}


// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='ApplicationHelper']/method[@name='startApplicationDetailsSettings' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
		[Register ("startApplicationDetailsSettings", "(Landroid/app/Activity;)V", "")]
		public static unsafe void StartApplicationDetailsSettings (global::Android.App.Activity activity)
		{
			const string __id = "startApplicationDetailsSettings.(Landroid/app/Activity;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null activity reaches Java as a null reference. What happens then is up to the
				// Java method.
				__args [0] = new JniArgumentValue (activity == null ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
			}
		}

	}
}
