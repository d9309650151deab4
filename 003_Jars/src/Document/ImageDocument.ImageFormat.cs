/*
 * Exposes a Java enum nested in ImageDocument to managed code: its three constants, a lookup by
 * name and the full list. Every call goes through the shared _members table, which names the Java
 * class and finds fields and methods by "name.signature" keys. Each Java reference that comes back
 * is a local reference, and the managed wrapper or array built from it takes it over.
 */
using System;
using Android.Runtime;
using Java.Interop;


namespace Net.Eldarel.Android.Vision.Document {
	public partial class ImageDocument {

		[Register ("net/eldarel/android/vision/document/ImageDocument$ImageFormat", DoNotGenerateAcw=true)]
		public sealed partial class ImageFormat : global::Java.Lang.Enum {


			/// <summary>
			/// Built once for this type; the class string must match the Java class exactly or
			/// every field and method lookup below fails.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/document/ImageDocument$ImageFormat", typeof (ImageFormat));

			[Register ("GIF")]
			public static global::Net.Eldarel.Android.Vision.Document.ImageDocument.ImageFormat Gif {
				get {
					// GetObjectValue returns a local reference to the static field, and
					// TransferLocalRef makes the wrapper responsible for releasing it. The key
					// joins the field name and its JNI type with a dot.
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Document.ImageDocument.ImageFormat> (_members.StaticFields.GetObjectValue ("GIF.Lnet/eldarel/android/vision/document/ImageDocument$ImageFormat;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("JPEG")]
			public static global::Net.Eldarel.Android.Vision.Document.ImageDocument.ImageFormat Jpeg {
				get {
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Document.ImageDocument.ImageFormat> (_members.StaticFields.GetObjectValue ("JPEG.Lnet/eldarel/android/vision/document/ImageDocument$ImageFormat;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[Register ("PNG")]
			public static global::Net.Eldarel.Android.Vision.Document.ImageDocument.ImageFormat Png {
				get {
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Document.ImageDocument.ImageFormat> (_members.StaticFields.GetObjectValue ("PNG.Lnet/eldarel/android/vision/document/ImageDocument$ImageFormat;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
			internal static new IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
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
			/// Wraps a Java enum value that already exists; being internal, code outside this
			/// assembly gets values only from the properties, ValueOf or Values.
			/// </summary>
			internal ImageFormat (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			[Register ("valueOf", "(Ljava/lang/String;)Lnet/eldarel/android/vision/document/ImageDocument$ImageFormat;", "")]
			public static unsafe global::Net.Eldarel.Android.Vision.Document.ImageDocument.ImageFormat ValueOf (string name)
			{
				// The Java string is a local reference that the finally block deletes, even when
				// Java's valueOf throws because the name matches no constant.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lnet/eldarel/android/vision/document/ImageDocument$ImageFormat;", __args);
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Document.ImageDocument.ImageFormat> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			[Register ("values", "()[Lnet/eldarel/android/vision/document/ImageDocument$ImageFormat;", "")]
			public static unsafe global::Net.Eldarel.Android.Vision.Document.ImageDocument.ImageFormat[] Values ()
			{
				// Passes null because values takes no arguments; GetArray turns the returned Java
				// array into a managed array of wrappers and takes over its local reference.
				return (global::Net.Eldarel.Android.Vision.Document.ImageDocument.ImageFormat[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lnet/eldarel/android/vision/document/ImageDocument$ImageFormat;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Net.Eldarel.Android.Vision.Document.ImageDocument.ImageFormat));
			}

		}
	}
}
