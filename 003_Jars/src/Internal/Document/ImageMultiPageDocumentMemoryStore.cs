/*
 * Mirrors a Java holder that keeps one multi-page document and can clear it. Calls run in two
 * directions. The C# property and Clear invoke the Java methods through the shared JniPeerMembers
 * table. The static n_ methods take calls coming from Java and forward them to the managed peer,
 * so Java sees a C# subclass that overrides MultiPageDocument or Clear. The Get...Handler methods
 * create those callback delegates on first request and cache them, as named in each Register
 * attribute.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Net.Eldarel.Android.Vision.Internal.Document {
	[global::Android.Runtime.RegisterAttribute ("net/eldarel/android/vision/internal/document/ImageMultiPageDocumentMemoryStore", DoNotGenerateAcw=true)]
	public class ImageMultiPageDocumentMemoryStore : global::Java.Lang.Object {
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/internal/document/ImageMultiPageDocumentMemoryStore", typeof (ImageMultiPageDocumentMemoryStore));

		// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.internal.document']/class[@name='ImageMultiPageDocumentMemoryStore']"
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// A <see cref="JniPeerMembers"/> for <c>net/eldarel/android/vision/internal/document/ImageMultiPageDocumentMemoryStore</c>.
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

		protected ImageMultiPageDocumentMemoryStore (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public unsafe ImageMultiPageDocumentMemoryStore () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached getter-callback delegate. It stays null until GetGetMultiPageDocumentHandler
		/// first runs and is reused after that.
		/// </summary>
		static Delegate cb_getMultiPageDocument;
#pragma warning disable 0169
		static Delegate GetGetMultiPageDocumentHandler ()
		{
			// JNINativeWrapper.CreateDelegate wraps n_GetMultiPageDocument so that a managed
			// exception thrown inside it is handled by the runtime instead of crossing the native
			// boundary unchecked.
			if (cb_getMultiPageDocument == null)
				cb_getMultiPageDocument = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMultiPageDocument);
			return cb_getMultiPageDocument;
		}

		/// <summary>
		/// Entry point for Java calling getMultiPageDocument. jnienv is the calling thread's JNI
		/// environment and native__this is the Java object, looked up with DoNotTransfer because
		/// Java still owns that reference.
		/// </summary>
		static IntPtr n_GetMultiPageDocument (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Internal.Document.ImageMultiPageDocumentMemoryStore> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The document goes back as a new local reference that Java takes over; a null
			// document becomes a zero handle.
			return JNIEnv.ToLocalJniHandle (__this.MultiPageDocument);
		}
#pragma warning restore 0169

		static Delegate cb_setMultiPageDocument_Lnet_eldarel_android_vision_document_ImageMultiPageDocument_;
#pragma warning disable 0169
		static Delegate GetSetMultiPageDocument_Lnet_eldarel_android_vision_document_ImageMultiPageDocument_Handler ()
		{
			if (cb_setMultiPageDocument_Lnet_eldarel_android_vision_document_ImageMultiPageDocument_ == null)
				cb_setMultiPageDocument_Lnet_eldarel_android_vision_document_ImageMultiPageDocument_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMultiPageDocument_Lnet_eldarel_android_vision_document_ImageMultiPageDocument_);
			return cb_setMultiPageDocument_Lnet_eldarel_android_vision_document_ImageMultiPageDocument_;
		}

		static void n_SetMultiPageDocument_Lnet_eldarel_android_vision_document_ImageMultiPageDocument_ (IntPtr jnienv, IntPtr native__this, IntPtr native_multiPageDocument)
		{
			var __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Internal.Document.ImageMultiPageDocumentMemoryStore> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The argument is wrapped with DoNotTransfer because its local reference belongs to
			// the Java caller.
			var multiPageDocument = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Document.ImageMultiPageDocument> (native_multiPageDocument, JniHandleOwnership.DoNotTransfer);
			__this.MultiPageDocument = multiPageDocument;
		}
#pragma warning restore 0169

		public virtual unsafe global::Net.Eldarel.Android.Vision.Document.ImageMultiPageDocument MultiPageDocument {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.document']/class[@name='ImageMultiPageDocumentMemoryStore']/method[@name='getMultiPageDocument' and count(parameter)=0]"
			[Register ("getMultiPageDocument", "()Lnet/eldarel/android/vision/document/ImageMultiPageDocument;", "GetGetMultiPageDocumentHandler")]
			get {
				const string __id = "getMultiPageDocument.()Lnet/eldarel/android/vision/document/ImageMultiPageDocument;";
				try {
					// Calls the Java getter through the member table and adopts the returned local
					// reference; a null Java result yields null.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Document.ImageMultiPageDocument> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.document']/class[@name='ImageMultiPageDocumentMemoryStore']/method[@name='setMultiPageDocument' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.document.ImageMultiPageDocument']]"
			[Register ("setMultiPageDocument", "(Lnet/eldarel/android/vision/document/ImageMultiPageDocument;)V", "GetSetMultiPageDocument_Lnet_eldarel_android_vision_document_ImageMultiPageDocument_Handler")]
			set {
				const string __id = "setMultiPageDocument.(Lnet/eldarel/android/vision/document/ImageMultiPageDocument;)V";
				try {
					var __args = stackalloc JniArgumentValue [1];
					// A null value reaches Java as a null reference. Otherwise the peer's existing
					// handle is passed without a new reference, so nothing needs releasing
					// afterwards.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached clear-callback delegate, created on the first GetClearHandler call.
		/// </summary>
		static Delegate cb_clear;
#pragma warning disable 0169
		static Delegate GetClearHandler ()
		{
			if (cb_clear == null)
				cb_clear = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Clear);
			return cb_clear;
		}

		static void n_Clear (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Internal.Document.ImageMultiPageDocumentMemoryStore> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards to the virtual Clear, so a managed override runs when Java calls clear on
			// this object.
			__this.Clear ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.document']/class[@name='ImageMultiPageDocumentMemoryStore']/method[@name='clear' and count(parameter)=0]"
		[Register ("clear", "()V", "GetClearHandler")]
		public virtual unsafe void Clear ()
		{
			// Runs the Java clear method. What it removes is decided in Java, and the managed side
			// keeps no copy of the document to reset.
			const string __id = "clear.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

	}
}
