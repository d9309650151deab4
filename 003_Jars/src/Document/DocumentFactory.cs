/*
 * Lets C# code call four static Java factory methods that build document objects from intents,
 * URIs, sources or an existing document. Each wrapper puts its arguments into a stack-allocated
 * JniArgumentValue array and invokes the Java method through the shared _members table, using a
 * name-plus-signature id. It then wraps the returned local reference as a managed object. Managed
 * strings become JNI local references before the call and are deleted in a finally block. The
 * class is sealed, and its only constructor is internal and wraps an existing Java handle.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Document
{
	[global::Android.Runtime.Register("net/eldarel/android/vision/document/DocumentFactory", DoNotGenerateAcw=true)]
	public sealed class DocumentFactory : global::Java.Lang.Object
	{
		/// <summary>
		/// Ties this managed type to its Java class path. Every property and static call below
		/// resolves through this table, so the path must match the one in the Register attribute.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/document/DocumentFactory", typeof (DocumentFactory));

		/// <summary>
		/// Handle of the Java class object. It hides the base member of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, reports this type's Java class and managed type to the base
		/// Java.Lang.Object peer machinery.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists. The transfer value says whether this wrapper
		/// takes ownership of the reference.
		/// </summary>
		internal DocumentFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register ("newDocumentFromIntent", "(Landroid/content/Intent;Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Lnet/eldarel/android/vision/Document$ImportMethod;)Lnet/eldarel/android/vision/document/EldarelVisionDocument;", "")]
		public static unsafe global::Net.Eldarel.Android.Vision.Document.EldarelVisionDocument NewDocumentFromIntent (global::Android.Content.Intent intent, global::Android.Content.Context context, string deviceOrientation, string deviceType, global::Net.Eldarel.Android.Vision.Document.DocumentImportMethod importMethod)
		{
			// The method name followed by its exact JNI signature. If it does not match the Java
			// method, the lookup fails when the method is called, not when the code is built.
			const string __id = "newDocumentFromIntent.(Landroid/content/Intent;Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Lnet/eldarel/android/vision/Document$ImportMethod;)Lnet/eldarel/android/vision/document/EldarelVisionDocument;";
			// Creates Java string local references up front so the finally block can always delete
			// them, even when the call throws.
			IntPtr native_deviceOrientation = JNIEnv.NewString (deviceOrientation);
			IntPtr native_deviceType = JNIEnv.NewString (deviceType);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				// A null managed argument is passed to Java as a null reference (IntPtr.Zero).
				__args [0] = new JniArgumentValue ((intent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
				__args [1] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [2] = new JniArgumentValue (native_deviceOrientation);
				__args [3] = new JniArgumentValue (native_deviceType);
				__args [4] = new JniArgumentValue ((importMethod == null) ? IntPtr.Zero : ((global::Java.Lang.Object) importMethod).Handle);
				// The static call returns a JNI local reference to the new document.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// TransferLocalRef hands the local reference to the managed wrapper, so it is not
				// deleted here.
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Document.EldarelVisionDocument> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_deviceOrientation);
				JNIEnv.DeleteLocalRef (native_deviceType);
			}
		}

		[global::Android.Runtime.Register ("newEmptyImageDocument", "(Lnet/eldarel/android/vision/Document$Source;Lnet/eldarel/android/vision/Document$ImportMethod;)Lnet/eldarel/android/vision/document/ImageDocument;", "")]
		public static unsafe global::Net.Eldarel.Android.Vision.Document.ImageDocument NewEmptyImageDocument (global::Net.Eldarel.Android.Vision.Document.DocumentSource source, global::Net.Eldarel.Android.Vision.Document.DocumentImportMethod importMethod)
		{
			const string __id = "newEmptyImageDocument.(Lnet/eldarel/android/vision/Document$Source;Lnet/eldarel/android/vision/Document$ImportMethod;)Lnet/eldarel/android/vision/document/ImageDocument;";
			// There are no string arguments, so no local references need cleanup and no
			// try/finally is used.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// Reads Handle directly without a cast, because the parameter type already exposes it.
			__args [0] = new JniArgumentValue ((source == null) ? IntPtr.Zero : source.Handle);
			__args [1] = new JniArgumentValue ((importMethod == null) ? IntPtr.Zero : ((global::Java.Lang.Object) importMethod).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Document.ImageDocument> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[global::Android.Runtime.Register ("newImageDocumentFromUri", "(Landroid/net/Uri;Landroid/content/Intent;Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Lnet/eldarel/android/vision/Document$ImportMethod;)Lnet/eldarel/android/vision/document/ImageDocument;", "")]
		public static unsafe global::Net.Eldarel.Android.Vision.Document.ImageDocument NewImageDocumentFromUri (global::Android.Net.Uri externalUri, global::Android.Content.Intent intent, global::Android.Content.Context context, string deviceOrientation, string deviceType, global::Net.Eldarel.Android.Vision.Document.DocumentImportMethod importMethod)
		{
			const string __id = "newImageDocumentFromUri.(Landroid/net/Uri;Landroid/content/Intent;Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Lnet/eldarel/android/vision/Document$ImportMethod;)Lnet/eldarel/android/vision/document/ImageDocument;";
			IntPtr native_deviceOrientation = JNIEnv.NewString (deviceOrientation);
			IntPtr native_deviceType = JNIEnv.NewString (deviceType);
			try {
				// Argument slots must follow the Java parameter order in the signature: the URI
				// first, then the intent, context, the two strings and the import method.
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue ((externalUri == null) ? IntPtr.Zero : ((global::Java.Lang.Object) externalUri).Handle);
				__args [1] = new JniArgumentValue ((intent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
				__args [2] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [3] = new JniArgumentValue (native_deviceOrientation);
				__args [4] = new JniArgumentValue (native_deviceType);
				__args [5] = new JniArgumentValue ((importMethod == null) ? IntPtr.Zero : ((global::Java.Lang.Object) importMethod).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Document.ImageDocument> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_deviceOrientation);
				JNIEnv.DeleteLocalRef (native_deviceType);
			}
		}

		[global::Android.Runtime.Register ("newMultiPageDocument", "(Lnet/eldarel/android/vision/document/EldarelVisionDocument;)Lnet/eldarel/android/vision/document/EldarelVisionMultiPageDocument;", "")]
		public static unsafe global::Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument NewMultiPageDocument (global::Net.Eldarel.Android.Vision.Document.EldarelVisionDocument document)
		{
			const string __id = "newMultiPageDocument.(Lnet/eldarel/android/vision/document/EldarelVisionDocument;)Lnet/eldarel/android/vision/document/EldarelVisionMultiPageDocument;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passes the existing document's handle, so Java receives the same object rather than
			// a copy made on the managed side.
			__args [0] = new JniArgumentValue ((document == null) ? IntPtr.Zero : document.Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}
}
