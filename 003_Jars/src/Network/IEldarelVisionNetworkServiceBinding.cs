/*
 * Wraps a Java object that implements the EldarelVisionNetworkService interface, so managed code
 * can call its analyze, delete, upload and cleanup methods. It also routes calls from Java back
 * into a managed implementation of the same interface. Going out, each public method looks up its
 * JNI method ID on first use against the instance's runtime class, packs its arguments as JNI
 * values, and wraps the returned CancellationToken reference in a managed object. Coming in, each
 * static n_ method is reached through a delegate that its Get...Handler method builds and caches;
 * it turns the raw handles into managed objects and hands its result back as a local JNI
 * reference. The constructor must finish before any call, because it sets the class reference that
 * every method ID lookup uses, and Dispose releases that reference.
 */
using Android.Runtime;
using System;
using System.Text;
using Java.Interop;
using Net.Eldarel.Android.Vision.Util;
using Java.Util;

namespace Net.Eldarel.Android.Vision.Network
{
	/// <summary>
	/// Register ties this managed type to the Java interface name, and DoNotGenerateAcw means no
	/// Java callable wrapper is emitted for it, so it only wraps Java objects that already exist.
	/// </summary>
	[global::Android.Runtime.Register ("net/eldarel/android/vision/network/EldarelVisionNetworkService", DoNotGenerateAcw=true)]
	internal class IEldarelVisionNetworkServiceInvoker : global::Java.Lang.Object, global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkService {
		/// <summary>
		/// Shared by every instance, this holds the JNI type and member lookup for the Java
		/// interface, and it backs java_class_ref and ThresholdType.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/network/EldarelVisionNetworkService", typeof (IEldarelVisionNetworkServiceInvoker));

		/// <summary>
		/// This is the interface type itself, and only Validate uses it, for the instance check;
		/// the method calls resolve against the per-instance class_ref instead.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the instance's runtime class rather than the interface, so it is IntPtr.Zero
		/// before the constructor sets class_ref and again after Dispose.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// A global reference owned by this wrapper: the constructor creates it, Dispose deletes
		/// it, and every GetMethodID call below resolves against it.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Maps a raw handle to the interface through the runtime's peer lookup; transfer says
		/// whether the caller's reference is handed over or only borrowed.
		/// </summary>
		public static new IEldarelVisionNetworkService GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IEldarelVisionNetworkService> (handle, transfer);
		}

		/// <summary>
		/// Validate runs as the base constructor argument, so a handle whose object is not an
		/// instance of the Java interface is rejected with InvalidCastException before any state is
		/// set up; the message names the object's actual Java class.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "net.eldarel.android.vision.network.EldarelVisionNetworkService"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The zero check and the reset after it turn a second Dispose into a no-op for the
			// class reference, instead of deleting the same global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IEldarelVisionNetworkServiceInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields a local reference that is valid only in the current JNI frame,
			// so it is promoted to a global reference that lives as long as this wrapper, and the
			// local one is freed at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Delegate cache for the Java-to-managed analyze entry point; the handler below builds it
		/// once with JNINativeWrapper and returns the same instance on every later call.
		/// </summary>
		static Delegate cb_analyze_Ljava_util_LinkedHashMap_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_;
#pragma warning disable 0169
		static Delegate GetAnalyze_Ljava_util_LinkedHashMap_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_Handler ()
		{
			if (cb_analyze_Ljava_util_LinkedHashMap_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_ == null)
				cb_analyze_Ljava_util_LinkedHashMap_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Analyze_Ljava_util_LinkedHashMap_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_);
			return cb_analyze_Ljava_util_LinkedHashMap_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_;
		}

		/// <summary>
		/// Java calls this with borrowed handles, so every lookup uses DoNotTransfer; the token
		/// returned by the managed Analyze goes back to Java as a new local reference.
		/// </summary>
		static IntPtr n_Analyze_Ljava_util_LinkedHashMap_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkService __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Util.LinkedHashMap p0 = global::Java.Lang.Object.GetObject<global::Java.Util.LinkedHashMap> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkCallback p1 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Analyze (p0, p1));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cached per instance on the first call; IntPtr.Zero means it has not been
		/// looked up yet.
		/// </summary>
		IntPtr id_analyze_Ljava_util_LinkedHashMap_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_;
		public unsafe global::Net.Eldarel.Android.Vision.Util.ICancellationToken Analyze (global::Java.Util.LinkedHashMap p0, global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkCallback p1)
		{
			if (id_analyze_Ljava_util_LinkedHashMap_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_ == IntPtr.Zero)
				id_analyze_Ljava_util_LinkedHashMap_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_ = JNIEnv.GetMethodID (class_ref, "analyze", "(Ljava/util/LinkedHashMap;Lnet/eldarel/android/vision/network/EldarelVisionNetworkCallback;)Lnet/eldarel/android/vision/util/CancellationToken;");
			// Two JValue slots on the stack, in the order of the Java signature; a null map or
			// callback is passed as a null Java reference.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			// TransferLocalRef makes the returned wrapper take ownership of the local reference
			// from CallObjectMethod, so it is not freed here.
			return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Util.ICancellationToken> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_analyze_Ljava_util_LinkedHashMap_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_, __args), JniHandleOwnership.TransferLocalRef);
		}

		static Delegate cb_cleanup;
