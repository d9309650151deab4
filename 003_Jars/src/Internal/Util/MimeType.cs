/*
 * Exposes a Java enum of MIME type values to managed code, reading each constant from its static
 * Java field through JNI whenever its property is accessed. The instance calls AsString and Equals
 * run on the Java constant held in Handle. FromString, ValueOf and Values are static Java calls
 * that return constants already defined in Java. Every field and method lookup goes through the
 * _members table, which caches IDs by the name and signature strings in each member, and managed
 * code cannot create new values because the only constructor wraps an existing Java reference.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Internal.Util
{
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='MimeType']"
	[global::Android.Runtime.Register ("net/eldarel/android/vision/internal/util/MimeType", DoNotGenerateAcw=true)]
	public sealed partial class MimeType : global::Java.Lang.Enum
	{
		/// <summary>
		/// JNI handle of the Java MimeType class, as resolved and cached by _members.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the runtime this class's member table, so calls resolve against the Java MimeType
		/// class and not a base class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Marks this binding as the boundary type for choosing virtual or non-virtual Java
		/// dispatch; because the class is sealed, instances are always exactly this type.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java MimeType constant; JniHandleOwnership decides whether
		/// the new peer takes over the reference.
		/// </summary>
		internal MimeType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='MimeType']/field[@name='APPLICATION_JSON']"
		[Register ("APPLICATION_JSON")]
		public static global::Net.Eldarel.Android.Vision.Internal.Util.MimeType ApplicationJson {
			// Each property reads its static Java field on every access and wraps the result, with
			// TransferLocalRef handing the local reference to the wrapper to release. Every
			// constant below repeats these steps and differs only in the field id.
			get {
				const string __id = "APPLICATION_JSON.Lnet/eldarel/android/vision/internal/util/MimeType;";
				var __orig = _members.StaticFields.GetObjectValue (__id);
				var __ret = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.Util.MimeType> (__orig.Handle, JniHandleOwnership.TransferLocalRef);
				return __ret;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='MimeType']/field[@name='APPLICATION_PDF']"
		[Register ("APPLICATION_PDF")]
		public static global::Net.Eldarel.Android.Vision.Internal.Util.MimeType ApplicationPdf {
			get {
				const string __id = "APPLICATION_PDF.Lnet/eldarel/android/vision/internal/util/MimeType;";
				var __orig = _members.StaticFields.GetObjectValue (__id);
				var __ret = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.Util.MimeType> (__orig.Handle, JniHandleOwnership.TransferLocalRef);
				return __ret;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='MimeType']/field[@name='IMAGE_GIF']"
		[Register ("IMAGE_GIF")]
		public static global::Net.Eldarel.Android.Vision.Internal.Util.MimeType ImageGif {
			get {
				const string __id = "IMAGE_GIF.Lnet/eldarel/android/vision/internal/util/MimeType;";
				var __orig = _members.StaticFields.GetObjectValue (__id);
				var __ret = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.Util.MimeType> (__orig.Handle, JniHandleOwnership.TransferLocalRef);
				return __ret;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='MimeType']/field[@name='IMAGE_JPEG']"
		[Register ("IMAGE_JPEG")]
		public static global::Net.Eldarel.Android.Vision.Internal.Util.MimeType ImageJpeg {
			get {
				const string __id = "IMAGE_JPEG.Lnet/eldarel/android/vision/internal/util/MimeType;";
				var __orig = _members.StaticFields.GetObjectValue (__id);
				var __ret = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.Util.MimeType> (__orig.Handle, JniHandleOwnership.TransferLocalRef);
				return __ret;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='MimeType']/field[@name='IMAGE_PNG']"
		[Register ("IMAGE_PNG")]
		public static global::Net.Eldarel.Android.Vision.Internal.Util.MimeType ImagePng {
			get {
				const string __id = "IMAGE_PNG.Lnet/eldarel/android/vision/internal/util/MimeType;";
				var __orig = _members.StaticFields.GetObjectValue (__id);
				var __ret = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.Util.MimeType> (__orig.Handle, JniHandleOwnership.TransferLocalRef);
				return __ret;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='MimeType']/field[@name='IMAGE_PREFIX']"
		[Register ("IMAGE_PREFIX")]
		public static global::Net.Eldarel.Android.Vision.Internal.Util.MimeType ImagePrefix {
			get {
				const string __id = "IMAGE_PREFIX.Lnet/eldarel/android/vision/internal/util/MimeType;";
				var __orig = _members.StaticFields.GetObjectValue (__id);
				var __ret = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.Util.MimeType> (__orig.Handle, JniHandleOwnership.TransferLocalRef);
				return __ret;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='MimeType']/field[@name='IMAGE_WILDCARD']"
		[Register ("IMAGE_WILDCARD")]
		public static global::Net.Eldarel.Android.Vision.Internal.Util.MimeType ImageWildcard {
			get {
				const string __id = "IMAGE_WILDCARD.Lnet/eldarel/android/vision/internal/util/MimeType;";
				var __orig = _members.StaticFields.GetObjectValue (__id);
				var __ret = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.Util.MimeType> (__orig.Handle, JniHandleOwnership.TransferLocalRef);
				return __ret;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='MimeType']/field[@name='UNKNOWN']"
		[Register ("UNKNOWN")]
		public static global::Net.Eldarel.Android.Vision.Internal.Util.MimeType Unknown {
			get {
				const string __id = "UNKNOWN.Lnet/eldarel/android/vision/internal/util/MimeType;";
				var __orig = _members.StaticFields.GetObjectValue (__id);
				var __ret = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.Util.MimeType> (__orig.Handle, JniHandleOwnership.TransferLocalRef);
				return __ret;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='MimeType']/method[@name='asString' and count(parameter)=0]"
		[Register ("asString", "()Ljava/lang/String;", "")]
		public unsafe string AsString ()
		{
			// Calls asString on the Java constant and converts the returned java.lang.String into
			// a managed string, freeing the local reference; a null Java result gives null.
			const string __id = "asString.()Ljava/lang/String;";
			try {
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='MimeType']/method[@name='equals' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("equals", "(Ljava/lang/String;)Z", "")]
		public unsafe bool Equals (string mimeType)
		{
			// This overload takes a string, so it does not override object.Equals(object). Passing
			// a string-typed argument selects it, while an argument typed as object selects the
			// inherited Equals instead; the comparison itself happens in Java's equals(String).
			const string __id = "equals.(Ljava/lang/String;)Z";
			IntPtr native_mimeType = JNIEnv.NewString (mimeType);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_mimeType);
				var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Frees the temporary Java string even if the Java call throws.
				JNIEnv.DeleteLocalRef (native_mimeType);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='MimeType']/method[@name='fromString' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("fromString", "(Ljava/lang/String;)Lnet/eldarel/android/vision/internal/util/MimeType;", "")]
		public static unsafe global::Net.Eldarel.Android.Vision.Internal.Util.MimeType FromString (string mimeType)
		{
			// Passes the text to Java's fromString and wraps the constant it returns, with a null
			// result giving null. Unlike ValueOf, which matches a constant name such as
			// "IMAGE_PNG", this follows whatever matching rules the Java method uses.
			const string __id = "fromString.(Ljava/lang/String;)Lnet/eldarel/android/vision/internal/util/MimeType;";
			IntPtr native_mimeType = JNIEnv.NewString (mimeType);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_mimeType);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.Util.MimeType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the temporary Java string whether or not fromString throws.
				JNIEnv.DeleteLocalRef (native_mimeType);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='MimeType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lnet/eldarel/android/vision/internal/util/MimeType;", "")]
		public static unsafe global::Net.Eldarel.Android.Vision.Internal.Util.MimeType ValueOf (string name)
		{
			// ValueOf needs the exact Java constant name, case included, such as "IMAGE_PNG";
			// Java's enum valueOf throws IllegalArgumentException for any other name.
			const string __id = "valueOf.(Ljava/lang/String;)Lnet/eldarel/android/vision/internal/util/MimeType;";
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.Util.MimeType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the Java name string even when valueOf throws.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='MimeType']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lnet/eldarel/android/vision/internal/util/MimeType;", "")]
		public static unsafe global::Net.Eldarel.Android.Vision.Internal.Util.MimeType[] Values ()
		{
			// Copies the Java values() array into a new managed array in declaration order,
			// releasing the Java array reference through TransferLocalRef.
			const string __id = "values.()[Lnet/eldarel/android/vision/internal/util/MimeType;";
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return (global::Net.Eldarel.Android.Vision.Internal.Util.MimeType[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Net.Eldarel.Android.Vision.Internal.Util.MimeType));
			} finally {
			}
		}

		/// <summary>
		/// Static table for the Java MimeType class, shared by every member above for class, field
		/// and method lookups.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/internal/util/MimeType", typeof (MimeType));
	}
}
