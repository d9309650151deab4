/*
 * Exposes a Java enum to .NET by binding its four constants and its static valueOf and values
 * methods through JNI. Every member goes through the one static _members table, which names the
 * Java class and finds its fields and methods by name plus JNI signature. Each Java call returns a
 * local reference, and TransferLocalRef hands ownership of it to GetObject or GetArray, which then
 * release it. Wrapping a raw handle is internal, so callers get instances only from the constants,
 * ValueOf or Values.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision {
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='DocumentImportEnabledFileTypes']"
	[global::Android.Runtime.Register ("net/eldarel/android/vision/DocumentImportEnabledFileTypes", DoNotGenerateAcw=true)]
	public sealed partial class DocumentImportEnabledFileTypes : global::Java.Lang.Enum {

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='DocumentImportEnabledFileTypes']/field[@name='IMAGES']"
		[global::Android.Runtime.Register ("IMAGES")]
		public static Net.Eldarel.Android.Vision.DocumentImportEnabledFileTypes Images {
			get {
				// The id is the field name, a dot, then the field's JNI type descriptor. A typo in
				// either part only fails when the lookup runs, not at compile time.
				const string __id = "IMAGES.Lnet/eldarel/android/vision/DocumentImportEnabledFileTypes;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				// Each read of the property does a fresh JNI field read. TransferLocalRef makes
				// the wrapper lookup release the local reference that GetObjectValue returned.
				return global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.DocumentImportEnabledFileTypes> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='DocumentImportEnabledFileTypes']/field[@name='NONE']"
		[global::Android.Runtime.Register ("NONE")]
		public static Net.Eldarel.Android.Vision.DocumentImportEnabledFileTypes None {
			get {
				const string __id = "NONE.Lnet/eldarel/android/vision/DocumentImportEnabledFileTypes;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.DocumentImportEnabledFileTypes> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='DocumentImportEnabledFileTypes']/field[@name='PDF']"
		[global::Android.Runtime.Register ("PDF")]
		public static Net.Eldarel.Android.Vision.DocumentImportEnabledFileTypes Pdf {
			get {
				const string __id = "PDF.Lnet/eldarel/android/vision/DocumentImportEnabledFileTypes;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.DocumentImportEnabledFileTypes> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='DocumentImportEnabledFileTypes']/field[@name='PDF_AND_IMAGES']"
		[global::Android.Runtime.Register ("PDF_AND_IMAGES")]
		public static Net.Eldarel.Android.Vision.DocumentImportEnabledFileTypes PdfAndImages {
			get {
				const string __id = "PDF_AND_IMAGES.Lnet/eldarel/android/vision/DocumentImportEnabledFileTypes;";

				var __v = _members.StaticFields.GetObjectValue (__id);
				return global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.DocumentImportEnabledFileTypes> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Returns the JNI class handle resolved from the name given to _members. The new modifier
		/// hides the inherited member of the same name, so code using this type gets this class
		/// rather than java.lang.Enum.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The binding runtime dispatches through this table, so returning a different one would
		/// send calls to another Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		// This is actually the 'this' reference as of Java.Lang.Object JI type resolution...
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		// This is actually the 'this' reference as of Java.Lang.Object managed type...
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used to wrap an existing Java object; transfer says whether this wrapper takes over
		/// releasing javaReference.
		/// </summary>
		internal DocumentImportEnabledFileTypes (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// As a static initializer, this runs before any static member is used, so every getter and
		/// method above can depend on it.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("net/eldarel/android/vision/DocumentImportEnabledFileTypes", typeof (DocumentImportEnabledFileTypes));

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='DocumentImportEnabledFileTypes']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lnet/eldarel/android/vision/DocumentImportEnabledFileTypes;", "")]
		public static unsafe Net.Eldarel.Android.Vision.DocumentImportEnabledFileTypes ValueOf (string name)
		{
			// Copies the managed string into a new Java string local reference. The finally block
			// deletes it whether the call returns or throws, for example when Java's valueOf
			// rejects an unknown name.
			IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A one-slot argument array on the stack, holding the handle of the Java string.
				__args [0] = new global::Java.Interop.JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lnet/eldarel/android/vision/DocumentImportEnabledFileTypes;", __args);
				return global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.DocumentImportEnabledFileTypes> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='DocumentImportEnabledFileTypes']/method[@name='values' and count(parameter)=0]"
		[global::Android.Runtime.Register ("values", "()[Lnet/eldarel/android/vision/DocumentImportEnabledFileTypes;", "")]
		public static unsafe Net.Eldarel.Android.Vision.DocumentImportEnabledFileTypes[] Values ()
		{
			// values returns a Java array. GetArray takes ownership of its local reference and
			// converts it into a managed array of wrappers.
			return (Net.Eldarel.Android.Vision.DocumentImportEnabledFileTypes[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lnet/eldarel/android/vision/DocumentImportEnabledFileTypes;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (Net.Eldarel.Android.Vision.DocumentImportEnabledFileTypes));
		}
	}
}