#pragma warning disable 0169
		static Delegate GetCleanupHandler ()
		{
			if (cb_cleanup == null)
				cb_cleanup = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Cleanup);
			return cb_cleanup;
		}

		/// <summary>
		/// A Java call to cleanup on a managed implementation lands here and is forwarded to that
		/// object's Cleanup.
		/// </summary>
		static void n_Cleanup (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkService __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Cleanup ();
		}
#pragma warning restore 0169

		IntPtr id_cleanup;
		/// <summary>
		/// Cleanup takes no arguments and returns nothing, so it needs only the cached ID and
		/// CallVoidMethod.
		/// </summary>
		public void Cleanup ()
		{
			if (id_cleanup == IntPtr.Zero)
				id_cleanup = JNIEnv.GetMethodID (class_ref, "cleanup", "()V");
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_cleanup);
		}

		static Delegate cb_delete_Ljava_lang_String_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_;
#pragma warning disable 0169
		static Delegate GetDelete_Ljava_lang_String_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_Handler ()
		{
			if (cb_delete_Ljava_lang_String_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_ == null)
				cb_delete_Ljava_lang_String_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Delete_Ljava_lang_String_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_);
			return cb_delete_Ljava_lang_String_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_;
		}

		/// <summary>
		/// The Java string argument is copied into a managed string, and the original reference
		/// stays owned by the Java caller.
		/// </summary>
		static IntPtr n_Delete_Ljava_lang_String_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkService __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkCallback p1 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Delete (p0, p1));
		}
#pragma warning restore 0169

		IntPtr id_delete_Ljava_lang_String_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_;
		public unsafe global::Net.Eldarel.Android.Vision.Util.ICancellationToken Delete (string p0, global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkCallback p1)
		{
			if (id_delete_Ljava_lang_String_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_ == IntPtr.Zero)
				id_delete_Ljava_lang_String_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_ = JNIEnv.GetMethodID (class_ref, "delete", "(Ljava/lang/String;Lnet/eldarel/android/vision/network/EldarelVisionNetworkCallback;)Lnet/eldarel/android/vision/util/CancellationToken;");
			// The managed string has no Java handle of its own, unlike the object arguments, so a
			// new Java string is created here for the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			global::Net.Eldarel.Android.Vision.Util.ICancellationToken __ret = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Util.ICancellationToken> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_delete_Ljava_lang_String_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_, __args), JniHandleOwnership.TransferLocalRef);
			// Freed only after CallObjectMethod has returned and the token is wrapped, since Java
			// reads the string during the call.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		static Delegate cb_upload_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_;
#pragma warning disable 0169
		static Delegate GetUpload_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_Handler ()
		{
			if (cb_upload_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_ == null)
				cb_upload_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Upload_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_);
			return cb_upload_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_;
		}

		/// <summary>
		/// Same shape as the analyze handler, but the first argument is wrapped as a Document; both
		/// handles stay borrowed.
		/// </summary>
		static IntPtr n_Upload_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkService __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Vision.IDocument p0 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkCallback p1 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Upload (p0, p1));
		}
#pragma warning restore 0169

		IntPtr id_upload_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_;
		/// <summary>
		/// Upload follows the same steps as Analyze, with a Document in place of the map: lazy ID
		/// lookup, null-to-zero argument packing, and an owned wrapper around the returned token.
		/// </summary>
		public unsafe global::Net.Eldarel.Android.Vision.Util.ICancellationToken Upload (global::Net.Eldarel.Android.Vision.IDocument p0, global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkCallback p1)
		{
			if (id_upload_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_ == IntPtr.Zero)
				id_upload_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_ = JNIEnv.GetMethodID (class_ref, "upload", "(Lnet/eldarel/android/vision/Document;Lnet/eldarel/android/vision/network/EldarelVisionNetworkCallback;)Lnet/eldarel/android/vision/util/CancellationToken;");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Util.ICancellationToken> (JNIEnv.CallObjectMethod  (((global::Java.Lang.Object) this).Handle, id_upload_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_, __args), JniHandleOwnership.TransferLocalRef);
		}
	}
}
