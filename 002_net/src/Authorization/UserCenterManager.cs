/*
 * Wraps a Java user-center manager so managed code can create users, log in a client or a user,
 * fetch a user by URI, read the current session and change an email address. Each of these returns
 * a Bolts Task from the Java side. Calls from managed code go through _members, which finds the
 * Java method by its name-and-signature id and invokes it virtually, so a Java override runs. The
 * reverse path lets Java call managed overrides: each Register attribute names a handler getter
 * that lazily builds and caches a delegate to an n_ method. That method recovers the managed peer,
 * calls the virtual member and hands the result back as a local reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Authorization {
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.authorization']/class[@name='UserCenterManager']"
	[global::Android.Runtime.Register ("net/eldarel/android/authorization/UserCenterManager", DoNotGenerateAcw=true)]
	public class UserCenterManager : global::Java.Lang.Object {

		/// <summary>
		/// Shared member table for the Java class; every call below resolves its method through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/authorization/UserCenterManager", typeof (UserCenterManager));

		/// <summary>
		/// Raw JNI handle of the Java class, taken from the member table.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Identifies this exact class so the runtime can tell direct instances from managed
		/// subclasses that override the virtual methods below.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Binds a managed peer to an existing Java object instead of creating one.
		/// </summary>
		protected UserCenterManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.authorization']/class[@name='UserCenterManager']/constructor[@name='UserCenterManager' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.authorization.UserCenterAPICommunicator']]"
		[Register (".ctor", "(Lnet/eldarel/android/authorization/UserCenterAPICommunicator;)V", "")]
		public unsafe UserCenterManager (global::Net.Eldarel.Android.Authorization.UserCenterAPICommunicator userCenterAPICommunicator) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skip creation when a handle is already bound, because the Java object already
			// exists.
			if (Handle != IntPtr.Zero)
				return;

			// Only one argument, and a null communicator reaches the Java constructor as null. No
			// local references are created here, so no try/finally is needed.
			Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [1];
			__args [0] = new Java.Interop.JniArgumentValue ((userCenterAPICommunicator == null) ? IntPtr.Zero : ((global::Java.Lang.Object) userCenterAPICommunicator).Handle);
			var __r = _members.InstanceMethods.StartCreateInstance ("(Lnet/eldarel/android/authorization/UserCenterAPICommunicator;)V", this.GetType (), __args);
			// Bind the returned local reference to this peer before FinishCreateInstance completes
			// the Java constructor.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Lnet/eldarel/android/authorization/UserCenterAPICommunicator;)V", this, __args);
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed path of getUserCenterSession; it is built once,
		/// on first request.
		/// </summary>
		static Delegate cb_getUserCenterSession;
		/// <summary>
		/// Reached through the name in the getter's Register attribute rather than by direct calls.
		/// The null check makes the first call build the delegate and later calls reuse it.
		/// </summary>
		static Delegate GetGetUserCenterSessionHandler ()
		{
			if (cb_getUserCenterSession == null)
				cb_getUserCenterSession = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetUserCenterSession);
			return cb_getUserCenterSession;
		}

		/// <summary>
		/// Entry point from Java. It finds the managed peer without taking over Java's reference
		/// and reads the virtual property, so a managed override runs. It returns the Task as a new
		/// local reference for Java.
		/// </summary>
		static IntPtr n_GetUserCenterSession (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.UserCenterManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).UserCenterSession);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.authorization']/class[@name='UserCenterManager']/method[@name='getUserCenterSession' and count(parameter)=0]"
		protected virtual unsafe global::Bolts.Task UserCenterSession {
			// The third Register argument ties this getter to GetGetUserCenterSessionHandler;
			// renaming either one breaks the callback from Java.
			[Register ("getUserCenterSession", "()Lbolts/Task;", "GetGetUserCenterSessionHandler")]
			get {
				const string __id = "getUserCenterSession.()Lbolts/Task;";
				// With no arguments, null is passed instead of an argument array; the virtual call
				// reaches the most derived Java implementation.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef lets the returned peer take over the local reference, so the
				// caller does not have to free it.
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached callback delegate for createUser, built on first use by the getter below.
		/// </summary>
		static Delegate cb_createUser_Lnet_eldarel_android_authorization_UserCredentials_;
		static Delegate GetCreateUser_Lnet_eldarel_android_authorization_UserCredentials_Handler ()
		{
			if (cb_createUser_Lnet_eldarel_android_authorization_UserCredentials_ == null)
				cb_createUser_Lnet_eldarel_android_authorization_UserCredentials_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateUser_Lnet_eldarel_android_authorization_UserCredentials_);
			return cb_createUser_Lnet_eldarel_android_authorization_UserCredentials_;
		}

		/// <summary>
		/// Both the manager and the credentials are looked up with DoNotTransfer, because Java
		/// still owns the references it passed in.
		/// </summary>
		static IntPtr n_CreateUser_Lnet_eldarel_android_authorization_UserCredentials_ (IntPtr jnienv, IntPtr native__this, IntPtr native_userCredentials)
		{
			global::Net.Eldarel.Android.Authorization.UserCenterManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.UserCenterManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Authorization.UserCredentials userCredentials = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.UserCredentials> (native_userCredentials, JniHandleOwnership.DoNotTransfer);
			// Calling the virtual CreateUser means a managed override receives the call.
			return JNIEnv.ToLocalJniHandle (__this.CreateUser (userCredentials));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.authorization']/class[@name='UserCenterManager']/method[@name='createUser' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.authorization.UserCredentials']]"
		[Register ("createUser", "(Lnet/eldarel/android/authorization/UserCredentials;)Lbolts/Task;", "GetCreateUser_Lnet_eldarel_android_authorization_UserCredentials_Handler")]
		public virtual unsafe global::Bolts.Task CreateUser (global::Net.Eldarel.Android.Authorization.UserCredentials userCredentials)
		{
			// The id pairs the Java method name with its JNI signature; it must match the Java
			// method exactly or the lookup will not find it.
			const string __id = "createUser.(Lnet/eldarel/android/authorization/UserCredentials;)Lbolts/Task;";
			Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [1];
			// A null credentials object is passed to Java as null.
			__args [0] = new Java.Interop.JniArgumentValue ((userCredentials == null) ? IntPtr.Zero : ((global::Java.Lang.Object) userCredentials).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached callback delegate for getUser with a Uri argument.
		/// </summary>
		static Delegate cb_getUser_Landroid_net_Uri_;
		static Delegate GetGetUser_Landroid_net_Uri_Handler ()
		{
			if (cb_getUser_Landroid_net_Uri_ == null)
				cb_getUser_Landroid_net_Uri_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetUser_Landroid_net_Uri_);
			return cb_getUser_Landroid_net_Uri_;
		}

		static IntPtr n_GetUser_Landroid_net_Uri_ (IntPtr jnienv, IntPtr native__this, IntPtr native_userUri)
		{
			global::Net.Eldarel.Android.Authorization.UserCenterManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.UserCenterManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Uri wrapper is resolved the same way as the peer, without taking over the
			// reference.
			global::Android.Net.Uri userUri = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_userUri, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetUser (userUri));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.authorization']/class[@name='UserCenterManager']/method[@name='getUser' and count(parameter)=1 and parameter[1][@type='android.net.Uri']]"
		[Register ("getUser", "(Landroid/net/Uri;)Lbolts/Task;", "GetGetUser_Landroid_net_Uri_Handler")]
		public virtual unsafe global::Bolts.Task GetUser (global::Android.Net.Uri userUri)
		{
			const string __id = "getUser.(Landroid/net/Uri;)Lbolts/Task;";
			Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [1];
			// Uri handle, or IntPtr.Zero for a null Uri.
			__args [0] = new Java.Interop.JniArgumentValue ((userUri == null) ? IntPtr.Zero : ((global::Java.Lang.Object) userUri).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached callback delegate for the protected loginClient method.
		/// </summary>
		static Delegate cb_loginClient;
#pragma warning disable 0169
		/// <summary>
		/// Warning 0169 is suppressed around these members, which are reached only through the
		/// handler name in the Register attribute below and never called directly.
		/// </summary>
		static Delegate GetLoginClientHandler ()
		{
			if (cb_loginClient == null)
				cb_loginClient = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_LoginClient);
			return cb_loginClient;
		}

		/// <summary>
		/// Returns the Task from the managed LoginClient as a fresh local reference for Java.
		/// </summary>
		static IntPtr n_LoginClient (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.UserCenterManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).LoginClient ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.authorization']/class[@name='UserCenterManager']/method[@name='loginClient' and count(parameter)=0]"
		[Register ("loginClient", "()Lbolts/Task;", "GetLoginClientHandler")]
		protected virtual unsafe global::Bolts.Task LoginClient ()
		{
			// Protected and without arguments, so it is invoked with a null argument array. Its
			// result is wrapped with the same ownership transfer as the other Task returns.
			const string __id = "loginClient.()Lbolts/Task;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached callback delegate for loginUser.
		/// </summary>
		static Delegate cb_loginUser_Lnet_eldarel_android_authorization_UserCredentials_;
		static Delegate GetLoginUser_Lnet_eldarel_android_authorization_UserCredentials_Handler ()
		{
			if (cb_loginUser_Lnet_eldarel_android_authorization_UserCredentials_ == null)
				cb_loginUser_Lnet_eldarel_android_authorization_UserCredentials_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_LoginUser_Lnet_eldarel_android_authorization_UserCredentials_);
			return cb_loginUser_Lnet_eldarel_android_authorization_UserCredentials_;
		}

		/// <summary>
		/// Same steps as the createUser callback: resolve the peer and the credentials without
		/// ownership, call the virtual LoginUser, return a local reference.
		/// </summary>
		static IntPtr n_LoginUser_Lnet_eldarel_android_authorization_UserCredentials_ (IntPtr jnienv, IntPtr native__this, IntPtr native_userCredentials)
		{
			global::Net.Eldarel.Android.Authorization.UserCenterManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.UserCenterManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Authorization.UserCredentials userCredentials = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.UserCredentials> (native_userCredentials, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.LoginUser (userCredentials));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.authorization']/class[@name='UserCenterManager']/method[@name='loginUser' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.authorization.UserCredentials']]"
		[Register ("loginUser", "(Lnet/eldarel/android/authorization/UserCredentials;)Lbolts/Task;", "GetLoginUser_Lnet_eldarel_android_authorization_UserCredentials_Handler")]
		public virtual unsafe global::Bolts.Task LoginUser (global::Net.Eldarel.Android.Authorization.UserCredentials userCredentials)
		{
			const string __id = "loginUser.(Lnet/eldarel/android/authorization/UserCredentials;)Lbolts/Task;";
			Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [1];
			__args [0] = new Java.Interop.JniArgumentValue ((userCredentials == null) ? IntPtr.Zero : ((global::Java.Lang.Object) userCredentials).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached callback delegate for updateEmail. Its three arguments give the delegate five
		/// IntPtr parameters and an IntPtr result.
		/// </summary>
		static Delegate cb_updateEmail_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_;
		static Delegate GetUpdateEmail_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_Handler ()
		{
			if (cb_updateEmail_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_ == null)
				cb_updateEmail_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_UpdateEmail_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_);
			return cb_updateEmail_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_;
		}

		static IntPtr n_UpdateEmail_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_ (IntPtr jnienv, IntPtr native__this, IntPtr native_newEmail, IntPtr native_oldEmail, IntPtr native_eldarelAPISession)
		{
			global::Net.Eldarel.Android.Authorization.UserCenterManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.UserCenterManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Java strings are read into managed strings without deleting Java's references.
			string newEmail = JNIEnv.GetString (native_newEmail, JniHandleOwnership.DoNotTransfer);
			string oldEmail = JNIEnv.GetString (native_oldEmail, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Authorization.Session eldarelAPISession = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.Session> (native_eldarelAPISession, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.UpdateEmail (newEmail, oldEmail, eldarelAPISession));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.authorization']/class[@name='UserCenterManager']/method[@name='updateEmail' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='net.eldarel.android.authorization.Session']]"
		[Register ("updateEmail", "(Ljava/lang/String;Ljava/lang/String;Lnet/eldarel/android/authorization/Session;)Lbolts/Task;", "GetUpdateEmail_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_Handler")]
		public virtual unsafe global::Bolts.Task UpdateEmail (string newEmail, string oldEmail, global::Net.Eldarel.Android.Authorization.Session eldarelAPISession)
		{
			// Both emails become local references that are freed in finally. The return inside try
			// is evaluated before finally runs, so the Task is wrapped before the strings are
			// deleted.
			IntPtr native_newEmail = JNIEnv.NewString (newEmail);
			IntPtr native_oldEmail = JNIEnv.NewString (oldEmail);
			try {
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [3];
				// Order matters: new email first, then old email, then session, matching the Java
				// signature.
				__args [0] = new JniArgumentValue (native_newEmail);
				__args [1] = new JniArgumentValue (native_oldEmail);
				__args [2] = new JniArgumentValue ((eldarelAPISession == null) ? IntPtr.Zero : ((global::Java.Lang.Object) eldarelAPISession).Handle);
				const string __id = "updateEmail.(Ljava/lang/String;Ljava/lang/String;Lnet/eldarel/android/authorization/Session;)Lbolts/Task;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_newEmail);
				JNIEnv.DeleteLocalRef (native_oldEmail);
			}
		}

	}
}
