/*
 * Binds three static Java methods that each take an Android Context. One returns a string and the
 * other two return booleans. Every call passes the context's handle, or a null reference when the
 * context is null, in a one-slot argument array. Each returns whatever the Java method reports,
 * and nothing is cached. For the string result, the text is copied into a .NET string and the
 * returned local reference is released in the same step.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Internal.Util
{
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='ContextHelper']"
	[global::Android.Runtime.Register ("net/eldarel/android/vision/internal/util/ContextHelper", DoNotGenerateAcw=true)]
	public sealed partial class ContextHelper : global::Java.Lang.Object {
		/// <summary>
		/// Shared cache of the Java class and of the method IDs for all three lookups below.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/internal/util/ContextHelper", typeof (ContextHelper));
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
		/// The constructor is not public, so code outside this assembly cannot create wrappers
		/// directly. It only wraps a Java reference that already exists.
		/// </summary>
		internal ContextHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}


// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='ContextHelper']/method[@name='getClientApplicationId' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("getClientApplicationId", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetClientApplicationId (global::Android.Content.Context context)
		{
			// The signature takes a Context and returns a java.lang.String, which is read back
			// through InvokeObjectMethod.
			const string __id = "getClientApplicationId.(Landroid/content/Context;)Ljava/lang/String;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// TransferLocalRef lets GetString delete the returned local reference after
				// copying the text, so references do not pile up across repeated calls.
				return JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod (__id, __args).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}


// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='ContextHelper']/method[@name='isPortraitOrientation' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("isPortraitOrientation", "(Landroid/content/Context;)Z", "")]
		public static unsafe bool IsPortraitOrientation (global::Android.Content.Context context)
		{
			// A Z return maps straight to bool, so no reference comes back and nothing needs
			// releasing.
			const string __id = "isPortraitOrientation.(Landroid/content/Context;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
			}
		}


// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='ContextHelper']/method[@name='isTablet' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("isTablet", "(Landroid/content/Context;)Z", "")]
		public static unsafe bool IsTablet (global::Android.Content.Context context)
		{
			// Same call shape as IsPortraitOrientation. Only the Java method name in the key
			// differs.
			const string __id = "isTablet.(Landroid/content/Context;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
			}
		}

	}
}
