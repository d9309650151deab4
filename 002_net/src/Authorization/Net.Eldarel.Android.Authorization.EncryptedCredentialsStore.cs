/*
 * Wraps a Java credentials store built from SharedPreferences and a Context, exposing read, store
 * and delete operations and a plaintext-to-encrypted step to managed code. The constructor hands
 * both Android objects' handles to the Java constructor and binds the resulting instance to this
 * peer. Each public member forwards to the Java method of the same name through the shared peer
 * members. Each static n_ callback, created lazily by its handler method, lets Java reach a
 * managed override of that member. Booleans cross the boundary as plain values, while object
 * results come back as local references owned by the returned wrapper.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Authorization {

	[global::Android.Runtime.Register ("net/eldarel/android/authorization/EncryptedCredentialsStore", DoNotGenerateAcw=true)]
	public class EncryptedCredentialsStore : global::Java.Lang.Object, global::Net.Eldarel.Android.Authorization.ICredentialsStore {

		/// <summary>
		/// Peer members for the Java class; the method ids of every call in this class are resolved
		/// through this table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/authorization/EncryptedCredentialsStore", typeof (EncryptedCredentialsStore));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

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
		/// Wraps an existing Java store; the transfer mode decides whether this wrapper owns the
		/// given reference.
		/// </summary>
		protected EncryptedCredentialsStore (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.authorization']/class[@name='EncryptedCredentialsStore']/constructor[@name='EncryptedCredentialsStore' and count(parameter)=2 and parameter[1][@type='android.content.SharedPreferences'] and parameter[2][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/SharedPreferences;Landroid/content/Context;)V", "")]
		public unsafe EncryptedCredentialsStore (global::Android.Content.ISharedPreferences sharedPreferences, global::Android.Content.Context context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creating a Java object when this peer is already bound, as when Java
			// constructs the object and the managed side is activated.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Null preferences become Java null. A non-null ISharedPreferences is cast to
				// Java.Lang.Object, so an implementation that is not Java-backed throws
				// InvalidCastException here.
				__args [0] = new JniArgumentValue ((sharedPreferences == null) ? IntPtr.Zero : ((global::Java.Lang.Object) sharedPreferences).Handle);
				// The context handle is only borrowed for the call, so the caller keeps ownership
				// of the Context.
				__args [1] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Neither argument is a temporary reference, so construction has nothing to
				// release afterwards, unlike constructors that marshal strings.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/SharedPreferences;Landroid/content/Context;)V", this.GetType (), __args);
				// This peer takes over the new Java object's local reference as its handle before
				// construction finishes.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/SharedPreferences;Landroid/content/Context;)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for Java calls to getUserCredentials on a managed subclass, built once on
		/// demand.
		/// </summary>
		static Delegate cb_getUserCredentials;
#pragma warning disable 0169
		static Delegate GetGetUserCredentialsHandler ()
		{
			if (cb_getUserCredentials == null)
				cb_getUserCredentials = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetUserCredentials);
			return cb_getUserCredentials;
		}

		/// <summary>
		/// Finds the managed peer without taking ownership of Java's this-reference and returns its
		/// credentials as a new local reference, or zero when they are null.
		/// </summary>
		static IntPtr n_GetUserCredentials (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Authorization.EncryptedCredentialsStore __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.EncryptedCredentialsStore> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.UserCredentials);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate for Java calls to deleteUserCredentials, with a boolean result instead of a
		/// reference.
		/// </summary>
		static Delegate cb_deleteUserCredentials;
#pragma warning disable 0169
		static Delegate GetDeleteUserCredentialsHandler ()
		{
			if (cb_deleteUserCredentials == null)
				cb_deleteUserCredentials = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_DeleteUserCredentials);
			return cb_deleteUserCredentials;
		}

		/// <summary>
		/// A boolean needs no reference handling, so the managed result is returned straight to
		/// Java.
		/// </summary>
		static bool n_DeleteUserCredentials (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Authorization.EncryptedCredentialsStore __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.EncryptedCredentialsStore> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DeleteUserCredentials ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate for the void encryptExistingPlaintextCredentials callback, built lazily like
		/// the others.
		/// </summary>
		static Delegate cb_encryptExistingPlaintextCredentials;
#pragma warning disable 0169
		static Delegate GetEncryptExistingPlaintextCredentialsHandler ()
		{
			if (cb_encryptExistingPlaintextCredentials == null)
				cb_encryptExistingPlaintextCredentials = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_EncryptExistingPlaintextCredentials);
			return cb_encryptExistingPlaintextCredentials;
		}

		/// <summary>
		/// Runs the managed peer's possibly overridden method for its side effect; nothing is
		/// returned to Java.
		/// </summary>
		static void n_EncryptExistingPlaintextCredentials (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Authorization.EncryptedCredentialsStore __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.EncryptedCredentialsStore> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.EncryptExistingPlaintextCredentials ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate for storeUserCredentials; the long name encodes the Java parameter type, which
		/// tells apart overloads that share a method name.
		/// </summary>
		static Delegate cb_storeUserCredentials_Lnet_eldarel_android_authorization_UserCredentials_;
#pragma warning disable 0169
		static Delegate GetStoreUserCredentials_Lnet_eldarel_android_authorization_UserCredentials_Handler ()
		{
			if (cb_storeUserCredentials_Lnet_eldarel_android_authorization_UserCredentials_ == null)
				cb_storeUserCredentials_Lnet_eldarel_android_authorization_UserCredentials_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_StoreUserCredentials_Lnet_eldarel_android_authorization_UserCredentials_);
			return cb_storeUserCredentials_Lnet_eldarel_android_authorization_UserCredentials_;
		}

		/// <summary>
		/// Both the target and the argument are looked up with DoNotTransfer, because Java keeps
		/// ownership of references passed into a native call.
		/// </summary>
		static bool n_StoreUserCredentials_Lnet_eldarel_android_authorization_UserCredentials_ (IntPtr jnienv, IntPtr native__this, IntPtr native_userCredentials)
		{
			global::Net.Eldarel.Android.Authorization.EncryptedCredentialsStore __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.EncryptedCredentialsStore> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A null reference from Java gives a null userCredentials, which is passed on
			// unchanged to StoreUserCredentials.
			global::Net.Eldarel.Android.Authorization.UserCredentials userCredentials = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.UserCredentials> (native_userCredentials, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.StoreUserCredentials (userCredentials);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Each read calls Java getUserCredentials again and nothing is cached here; a null Java
		/// result comes back as null.
		/// </summary>
		public virtual unsafe global::Net.Eldarel.Android.Authorization.UserCredentials UserCredentials {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.authorization']/class[@name='EncryptedCredentialsStore']/method[@name='getUserCredentials' and count(parameter)=0]"
			[Register ("getUserCredentials", "()Lnet/eldarel/android/authorization/UserCredentials;", "GetGetUserCredentialsHandler")]
			get {
				const string __id = "getUserCredentials.()Lnet/eldarel/android/authorization/UserCredentials;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetObject takes over the returned local reference, reusing an existing managed
				// peer for the same Java object when one exists.
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.UserCredentials> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.authorization']/class[@name='EncryptedCredentialsStore']/method[@name='deleteUserCredentials' and count(parameter)=0]"
		[Register ("deleteUserCredentials", "()Z", "GetDeleteUserCredentialsHandler")]
		public virtual unsafe bool DeleteUserCredentials ()
		{
			const string __id = "deleteUserCredentials.()Z";
			// Returns the Java boolean unchanged; the meaning of true or false is decided by the
			// Java method.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.authorization']/class[@name='EncryptedCredentialsStore']/method[@name='encryptExistingPlaintextCredentials' and count(parameter)=0]"
		[Register ("encryptExistingPlaintextCredentials", "()V", "GetEncryptExistingPlaintextCredentialsHandler")]
		public virtual unsafe void EncryptExistingPlaintextCredentials ()
		{
			const string __id = "encryptExistingPlaintextCredentials.()V";
			try {
				// Called only for its side effect; a Java exception thrown during the call
				// surfaces as a managed exception from here.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.authorization']/class[@name='EncryptedCredentialsStore']/method[@name='storeUserCredentials' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.authorization.UserCredentials']]"
		[Register ("storeUserCredentials", "(Lnet/eldarel/android/authorization/UserCredentials;)Z", "GetStoreUserCredentials_Lnet_eldarel_android_authorization_UserCredentials_Handler")]
		public virtual unsafe bool StoreUserCredentials (global::Net.Eldarel.Android.Authorization.UserCredentials userCredentials)
		{
			const string __id = "storeUserCredentials.(Lnet/eldarel/android/authorization/UserCredentials;)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null argument is sent as Java null. Otherwise the handle is only borrowed, so the
			// caller keeps ownership of userCredentials.
			__args [0] = new JniArgumentValue (userCredentials == null ? IntPtr.Zero : ((global::Java.Lang.Object) userCredentials).Handle);
			// The boolean result is passed back exactly as Java returned it.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			return __rm;
		}

	}
}
