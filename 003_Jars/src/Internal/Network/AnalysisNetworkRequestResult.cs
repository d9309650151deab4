/*
 * Binds a Java result type that extends NetworkRequestResult. It adds an analysis result to the
 * document and API document id held by its base. The three-argument constructor converts its
 * arguments to JNI values, creates the Java object and frees its temporary references.
 * AnalysisResult reads the value back through a Java call, and n_GetAnalysisResult lets Java reach
 * a managed override of that getter. The Java type parameter is bounded to document types, but C#
 * sees the document as an untyped Java.Lang.Object.
 */
using Android.Runtime;
using Java.Interop;
using System;

namespace Net.Eldarel.Android.Vision.Internal.Network {
	[global::Android.Runtime.RegisterAttribute ("net/eldarel/android/vision/internal/network/AnalysisNetworkRequestResult", DoNotGenerateAcw = true)]
	[global::Java.Interop.JavaTypeParameters (new string [] { "T extends net.eldarel.android.vision.document.EldarelVisionDocument" })]
	public class AnalysisNetworkRequestResult : global::Net.Eldarel.Android.Vision.Internal.Network.NetworkRequestResult {
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/internal/network/AnalysisNetworkRequestResult", typeof (AnalysisNetworkRequestResult));

		// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.internal.network']/class[@name='AnalysisNetworkRequestResult']"
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// A <see cref="Java.Interop.JniPeerMembers"/> for <c>net/eldarel/android/vision/internal/network/AnalysisNetworkRequestResult</c>.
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

		// Wraps an existing Java reference instead of creating a new Java object.
		protected AnalysisNetworkRequestResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.RegisterAttribute (".ctor", "(Lnet/eldarel/android/vision/document/EldarelVisionDocument;Ljava/lang/String;Lnet/eldarel/android/vision/network/AnalysisResult;)V", "")]
		public unsafe AnalysisNetworkRequestResult (global::Java.Lang.Object eldarelVisionDocument, string apiDocumentId, global::Net.Eldarel.Android.Vision.Network.AnalysisResult analysisResult) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// The document gets its own local reference and the id a new Java string. Both are
			// deleted in the finally block, after the Java constructor has used them.
			IntPtr native_eldarelVisionDocument = JNIEnv.ToLocalJniHandle (eldarelVisionDocument);
			IntPtr native_apiDocumentId = JNIEnv.NewString (apiDocumentId);
			try {
				var __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_eldarelVisionDocument);
				__args [1] = new JniArgumentValue (native_apiDocumentId);
				// The analysis result is passed by its existing handle, or zero when null, so
				// unlike the first two arguments it needs no cleanup.
				__args [2] = new JniArgumentValue ((analysisResult == null) ? IntPtr.Zero : ((global::Java.Lang.Object) analysisResult).Handle);
				// StartCreateInstance and FinishCreateInstance must get the same signature string,
				// since it selects which Java constructor runs.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lnet/eldarel/android/vision/document/EldarelVisionDocument;Ljava/lang/String;Lnet/eldarel/android/vision/network/AnalysisResult;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lnet/eldarel/android/vision/document/EldarelVisionDocument;Ljava/lang/String;Lnet/eldarel/android/vision/network/AnalysisResult;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_eldarelVisionDocument);
				JNIEnv.DeleteLocalRef (native_apiDocumentId);
			}
		}

		// Cached getAnalysisResult callback delegate, built once by GetGetAnalysisResultHandler on
		// first request.
		static Delegate cb_getAnalysisResult;
#pragma warning disable 0169
		static Delegate GetGetAnalysisResultHandler ()
		{
			if (cb_getAnalysisResult == null)
				cb_getAnalysisResult = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAnalysisResult);
			return cb_getAnalysisResult;
		}

		static IntPtr n_GetAnalysisResult (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Internal.Network.AnalysisNetworkRequestResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reading __this.AnalysisResult reaches any managed override. The value goes back to
			// Java as a new local reference, or zero for null.
			return JNIEnv.ToLocalJniHandle (__this.AnalysisResult);
		}
#pragma warning restore 0169


		public virtual unsafe global::Net.Eldarel.Android.Vision.Network.AnalysisResult AnalysisResult {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.network']/class[@name='AnalysisNetworkRequestResult']/method[@name='getAnalysisResult' and count(parameter)=0]"
			[Register ("getAnalysisResult", "()Lnet/eldarel/android/vision/network/AnalysisResult;", "GetGetAnalysisResultHandler")]
			get {
				const string __id = "getAnalysisResult.()Lnet/eldarel/android/vision/network/AnalysisResult;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Network.AnalysisResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

	}
}
