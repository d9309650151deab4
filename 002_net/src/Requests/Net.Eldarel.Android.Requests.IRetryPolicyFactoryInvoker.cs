/*
 * Lets managed code call a Java RetryPolicyFactory and lets Java call a managed
 * IRetryPolicyFactory through newRetryPolicy. Validate checks the handle's class, and the
 * constructor then keeps a global reference to the concrete class in class_ref. The lazily
 * resolved method ID and ThresholdClass depend on class_ref, so it must stay live until Dispose
 * frees it. Calls from Java enter through the cached delegate around n_NewRetryPolicy.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Requests {
	[global::Android.Runtime.Register ("net/eldarel/android/requests/RetryPolicyFactory", DoNotGenerateAcw=true)]
	internal class IRetryPolicyFactoryInvoker : global::Java.Lang.Object, IRetryPolicyFactory {

		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/requests/RetryPolicyFactory", typeof (IRetryPolicyFactoryInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		IntPtr class_ref;

		public static new IRetryPolicyFactory GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Requests.IRetryPolicyFactory> (handle, transfer);
		}

		/// <summary>
		/// Throws InvalidCastException, with the handle's real class name, if the object is not a
		/// RetryPolicyFactory; this runs before the base constructor.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "net.eldarel.android.requests.RetryPolicyFactory"));
			return handle;
		}

		/// <summary>
		/// Releases the class reference once, then zeroes it so a repeated Dispose skips the
		/// delete.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Takes the class from the object itself and keeps it as a global reference; the temporary
		/// local reference is deleted straight after.
		/// </summary>
		public IRetryPolicyFactoryInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_newRetryPolicy;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate on first use and keeps it in the static field for reuse.
		/// </summary>
		static Delegate GetNewRetryPolicyHandler ()
		{
			if (cb_newRetryPolicy == null)
				cb_newRetryPolicy = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_NewRetryPolicy);
			return cb_newRetryPolicy;
		}

		/// <summary>
		/// Java-side entry: borrows the this handle, calls the managed NewRetryPolicy, and returns
		/// the result as a new local reference.
		/// </summary>
		static IntPtr n_NewRetryPolicy (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Requests.IRetryPolicyFactory __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Requests.IRetryPolicyFactory> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.NewRetryPolicy ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cached per instance; zero until the first call.
		/// </summary>
		IntPtr id_newRetryPolicy;
		public unsafe global::Volley.IRetryPolicy NewRetryPolicy ()
		{
			if (id_newRetryPolicy == IntPtr.Zero)
				id_newRetryPolicy = JNIEnv.GetMethodID (class_ref, "newRetryPolicy", "()Lcom/android/volley/RetryPolicy;");
			// No arguments; the returned local reference is taken over by GetObject and wrapped as
			// a Volley IRetryPolicy.
			return global::Java.Lang.Object.GetObject<global::Volley.IRetryPolicy> (JNIEnv.CallObjectMethod  (Handle, id_newRetryPolicy), JniHandleOwnership.TransferLocalRef);
		}

	}
}
