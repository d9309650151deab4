/*
 * Wraps a Java credentials object that holds a username and a password, built from two strings and
 * read back through two virtual getters. The constructor hands both strings to Java as local
 * references and frees them afterwards. The getters call the Java methods and convert the returned
 * Java strings into managed ones. Handler methods let Java read the values from a managed subclass
 * that overrides the properties.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Authorization {
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.authorization']/class[@name='UserCredentials']"
	[global::Android.Runtime.Register ("net/eldarel/android/authorization/UserCredentials", DoNotGenerateAcw=true)]
	public class UserCredentials : global::Java.Lang.Object {

		/// <summary>
		/// Member table for the Java class, used by the constructor and both getters.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/authorization/UserCredentials", typeof (UserCredentials));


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
		/// Wraps an existing Java credentials object without creating a new one.
		/// </summary>
		protected UserCredentials (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.authorization']/class[@name='UserCredentials']/constructor[@name='UserCredentials' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe UserCredentials (string username, string password) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Return early when a Java object is already bound to this peer.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_username = JNIEnv.NewString (username);
			// Username and password become JNI local references, and both are deleted in finally
			// even if construction throws.
			IntPtr native_password = JNIEnv.NewString (password);
			try {
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [2];
				// Username first, then password, matching the (String, String) Java signature.
				__args [0] = new JniArgumentValue (native_username);
				__args [1] = new JniArgumentValue (native_password);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_username);
				JNIEnv.DeleteLocalRef (native_password);
			}
		}

		static Delegate cb_getPassword;
#pragma warning disable 0169
		/// <summary>
		/// Builds the callback delegate once and caches it; it is reached only through the name in
		/// the Password getter's Register attribute.
		/// </summary>
		static Delegate GetGetPasswordHandler ()
		{
			if (cb_getPassword == null)
				cb_getPassword = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPassword);
			return cb_getPassword;
		}

		static IntPtr n_GetPassword (IntPtr jnienv, IntPtr native__this)
		{
			// Reads the virtual Password property, so a managed override supplies the value, and
			// returns it as a new Java string reference.
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.UserCredentials> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Password);
		}
#pragma warning restore 0169

		static Delegate cb_getUsername;
#pragma warning disable 0169
		static Delegate GetGetUsernameHandler ()
		{
			if (cb_getUsername == null)
				cb_getUsername = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetUsername);
			return cb_getUsername;
		}

		/// <summary>
		/// Same path as n_GetPassword, but for Username.
		/// </summary>
		static IntPtr n_GetUsername (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.UserCredentials> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Username);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.authorization']/class[@name='UserCredentials']/method[@name='getPassword' and count(parameter)=0]"
		public virtual unsafe string Password {
			[Register ("getPassword", "()Ljava/lang/String;", "GetGetPasswordHandler")]
			get {
				const string __id = "getPassword.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetString takes over the returned local reference, so the Java string reference
				// is released once it has been converted.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.authorization']/class[@name='UserCredentials']/method[@name='getUsername' and count(parameter)=0]"
		public virtual unsafe string Username {
			[Register ("getUsername", "()Ljava/lang/String;", "GetGetUsernameHandler")]
			get {
				const string __id = "getUsername.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Returns the Java username as a managed string and releases the local reference.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

	}
}
