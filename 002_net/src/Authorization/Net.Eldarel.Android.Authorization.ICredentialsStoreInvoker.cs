/*
 * Lets managed code use a Java object that implements the credentials-store interface when no
 * managed class is bound to its concrete type. Construction first checks that the handle is an
 * instance of that interface. It then keeps a global reference to the object's concrete class,
 * which each call uses to look up and cache its JNI method id before invoking the method on the
 * handle. Dispose releases that class reference before base disposal. The static n_ callbacks let
 * Java reach a managed implementation of the interface.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Authorization {
	[global::Android.Runtime.Register ("net/eldarel/android/authorization/CredentialsStore", DoNotGenerateAcw=true)]
	internal class ICredentialsStoreInvoker : global::Java.Lang.Object, ICredentialsStore {

		/// <summary>
		/// Peer members keyed to the Java interface; they supply the class handle used by the
		/// instance-of check in Validate.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/authorization/CredentialsStore", typeof (ICredentialsStoreInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Returns the wrapped object's concrete class rather than the interface, because method
		/// ids are looked up on that class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the wrapped object's runtime class, set in the constructor and freed
		/// and zeroed in Dispose. Every method-id lookup below uses it, so members should not be
		/// called after disposal.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Hides Java.Lang.Object.GetObject so that callers get the interface type back; the
		/// runtime picks or creates the wrapper for the handle.
		/// </summary>
		public static new ICredentialsStore GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Authorization.ICredentialsStore> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor, so a handle of the wrong Java type is rejected before
		/// this wrapper takes it over. The exception message names the Java class the object
		/// actually has.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "net.eldarel.android.authorization.CredentialsStore"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Checking and zeroing the field keeps a second Dispose call from deleting the same
			// global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ICredentialsStoreInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference. It is promoted to a global one so it stays
			// valid beyond the current JNI frame, and the local reference is deleted at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_getUserCredentials;
#pragma warning disable 0169
		static Delegate GetGetUserCredentialsHandler ()
		{
			if (cb_getUserCredentials == null)
				cb_getUserCredentials = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetUserCredentials);
			return cb_getUserCredentials;
		}

		/// <summary>
		/// Java's entry point for getUserCredentials on a managed implementation; a null result
		/// reaches Java as zero.
		/// </summary>
		static IntPtr n_GetUserCredentials (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Authorization.ICredentialsStore __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.ICredentialsStore> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.UserCredentials);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method id cached per instance on first use. The check is unlocked, so concurrent first
		/// calls may each perform the lookup.
		/// </summary>
		IntPtr id_getUserCredentials;
		public Net.Eldarel.Android.Authorization.UserCredentials UserCredentials {
			get {
				if (id_getUserCredentials == IntPtr.Zero)
					id_getUserCredentials = JNIEnv.GetMethodID (class_ref, "getUserCredentials", "()Lnet/eldarel/android/authorization/UserCredentials;");
				// CallObjectMethod returns a local reference that the UserCredentials wrapper
				// takes over; a Java null becomes null.
				return global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Authorization.UserCredentials> (JNIEnv.CallObjectMethod  (Handle, id_getUserCredentials), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_deleteUserCredentials;
#pragma warning disable 0169
		static Delegate GetDeleteUserCredentialsHandler ()
		{
			if (cb_deleteUserCredentials == null)
				cb_deleteUserCredentials = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_DeleteUserCredentials);
			return cb_deleteUserCredentials;
		}

		static bool n_DeleteUserCredentials (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Authorization.ICredentialsStore __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.ICredentialsStore> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the managed implementation and returns its boolean to Java without reference
			// handling.
			return __this.DeleteUserCredentials ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached id for deleteUserCredentials, looked up lazily on the concrete class like the
		/// getter's id.
		/// </summary>
		IntPtr id_deleteUserCredentials;
		public unsafe bool DeleteUserCredentials ()
		{
			if (id_deleteUserCredentials == IntPtr.Zero)
				id_deleteUserCredentials = JNIEnv.GetMethodID (class_ref, "deleteUserCredentials", "()Z");
			// Calls Java directly by cached id; the boolean comes back unchanged.
			return JNIEnv.CallBooleanMethod  (Handle, id_deleteUserCredentials);
		}

		static Delegate cb_storeUserCredentials_Lnet_eldarel_android_authorization_UserCredentials_;
#pragma warning disable 0169
		static Delegate GetStoreUserCredentials_Lnet_eldarel_android_authorization_UserCredentials_Handler ()
		{
			if (cb_storeUserCredentials_Lnet_eldarel_android_authorization_UserCredentials_ == null)
				cb_storeUserCredentials_Lnet_eldarel_android_authorization_UserCredentials_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_StoreUserCredentials_Lnet_eldarel_android_authorization_UserCredentials_);
			return cb_storeUserCredentials_Lnet_eldarel_android_authorization_UserCredentials_;
		}

		static bool n_StoreUserCredentials_Lnet_eldarel_android_authorization_UserCredentials_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Net.Eldarel.Android.Authorization.ICredentialsStore __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.ICredentialsStore> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Java keeps ownership of the argument reference, so p0 is looked up without transfer;
			// a null reference gives null.
			global::Net.Eldarel.Android.Authorization.UserCredentials p0 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.UserCredentials> (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.StoreUserCredentials (p0);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached id for storeUserCredentials, keyed by its full signature so that overloads cannot
		/// share a slot.
		/// </summary>
		IntPtr id_storeUserCredentials_Lnet_eldarel_android_authorization_UserCredentials_;
		public unsafe bool StoreUserCredentials (Net.Eldarel.Android.Authorization.UserCredentials p0)
		{
			if (id_storeUserCredentials_Lnet_eldarel_android_authorization_UserCredentials_ == IntPtr.Zero)
				id_storeUserCredentials_Lnet_eldarel_android_authorization_UserCredentials_ = JNIEnv.GetMethodID (class_ref, "storeUserCredentials", "(Lnet/eldarel/android/authorization/UserCredentials;)Z");
			// Uses a JValue array with CallBooleanMethod. The handle is only borrowed, so p0 must
			// stay alive for the call, and a null p0 reaches Java as null.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			return JNIEnv.CallBooleanMethod  (Handle, id_storeUserCredentials_Lnet_eldarel_android_authorization_UserCredentials_, __args);
		}

	}
}
