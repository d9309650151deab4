/*
 * Binds a Java base result that pairs a document with the API document id it was sent under;
 * AnalysisNetworkRequestResult extends it. The constructor marshals both values into JNI
 * references, lets Java build the object and then deletes those references. The two read-only
 * properties call the Java getters. The n_ callbacks, with delegates cached on first use, let Java
 * reach managed overrides of those getters. The C# API accepts and returns the document as any
 * Java.Lang.Object.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Net.Eldarel.Android.Vision.Internal.Network {
	[global::Android.Runtime.RegisterAttribute("net/eldarel/android/vision/internal/network/NetworkRequestResult", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParametersAttribute (new string[]{"T extends net.eldarel.android.vision.document.EldarelVisionDocument"})]
	public class NetworkRequestResult : global::Java.Lang.Object {
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/internal/network/NetworkRequestResult", typeof (NetworkRequestResult));

		// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.internal.network']/class[@name='NetworkRequestResult']"
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// A <see cref="JniPeerMembers"/> for <c>net/eldarel/android/vision/internal/network/NetworkRequestResult</c>.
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

		protected NetworkRequestResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.RegisterAttribute (".ctor", "(Lnet/eldarel/android/vision/document/EldarelVisionDocument;Ljava/lang/String;)V", "")]
		public unsafe NetworkRequestResult (global::Java.Lang.Object eldarelVisionDocument, string apiDocumentId)
		: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when the runtime has already bound a Java object to this peer.
			if (Handle != IntPtr.Zero)
				return;

			// ToLocalJniHandle adds a fresh local reference to the document (zero for null), and
			// NewString copies the id into a Java string. This constructor owns both and releases
			// them in the finally block.
			IntPtr native_eldarelVisionDocument = JNIEnv.ToLocalJniHandle (eldarelVisionDocument);
			IntPtr native_apiDocumentId = JNIEnv.NewString (apiDocumentId);
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_eldarelVisionDocument);
				__args [1] = new JniArgumentValue (native_apiDocumentId);
				// GetType() is passed instead of the declared type, so a C# subclass gets its own
				// Java counterpart rather than a plain instance of this class.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lnet/eldarel/android/vision/document/EldarelVisionDocument;Ljava/lang/String;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lnet/eldarel/android/vision/document/EldarelVisionDocument;Ljava/lang/String;)V", this, __args);
			} finally {
				// Runs even if the Java constructor throws, so neither temporary local reference
				// outlives this call.
				JNIEnv.DeleteLocalRef (native_eldarelVisionDocument);
				JNIEnv.DeleteLocalRef (native_apiDocumentId);
			}
		}

		// Cached getApiDocumentId callback delegate, created on the first
		// GetGetApiDocumentIdHandler call.
		static Delegate cb_getApiDocumentId;
#pragma warning disable 0169
		static Delegate GetGetApiDocumentIdHandler ()
		{
			if (cb_getApiDocumentId == null)
				cb_getApiDocumentId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetApiDocumentId);
			return cb_getApiDocumentId;
		}

		static IntPtr n_GetApiDocumentId (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Internal.Network.NetworkRequestResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The id returns to Java as a new Java string; a null id becomes a null reference.
			return JNIEnv.NewString (__this.ApiDocumentId);
		}
#pragma warning restore 0169

		// Cached document-getter callback delegate, filled lazily in the same way.
		static Delegate cb_getEldarelVisionDocument;
#pragma warning disable 0169
		static Delegate GetGetEldarelVisionDocumentHandler ()
		{
			if (cb_getEldarelVisionDocument == null)
				cb_getEldarelVisionDocument = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetEldarelVisionDocument);
			return cb_getEldarelVisionDocument;
		}

		static IntPtr n_GetEldarelVisionDocument (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Internal.Network.NetworkRequestResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed document goes back as a new local reference that Java takes over, or
			// zero when it is null.
			return JNIEnv.ToLocalJniHandle (__this.EldarelVisionDocument);
		}
#pragma warning restore 0169

		public virtual unsafe string ApiDocumentId {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.network']/class[@name='NetworkRequestResult']/method[@name='getApiDocumentId' and count(parameter)=0]"
			[Register ("getApiDocumentId", "()Ljava/lang/String;", "GetGetApiDocumentIdHandler")]
			get {
				const string __id = "getApiDocumentId.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// GetString converts the returned Java string and frees its local reference; a
					// null Java result gives null.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		public virtual unsafe global::Java.Lang.Object EldarelVisionDocument {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.network']/class[@name='NetworkRequestResult']/method[@name='getEldarelVisionDocument' and count(parameter)=0]"
			[Register ("getEldarelVisionDocument", "()Lnet/eldarel/android/vision/document/EldarelVisionDocument;", "GetGetEldarelVisionDocumentHandler")]
			get {
				const string __id = "getEldarelVisionDocument.()Lnet/eldarel/android/vision/document/EldarelVisionDocument;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The document comes back typed only as Java.Lang.Object, so callers must cast
					// it to the concrete document type.
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

	}
}
