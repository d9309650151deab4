/*
 * Declares the managed form of a Java interface with two operations: deleting stored user
 * credentials, and sending a map of extractions together with a callback.
 * IEldarelVisionNetworkApiInvoker calls those operations on a Java object that has no managed
 * peer. The invoker checks the Java type at construction and keeps a global reference to the
 * object's runtime class. It looks up each method ID on first use and caches it per instance. The
 * static n_ methods, reached through the Get…Handler methods named in the Register attributes,
 * carry calls the other way, from Java into a managed implementation of the interface.
 */
using System;
using Android.Runtime;
using Java.Lang;
using Net.Eldarel.Android.Vision.Network.Model;

namespace Net.Eldarel.Android.Vision.Network
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='net.eldarel.android.vision.network']/interface[@name='EldarelVisionNetworkApi']"
	[global::Android.Runtime.Register ("net/eldarel/android/vision/network/EldarelVisionNetworkApi", DoNotGenerateAcw=true)]
	public interface IEldarelVisionNetworkApi : global::Android.Runtime.IJavaObject
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.network']/interface[@name='EldarelVisionNetworkApi']/method[@name='deleteEldarelUserCredentials' and count(parameter)=0]"
		[Register ("deleteEldarelUserCredentials", "()V", "GetDeleteEldarelUserCredentialsHandler:Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkApiInvoker, Net.Eldarel.Android.Vision")]
		void DeleteEldarelUserCredentials ();

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.network']/interface[@name='EldarelVisionNetworkApi']/method[@name='sendFeedback' and count(parameter)=2 and parameter[1][@type='java.util.Map&lt;java.lang.String, net.eldarel.android.vision.network.model.EldarelVisionSpecificExtraction&gt;'] and parameter[2][@type='net.eldarel.android.vision.network.EldarelVisionNetworkCallback&lt;java.lang.Void, net.eldarel.android.vision.network.Error&gt;']]"
		[Register ("sendFeedback", "(Ljava/util/Map;Lnet/eldarel/android/vision/network/EldarelVisionNetworkCallback;)V", "GetSendFeedback_Ljava_util_Map_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_Handler:Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkApiInvoker, Net.Eldarel.Android.Vision")]
		void SendFeedback (global::System.Collections.Generic.IDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction> p0, global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkCallback p1);
	}

	/// <summary>
	/// Wraps any Java object that implements the interface and forwards each interface method to it
	/// through raw JNI calls.
	/// </summary>
	[global::Android.Runtime.Register ("net/eldarel/android/vision/network/EldarelVisionNetworkApi", DoNotGenerateAcw=true)]
	internal class IEldarelVisionNetworkApiInvoker : global::Java.Lang.Object, global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkApi
	{
		/// <summary>
		/// Static and shared: holds the interface's Java class, which Validate uses for its
		/// instance check.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/network/EldarelVisionNetworkApi", typeof (IEldarelVisionNetworkApiInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Global reference to the wrapped object's concrete class rather than the interface.
		/// Method IDs are looked up on it, and Dispose releases it.
		/// </summary>
		IntPtr class_ref;

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Validate runs inside the base-constructor argument, so a handle of the wrong Java type
		/// throws InvalidCastException before the base takes any ownership of it. The class lookup
		/// then turns the local class reference into a global one so it outlives the current JNI
		/// frame, and the local one is freed at once.
		/// </summary>
		public IEldarelVisionNetworkApiInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Frees the class reference and zeroes it, so a second Dispose does not delete it again,
		/// then lets the base release the object handle.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Returns the managed object registered for handle if there is one; otherwise the runtime
		/// wraps it. transfer controls who owns the reference.
		/// </summary>
		public static global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkApi GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkApi> (handle, transfer);
		}

		/// <summary>
		/// Example: a handle to an object whose class does not implement the interface produces a
		/// message naming that class and the expected interface name.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "net.eldarel.android.vision.network.EldarelVisionNetworkApi"));
			return handle;
		}

#pragma warning disable 0169
		/// <summary>
		/// Each handler delegate is created on the first request and then reused for every later
		/// Java call into its n_ method.
		/// </summary>
		static Delegate cb_deleteEldarelUserCredentials;
		static Delegate GetDeleteEldarelUserCredentialsHandler ()
		{
			if (cb_deleteEldarelUserCredentials == null)
				cb_deleteEldarelUserCredentials = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_DeleteEldarelUserCredentials);
			return cb_deleteEldarelUserCredentials;
		}

		/// <summary>
		/// Entered from Java when deleteEldarelUserCredentials is called on an object backed by a
		/// managed implementation. It finds that implementation without taking ownership of the
		/// handle and calls it.
		/// </summary>
		static void n_DeleteEldarelUserCredentials (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkApi __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DeleteEldarelUserCredentials ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Zero until the first call. Each invoker looks the ID up on its own class_ref and keeps
		/// it for later calls.
		/// </summary>
		IntPtr id_deleteEldarelUserCredentials;
		public unsafe void DeleteEldarelUserCredentials ()
		{
			if (id_deleteEldarelUserCredentials == IntPtr.Zero)
				id_deleteEldarelUserCredentials = JNIEnv.GetMethodID (class_ref, "deleteEldarelUserCredentials", "()V");
			// CallVoidMethod dispatches virtually on the wrapped object, so the Java
			// implementation's own method runs.
			JNIEnv.CallVoidMethod  (Handle, id_deleteEldarelUserCredentials);
		}

#pragma warning disable 0169
		static Delegate cb_sendFeedback_Ljava_util_Map_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_;
		static Delegate GetSendFeedback_Ljava_util_Map_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_Handler ()
		{
			if (cb_sendFeedback_Ljava_util_Map_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_ == null)
				cb_sendFeedback_Ljava_util_Map_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SendFeedback_Ljava_util_Map_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_);
			return cb_sendFeedback_Ljava_util_Map_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_;
		}

		/// <summary>
		/// Java-to-managed path for sendFeedback. The map and callback handles are wrapped with
		/// DoNotTransfer because the JNI caller still owns them during the call.
		/// </summary>
		static void n_SendFeedback_Ljava_util_Map_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkApi __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction> p0 = global::Android.Runtime.JavaDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkCallback p1 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SendFeedback (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cache, filled on the first SendFeedback call and reused afterwards.
		/// </summary>
		IntPtr id_sendFeedback_Ljava_util_Map_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_;
		public unsafe void SendFeedback (global::System.Collections.Generic.IDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction> p0, global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkCallback p1)
		{
			if (id_sendFeedback_Ljava_util_Map_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_ == IntPtr.Zero)
				id_sendFeedback_Ljava_util_Map_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_ = JNIEnv.GetMethodID (class_ref, "sendFeedback", "(Ljava/util/Map;Lnet/eldarel/android/vision/network/EldarelVisionNetworkCallback;)V");
			// p0 becomes a local reference that this method deletes after the call. p1 is passed
			// by its existing handle, and a null callback is sent as a null Java reference.
			IntPtr native_p0 = JavaDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction>.ToLocalJniHandle (p0);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			// The cast requires p1 to derive from Java.Lang.Object; any other implementation of
			// the callback interface fails here with InvalidCastException.
			__args [1] = new JValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod  (Handle, id_sendFeedback_Ljava_util_Map_Lnet_eldarel_android_vision_network_EldarelVisionNetworkCallback_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
		}

	}

}
