/*
 * Binds a Java manager that can cancel requests for one document or for all of them. It also has a
 * cleanup call and a static check that tells whether a throwable is a cancellation. Each instance
 * method calls its Java counterpart through the shared JniPeerMembers table. A matching static n_
 * callback with a lazily cached delegate routes Java calls into managed overrides. There is no
 * public constructor, so C# only gets instances wrapped from existing Java references.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Net.Eldarel.Android.Vision.Internal.Network {
	[global::Android.Runtime.RegisterAttribute ("net/eldarel/android/vision/internal/network/NetworkRequestsManager", DoNotGenerateAcw=true)]
	public class NetworkRequestsManager : global::Java.Lang.Object {
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/internal/network/NetworkRequestsManager", typeof (NetworkRequestsManager));

		// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.internal.network']/class[@name='NetworkRequestsManager']"
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// A <see cref="JniPeerMembers"/> for <c>net/eldarel/android/vision/internal/network/NetworkRequestsManager</c>.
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
		/// Only wraps an existing Java reference; C# has no way here to create a Java manager.
		/// </summary>
		protected NetworkRequestsManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Cached cancel-callback delegate, built by its handler method on first request and reused
		/// afterwards.
		/// </summary>
		static Delegate cb_cancel_Lnet_eldarel_android_vision_document_EldarelVisionDocument_;
#pragma warning disable 0169
		static Delegate GetCancel_Lnet_eldarel_android_vision_document_EldarelVisionDocument_Handler ()
		{
			if (cb_cancel_Lnet_eldarel_android_vision_document_EldarelVisionDocument_ == null)
				cb_cancel_Lnet_eldarel_android_vision_document_EldarelVisionDocument_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Cancel_Lnet_eldarel_android_vision_document_EldarelVisionDocument_);
			return cb_cancel_Lnet_eldarel_android_vision_document_EldarelVisionDocument_;
		}

		static void n_Cancel_Lnet_eldarel_android_vision_document_EldarelVisionDocument_ (IntPtr jnienv, IntPtr native__this, IntPtr native_document)
		{
			var __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Internal.Network.NetworkRequestsManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The document argument is wrapped without taking ownership, because its local
			// reference belongs to the Java caller.
			var document = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Document.EldarelVisionDocument> (native_document, JniHandleOwnership.DoNotTransfer);
			__this.Cancel (document);
		}
#pragma warning restore 0169

		[Register ("cancel", "(Lnet/eldarel/android/vision/document/EldarelVisionDocument;)V", "GetCancel_Lnet_eldarel_android_vision_document_EldarelVisionDocument_Handler")]
		public virtual unsafe void Cancel (global::Net.Eldarel.Android.Vision.Document.EldarelVisionDocument document)
		{
			const string __id = "cancel.(Lnet/eldarel/android/vision/document/EldarelVisionDocument;)V";
			var __args = stackalloc JniArgumentValue [1];
			// The document's existing handle is passed as is, with zero standing for null, so no
			// reference is created or freed here.
			__args [0] = new JniArgumentValue ((document == null) ? IntPtr.Zero : ((global::Java.Lang.Object) document).Handle);
			// Needs no try/finally, since this method owns no temporary reference to release.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cached cancelAll-callback delegate, built on first request.
		/// </summary>
		static Delegate cb_cancelAll;
#pragma warning disable 0169
		static Delegate GetCancelAllHandler ()
		{
			if (cb_cancelAll == null)
				cb_cancelAll = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_CancelAll);
			return cb_cancelAll;
		}

		static void n_CancelAll (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Internal.Network.NetworkRequestsManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards to the virtual CancelAll, so a managed override runs when Java calls
			// cancelAll.
			__this.CancelAll ();
		}
#pragma warning restore 0169

		[Register ("cancelAll", "()V", "GetCancelAllHandler")]
		public virtual unsafe void CancelAll ()
		{
			const string __id = "cancelAll.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Cached cleanup-callback delegate, built on first request.
		/// </summary>
		static Delegate cb_cleanup;
#pragma warning disable 0169
		static Delegate GetCleanupHandler ()
		{
			if (cb_cleanup == null)
				cb_cleanup = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Cleanup);
			return cb_cleanup;
		}

		static void n_Cleanup (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Internal.Network.NetworkRequestsManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Cleanup ();
		}
#pragma warning restore 0169

		[Register ("cleanup", "()V", "GetCleanupHandler")]
		public virtual unsafe void Cleanup ()
		{
			const string __id = "cleanup.()V";
			// Runs the Java cleanup method on this manager; its effect on pending requests is
			// decided in Java.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.network']/class[@name='NetworkRequestsManager']/method[@name='isCancellation' and count(parameter)=1 and parameter[1][@type='java.lang.Throwable']]"
		[Register ("isCancellation", "(Ljava/lang/Throwable;)Z", "")]
		public static unsafe bool IsCancellation (global::Java.Lang.Throwable throwable)
		{
			const string __id = "isCancellation.(Ljava/lang/Throwable;)Z";
			var __args = stackalloc JniArgumentValue [1];
			// A null throwable is sent as a zero handle. Otherwise the peer's own handle is passed
			// with no extra reference.
			__args [0] = new JniArgumentValue ((throwable == null) ? IntPtr.Zero : ((global::Java.Lang.Throwable) throwable).Handle);
			// Static, so no manager instance is needed; the Java boolean result is returned
			// directly.
			return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
		}

	}
}
