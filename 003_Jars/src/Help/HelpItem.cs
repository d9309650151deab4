/*
 * Wraps a Java enum with three constants so C# can read them, look one up by name and list them
 * all. Each constant property reads the Java static field on every access and maps the returned
 * local reference to a managed peer. ValueOf and Values call the enum's static valueOf and values
 * methods. The constructor is internal and only adopts existing handles, so managed code cannot
 * make new constants.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Net.Eldarel.Android.Vision.Help {
	[global::Android.Runtime.RegisterAttribute ("net/eldarel/android/vision/help/HelpItem", DoNotGenerateAcw=true)]
	public sealed class HelpItem : global::Java.Lang.Enum {
		/// <summary>
		/// Shared JNI lookup table for the Java enum class. Fields and methods are found through it
		/// by the name-and-signature strings used below.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/help/HelpItem", typeof (HelpItem));

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision.help']/class[@name='HelpItem']/field[@name='FILE_IMPORT_GUIDE']"
		[Register ("FILE_IMPORT_GUIDE")]
		public static global::Net.Eldarel.Android.Vision.Help.HelpItem FileImportGuide {
			get {
				// TransferLocalRef lets GetObject take over the local reference returned by the
				// field read, so the caller never deletes it. No managed caching happens here.
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Help.HelpItem> (_members.StaticFields.GetObjectValue ("FILE_IMPORT_GUIDE.Lnet/eldarel/android/vision/help/HelpItem;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision.help']/class[@name='HelpItem']/field[@name='PHOTO_TIPS']"
		[Register ("PHOTO_TIPS")]
		public static global::Net.Eldarel.Android.Vision.Help.HelpItem PhotoTips {
			get {
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Help.HelpItem> (_members.StaticFields.GetObjectValue ("PHOTO_TIPS.Lnet/eldarel/android/vision/help/HelpItem;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision.help']/class[@name='HelpItem']/field[@name='SUPPORTED_FORMATS']"
		[Register ("SUPPORTED_FORMATS")]
		public static global::Net.Eldarel.Android.Vision.Help.HelpItem SupportedFormats {
			get {
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Help.HelpItem> (_members.StaticFields.GetObjectValue ("SUPPORTED_FORMATS.Lnet/eldarel/android/vision/help/HelpItem;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.help']/class[@name='HelpItem']"
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// A <see cref="JniPeerMembers"/> for <c>net/eldarel/android/vision/help/HelpItem</c>.
		/// </summary>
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
		/// Only adopts an existing Java reference; the transfer flag says whether this peer takes
		/// ownership of it.
		/// </summary>
		internal HelpItem (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.help']/class[@name='HelpItem']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lnet/eldarel/android/vision/help/HelpItem;", "")]
		public static unsafe global::Net.Eldarel.Android.Vision.Help.HelpItem ValueOf (string name)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lnet/eldarel/android/vision/help/HelpItem;";
			// The name is copied into a new Java string. Its local reference is released in the
			// finally block even if valueOf throws, as it does for a name that matches no
			// constant.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Java matches the name exactly: "PHOTO_TIPS" returns PhotoTips, while "PhotoTips"
				// throws.
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Help.HelpItem> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.help']/class[@name='HelpItem']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lnet/eldarel/android/vision/help/HelpItem;", "")]
		public static unsafe global::Net.Eldarel.Android.Vision.Help.HelpItem[] Values ()
		{
			const string __id = "values.()[Lnet/eldarel/android/vision/help/HelpItem;";
			// The Java values method returns a fresh array in declaration order. GetArray turns it
			// into a managed HelpItem array and takes ownership of the array's local reference.
			return (global::Net.Eldarel.Android.Vision.Help.HelpItem[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod (__id, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Net.Eldarel.Android.Vision.Help.HelpItem));
		}

	}
}
