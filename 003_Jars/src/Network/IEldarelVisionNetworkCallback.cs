/*
 * Declares the managed form of a Java callback with three outcomes: cancelled, failure and
 * success, the last two each taking one Java object. IEldarelVisionNetworkCallbackInvoker calls
 * these on a Java object that has no managed peer. The invoker validates the Java type, holds the
 * object's runtime class with a global reference, and caches each method ID after its first
 * lookup. The n_ methods carry calls from Java into a managed implementation, wrapping the
 * argument handles without taking ownership. A managed implementation must derive from
 * Java.Lang.Object, since callers such as SendFeedback cast it to reach its handle.
 */
using System;
using Android.Runtime;
using Java.Lang;

namespace Net.Eldarel.Android.Vision.Network
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='net.eldarel.android.vision.network']/interface[@name='EldarelVisionNetworkCallback']"
	[global::Android.Runtime.Register ("net/eldarel/android/vision/network/EldarelVisionNetworkCallback", DoNotGenerateAcw=true)]
	public interface IEldarelVisionNetworkCallback : global::Android.Runtime.IJavaObject
	{

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.network']/interface[@name='EldarelVisionNetworkCallback']/method[@name='cancelled' and count(parameter)=0]"
		[Register ("cancelled", "()V", "GetCancelledHandler:Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkCallbackInvoker, Net.Eldarel.Android.Vision")]
		void Cancelled ();

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.network']/interface[@name='EldarelVisionNetworkCallback']/method[@name='failure' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[Register ("failure", "(Ljava/lang/Object;)V", "GetFailure_Ljava_lang_Object_Handler:Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkCallbackInvoker, Net.Eldarel.Android.Vision")]
		void Failure (global::Java.Lang.Object p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.network']/interface[@name='EldarelVisionNetworkCallback']/method[@name='success' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[Register ("success", "(Ljava/lang/Object;)V", "GetSuccess_Ljava_lang_Object_Handler:Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkCallbackInvoker, Net.Eldarel.Android.Vision")]
		void Success (global::Java.Lang.Object p0);
	}

	/// <summary>
	/// Wraps a Java object that implements the callback and forwards each of the three methods to
	/// it through JNI.
	/// </summary>
	[global::Android.Runtime.Register ("net/eldarel/android/vision/network/EldarelVisionNetworkCallback", DoNotGenerateAcw=true)]
	internal class IEldarelVisionNetworkCallbackInvoker : global::Java.Lang.Object, global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkCallback
	{
		/// <summary>
		/// Shared table for the interface's Java class, whose class reference Validate uses for the
		/// instance check.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/network/EldarelVisionNetworkCallback", typeof (IEldarelVisionNetworkCallbackInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Global reference to the wrapped object's own class. ThresholdClass returns it, and every
		/// method ID in this invoker is looked up on it.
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
		/// The instance check runs inside the base-constructor argument, so a mismatched handle
		/// throws before this wrapper is built.
		/// </summary>
		public IEldarelVisionNetworkCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Zeroing after the delete keeps a repeated Dispose from freeing the same global reference
		/// twice.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public static global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkCallback GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkCallback> (handle, transfer);
		}

		/// <summary>
		/// Throws InvalidCastException naming the actual Java class when handle is not an instance
		/// of the callback interface.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "net.eldarel.android.vision.network.EldarelVisionNetworkCallback"));
			return handle;
		}

#pragma warning disable 0169
		static Delegate cb_cancelled;
		static Delegate GetCancelledHandler ()
		{
			if (cb_cancelled == null)
				cb_cancelled = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Cancelled);
			return cb_cancelled;
		}

		/// <summary>
		/// Called from Java. It looks up the managed implementation for native__this without taking
		/// ownership and runs its Cancelled.
		/// </summary>
		static void n_Cancelled (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkCallback __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Cancelled ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached per invoker instance; Zero means the ID has not been looked up yet.
		/// </summary>
		IntPtr id_cancelled;
		public unsafe void Cancelled ()
		{
			if (id_cancelled == IntPtr.Zero)
				id_cancelled = JNIEnv.GetMethodID (class_ref, "cancelled", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_cancelled);
		}

#pragma warning disable 0169
		static Delegate cb_failure_Ljava_lang_Object_;
		static Delegate GetFailure_Ljava_lang_Object_Handler ()
		{
			if (cb_failure_Ljava_lang_Object_ == null)
				cb_failure_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Failure_Ljava_lang_Object_);
			return cb_failure_Ljava_lang_Object_;
		}

		/// <summary>
		/// p0 is fetched as Java.Lang.Object, the parameter type the Java method declares, and is
		/// borrowed rather than owned.
		/// </summary>
		static void n_Failure_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkCallback __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Failure (p0);
		}
#pragma warning restore 0169

		IntPtr id_failure_Ljava_lang_Object_;
		public unsafe void Failure (global::Java.Lang.Object p0)
		{
			if (id_failure_Ljava_lang_Object_ == IntPtr.Zero)
				id_failure_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "failure", "(Ljava/lang/Object;)V");
			// ToLocalJniHandle makes a fresh local reference for p0, which is deleted right after
			// the call returns.
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			JNIEnv.CallVoidMethod  (Handle, id_failure_Ljava_lang_Object_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
		}

#pragma warning disable 0169
		static Delegate cb_success_Ljava_lang_Object_;
		static Delegate GetSuccess_Ljava_lang_Object_Handler ()
		{
			if (cb_success_Ljava_lang_Object_ == null)
				cb_success_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Success_Ljava_lang_Object_);
			return cb_success_Ljava_lang_Object_;
		}

		/// <summary>
		/// Java-to-managed path for success. It wraps the handles in the same way as the failure
		/// handler above.
		/// </summary>
		static void n_Success_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkCallback __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Success (p0);
		}
#pragma warning restore 0169

		IntPtr id_success_Ljava_lang_Object_;
		public unsafe void Success (global::Java.Lang.Object p0)
		{
			if (id_success_Ljava_lang_Object_ == IntPtr.Zero)
				id_success_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "success", "(Ljava/lang/Object;)V");
			// Same reference handling as Failure: the local reference for p0 lives only for the
			// duration of the call.
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			JNIEnv.CallVoidMethod  (Handle, id_success_Ljava_lang_Object_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
		}

	}

}
