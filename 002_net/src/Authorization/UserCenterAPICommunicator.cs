/*
 * Wraps a Java class so managed code can drive it and Java can call back into managed overrides.
 * Each Java method has three parts: a cached static delegate, a static n_ callback that Java
 * enters through the connector name in the Register attribute, and a public virtual method that
 * calls the Java method through the shared _members table using its JNI signature string. That
 * static table is used by every instance and by the constructor. Each operation returns a
 * Bolts.Task wrapped from a Java local reference. Any .NET strings are turned into Java strings
 * first and released in finally blocks.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Authorization
{
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.authorization']/class[@name='UserCenterAPICommunicator']"
	[global::Android.Runtime.Register ("net/eldarel/android/authorization/UserCenterAPICommunicator", DoNotGenerateAcw=true)]
	public class UserCenterAPICommunicator : global::Java.Lang.Object {
		/// <summary>
		/// Holds the Java class name and managed type for this binding. The constructor and every
		/// outgoing call resolve their Java constructor and method IDs through this one table, so
		/// the class name here must match the Register attribute.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/authorization/UserCenterAPICommunicator", typeof (UserCenterAPICommunicator));

		/// <summary>
		/// Gives the runtime this class's shared member table instead of the base class's, so calls
		/// on instances resolve against this Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Returns the raw JNI class handle from the shared table, without making a new reference.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Reports this Java class to the base object, which compares it with the instance's actual
		/// class when dispatching.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Pairs with ThresholdClass by naming the managed type bound to that Java class.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps an existing Java object. transfer decides whether this
		/// wrapper takes over javaReference or leaves it with the caller.
		/// </summary>
		protected UserCenterAPICommunicator (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// The signature lists the six Java parameter types in order. They must line up with the
		/// six slots filled below.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Lcom/android/volley/RequestQueue;Ljava/lang/String;Lnet/eldarel/android/EldarelApiType;Ljava/lang/String;Ljava/lang/String;Lnet/eldarel/android/requests/RetryPolicyFactory;)V", "")]
		public unsafe UserCenterAPICommunicator (global::Volley.RequestQueue requestQueue, string baseUrl, global::Net.Eldarel.Android.EldarelApiType eldarelApiType, string clientId, string clientSecret, global::Net.Eldarel.Android.Requests.IRetryPolicyFactory retryPolicyFactory) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A Java peer may already be attached before this body runs. In that case the
			// constructor returns early, so no second Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			// All three strings are converted before the try block. The finally block releases
			// them whether construction succeeds or throws.
			global::System.IntPtr native_baseUrl = global::Android.Runtime.JNIEnv.NewString (baseUrl);
			global::System.IntPtr native_clientId = global::Android.Runtime.JNIEnv.NewString (clientId);
			global::System.IntPtr native_clientSecret = global::Android.Runtime.JNIEnv.NewString (clientSecret);
			try {
				// There is one slot per Java parameter, in signature order. A null object argument
				// is sent as a zero handle, which Java sees as null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue ((requestQueue == null) ? IntPtr.Zero : ((global::Java.Lang.Object) requestQueue).Handle);
				__args [1] = new JniArgumentValue (native_baseUrl);
				__args [2] = new JniArgumentValue ((eldarelApiType == null) ? IntPtr.Zero : ((global::Java.Lang.Object) eldarelApiType).Handle);
				__args [3] = new JniArgumentValue (native_clientId);
				__args [4] = new JniArgumentValue (native_clientSecret);
				__args [5] = new JniArgumentValue ((retryPolicyFactory == null) ? IntPtr.Zero : ((global::Java.Lang.Object) retryPolicyFactory).Handle);
				// StartCreateInstance allocates the Java object for GetType(), so a managed
				// subclass gets its own Java class. SetHandle then binds this wrapper and takes
				// over the local reference. FinishCreateInstance runs the Java constructor last,
				// so this peer already exists if the constructor calls back into overridden
				// methods.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/android/volley/RequestQueue;Ljava/lang/String;Lnet/eldarel/android/EldarelApiType;Ljava/lang/String;Ljava/lang/String;Lnet/eldarel/android/requests/RetryPolicyFactory;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/android/volley/RequestQueue;Ljava/lang/String;Lnet/eldarel/android/EldarelApiType;Ljava/lang/String;Ljava/lang/String;Lnet/eldarel/android/requests/RetryPolicyFactory;)V", this, __args);
			} finally {
				// Only the three temporary strings are freed here. The object arguments were
				// passed by their existing handles, and those references still belong to their
				// wrappers.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_baseUrl);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_clientId);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_clientSecret);
			}
		}

		/// <summary>
		/// This delegate is made on first use and cached for the life of the process. It is shared
		/// by all instances because the callback takes the target object as a parameter.
		/// </summary>
		static Delegate cb_createUser_Lnet_eldarel_android_authorization_UserCredentials_Lnet_eldarel_android_authorization_Session_;
#pragma warning disable 0169
		/// <summary>
		/// The runtime finds this method by the name in CreateUser's Register attribute and calls
		/// it when it registers native methods. Renaming it breaks that link.
		/// </summary>
		static Delegate GetCreateUser_Lnet_eldarel_android_authorization_UserCredentials_Lnet_eldarel_android_authorization_Session_Handler ()
		{
			// Built only once. JNINativeWrapper.CreateDelegate wraps the callback so managed
			// exceptions are passed to Java rather than escaping through native frames. The Func
			// has five IntPtrs: the JNI environment, the Java this, two arguments and the return
			// value.
			if (cb_createUser_Lnet_eldarel_android_authorization_UserCredentials_Lnet_eldarel_android_authorization_Session_ == null)
				cb_createUser_Lnet_eldarel_android_authorization_UserCredentials_Lnet_eldarel_android_authorization_Session_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateUser_Lnet_eldarel_android_authorization_UserCredentials_Lnet_eldarel_android_authorization_Session_);
			return cb_createUser_Lnet_eldarel_android_authorization_UserCredentials_Lnet_eldarel_android_authorization_Session_;
		}

		/// <summary>
		/// This is the entry point when Java calls createUser on an object backed by a managed
		/// subclass. It maps the raw handles to wrappers and dispatches to the virtual CreateUser,
		/// so an override runs.
		/// </summary>
		static IntPtr n_CreateUser_Lnet_eldarel_android_authorization_UserCredentials_Lnet_eldarel_android_authorization_Session_ (IntPtr jnienv, IntPtr native__this, IntPtr native_userCredentials, IntPtr native_userCenterApiSession)
		{
			// DoNotTransfer is used because Java still owns the references it passed in. The
			// wrappers must not delete them.
			global::Net.Eldarel.Android.Authorization.UserCenterAPICommunicator __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.UserCenterAPICommunicator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Authorization.UserCredentials userCredentials = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.UserCredentials> (native_userCredentials, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Authorization.Session userCenterApiSession = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.Session> (native_userCenterApiSession, JniHandleOwnership.DoNotTransfer);
			// The resulting task is handed back as a new local reference for Java to consume. A
			// null task becomes a zero handle.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateUser (userCredentials, userCenterApiSession));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// The third argument names the handler getter above. This ties the Java method to the
		/// managed callback used for overrides.
		/// </summary>
		[global::Android.Runtime.Register ("createUser", "(Lnet/eldarel/android/authorization/UserCredentials;Lnet/eldarel/android/authorization/Session;)Lbolts/Task;", "GetCreateUser_Lnet_eldarel_android_authorization_UserCredentials_Lnet_eldarel_android_authorization_Session_Handler")]
		public virtual unsafe global::Bolts.Task CreateUser (global::Net.Eldarel.Android.Authorization.UserCredentials userCredentials, global::Net.Eldarel.Android.Authorization.Session userCenterApiSession)
		{
			// The id joins the Java method name and its JNI signature with a dot. The shared table
			// looks up and caches the method ID under this key.
			const string __id = "createUser.(Lnet/eldarel/android/authorization/UserCredentials;Lnet/eldarel/android/authorization/Session;)Lbolts/Task;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((userCredentials == null) ? IntPtr.Zero : ((global::Java.Lang.Object) userCredentials).Handle);
			__args [1] = new JniArgumentValue ((userCenterApiSession == null) ? IntPtr.Zero : ((global::Java.Lang.Object) userCenterApiSession).Handle);
			// InvokeVirtualObjectMethod makes a virtual call when this object's type is exactly
			// this class. For a subclass it calls this class's Java method directly, so an
			// override calling base reaches Java instead of looping back through the n_ callback.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			// TransferLocalRef gives the returned local reference to the wrapper, which then owns
			// it. No separate delete is needed.
			return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// This is the same caching scheme for getUserId. Its Func has four IntPtrs because the
		/// method takes one session argument.
		/// </summary>
		static Delegate cb_getUserId_Lnet_eldarel_android_authorization_Session_;
#pragma warning disable 0169
		static Delegate GetGetUserId_Lnet_eldarel_android_authorization_Session_Handler ()
		{
			if (cb_getUserId_Lnet_eldarel_android_authorization_Session_ == null)
				cb_getUserId_Lnet_eldarel_android_authorization_Session_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetUserId_Lnet_eldarel_android_authorization_Session_);
			return cb_getUserId_Lnet_eldarel_android_authorization_Session_;
		}

		/// <summary>
		/// This is the callback Java uses for getUserId. It wraps the session handle and returns
		/// the task produced by the possibly overridden GetUserId.
		/// </summary>
		static IntPtr n_GetUserId_Lnet_eldarel_android_authorization_Session_ (IntPtr jnienv, IntPtr native__this, IntPtr native_eldarelAPISession)
		{
			global::Net.Eldarel.Android.Authorization.UserCenterAPICommunicator __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.UserCenterAPICommunicator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Authorization.Session eldarelAPISession = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.Session> (native_eldarelAPISession, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetUserId (eldarelAPISession));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// This takes a single session argument. A null session is sent to Java as null.
		/// </summary>
		[global::Android.Runtime.Register ("getUserId", "(Lnet/eldarel/android/authorization/Session;)Lbolts/Task;", "GetGetUserId_Lnet_eldarel_android_authorization_Session_Handler")]
		public virtual unsafe global::Bolts.Task GetUserId (global::Net.Eldarel.Android.Authorization.Session eldarelAPISession)
		{
			const string __id = "getUserId.(Lnet/eldarel/android/authorization/Session;)Lbolts/Task;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((eldarelAPISession == null) ? IntPtr.Zero : ((global::Java.Lang.Object) eldarelAPISession).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// This is the cached delegate for getUserInfo, which takes an android.net.Uri and a
		/// session.
		/// </summary>
		static Delegate cb_getUserInfo_Landroid_net_Uri_Lnet_eldarel_android_authorization_Session_;
#pragma warning disable 0169
		static Delegate GetGetUserInfo_Landroid_net_Uri_Lnet_eldarel_android_authorization_Session_Handler ()
		{
			if (cb_getUserInfo_Landroid_net_Uri_Lnet_eldarel_android_authorization_Session_ == null)
				cb_getUserInfo_Landroid_net_Uri_Lnet_eldarel_android_authorization_Session_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_GetUserInfo_Landroid_net_Uri_Lnet_eldarel_android_authorization_Session_);
			return cb_getUserInfo_Landroid_net_Uri_Lnet_eldarel_android_authorization_Session_;
		}

		/// <summary>
		/// Converts both incoming handles with DoNotTransfer before calling the virtual
		/// GetUserInfo. The Uri arrives as the platform Android.Net.Uri wrapper.
		/// </summary>
		static IntPtr n_GetUserInfo_Landroid_net_Uri_Lnet_eldarel_android_authorization_Session_ (IntPtr jnienv, IntPtr native__this, IntPtr native_userUri, IntPtr native_userCenterApiSession)
		{
			global::Net.Eldarel.Android.Authorization.UserCenterAPICommunicator __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.UserCenterAPICommunicator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Net.Uri userUri = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_userUri, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Authorization.Session userCenterApiSession = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.Session> (native_userCenterApiSession, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetUserInfo (userUri, userCenterApiSession));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// The arguments go in signature order: the Uri first, then the session.
		/// </summary>
		[global::Android.Runtime.Register ("getUserInfo", "(Landroid/net/Uri;Lnet/eldarel/android/authorization/Session;)Lbolts/Task;", "GetGetUserInfo_Landroid_net_Uri_Lnet_eldarel_android_authorization_Session_Handler")]
		public virtual unsafe global::Bolts.Task GetUserInfo (global::Android.Net.Uri userUri, global::Net.Eldarel.Android.Authorization.Session userCenterApiSession)
		{
			const string __id = "getUserInfo.(Landroid/net/Uri;Lnet/eldarel/android/authorization/Session;)Lbolts/Task;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue ((userUri == null) ? IntPtr.Zero : ((global::Java.Lang.Object) userUri).Handle);
			__args [1] = new JniArgumentValue ((userCenterApiSession == null) ? IntPtr.Zero : ((global::Java.Lang.Object) userCenterApiSession).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// loginClient has no arguments. Its delegate is only a Func of jnienv, this and the
		/// returned task handle.
		/// </summary>
		static Delegate cb_loginClient;
#pragma warning disable 0169
		static Delegate GetLoginClientHandler ()
		{
			if (cb_loginClient == null)
				cb_loginClient = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_LoginClient);
			return cb_loginClient;
		}

		/// <summary>
		/// Only the target object needs mapping before the virtual LoginClient is called.
		/// </summary>
		static IntPtr n_LoginClient (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Authorization.UserCenterAPICommunicator __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.UserCenterAPICommunicator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.LoginClient ());
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// The empty parentheses in the signature mean there are no Java parameters.
		/// </summary>
		[global::Android.Runtime.Register ("loginClient", "()Lbolts/Task;", "GetLoginClientHandler")]
		public virtual unsafe global::Bolts.Task LoginClient ()
		{
			const string __id = "loginClient.()Lbolts/Task;";
			// A null argument pointer is passed because there are no parameters to pack.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// This is the cached delegate for loginUser, which takes a single UserCredentials
		/// argument.
		/// </summary>
		static Delegate cb_loginUser_Lnet_eldarel_android_authorization_UserCredentials_;
#pragma warning disable 0169
		static Delegate GetLoginUser_Lnet_eldarel_android_authorization_UserCredentials_Handler ()
		{
			if (cb_loginUser_Lnet_eldarel_android_authorization_UserCredentials_ == null)
				cb_loginUser_Lnet_eldarel_android_authorization_UserCredentials_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_LoginUser_Lnet_eldarel_android_authorization_UserCredentials_);
			return cb_loginUser_Lnet_eldarel_android_authorization_UserCredentials_;
		}

		/// <summary>
		/// Wraps the credentials handle without taking ownership and returns the task from the
		/// virtual LoginUser.
		/// </summary>
		static IntPtr n_LoginUser_Lnet_eldarel_android_authorization_UserCredentials_ (IntPtr jnienv, IntPtr native__this, IntPtr native_userCredentials)
		{
			global::Net.Eldarel.Android.Authorization.UserCenterAPICommunicator __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.UserCenterAPICommunicator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Authorization.UserCredentials userCredentials = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.UserCredentials> (native_userCredentials, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.LoginUser (userCredentials));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// The credentials object goes across by its existing handle. Nothing is copied or freed
		/// here.
		/// </summary>
		[global::Android.Runtime.Register ("loginUser", "(Lnet/eldarel/android/authorization/UserCredentials;)Lbolts/Task;", "GetLoginUser_Lnet_eldarel_android_authorization_UserCredentials_Handler")]
		public virtual unsafe global::Bolts.Task LoginUser (global::Net.Eldarel.Android.Authorization.UserCredentials userCredentials)
		{
			const string __id = "loginUser.(Lnet/eldarel/android/authorization/UserCredentials;)Lbolts/Task;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((userCredentials == null) ? IntPtr.Zero : ((global::Java.Lang.Object) userCredentials).Handle);
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// updateEmail has three strings and a session, so its Func has seven IntPtrs once the JNI
		/// environment, this and the return value are counted.
		/// </summary>
		static Delegate cb_updateEmail_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_;
#pragma warning disable 0169
		static Delegate GetUpdateEmail_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_Handler ()
		{
			if (cb_updateEmail_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_ == null)
				cb_updateEmail_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_UpdateEmail_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_);
			return cb_updateEmail_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_;
		}

		/// <summary>
		/// Java strings arrive as handles and are converted to .NET strings before dispatch. The
		/// session is mapped to its wrapper.
		/// </summary>
		static IntPtr n_UpdateEmail_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_ (IntPtr jnienv, IntPtr native__this, IntPtr native_userId, IntPtr native_newEmail, IntPtr native_oldEmail, IntPtr native_userCenterApiSession)
		{
			global::Net.Eldarel.Android.Authorization.UserCenterAPICommunicator __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.UserCenterAPICommunicator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetString copies the Java string into a .NET string. DoNotTransfer leaves the
			// incoming reference for Java to release.
			string userId = JNIEnv.GetString (native_userId, JniHandleOwnership.DoNotTransfer);
			string newEmail = JNIEnv.GetString (native_newEmail, JniHandleOwnership.DoNotTransfer);
			string oldEmail = JNIEnv.GetString (native_oldEmail, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Authorization.Session userCenterApiSession = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.Session> (native_userCenterApiSession, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.UpdateEmail (userId, newEmail, oldEmail, userCenterApiSession));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// The parameter order is userId, newEmail, oldEmail, then session. Passing the two emails
		/// in the wrong order would swap them on the Java side, because both are strings.
		/// </summary>
		[global::Android.Runtime.Register ("updateEmail", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lnet/eldarel/android/authorization/Session;)Lbolts/Task;", "GetUpdateEmail_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Lnet_eldarel_android_authorization_Session_Handler")]
		public virtual unsafe global::Bolts.Task UpdateEmail (string userId, string newEmail, string oldEmail, global::Net.Eldarel.Android.Authorization.Session userCenterApiSession)
		{
			const string __id = "updateEmail.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Lnet/eldarel/android/authorization/Session;)Lbolts/Task;";
			// Each .NET string becomes a new Java local reference that this method owns until the
			// finally block.
			IntPtr native_userId = JNIEnv.NewString (userId);
			IntPtr native_newEmail = JNIEnv.NewString (newEmail);
			IntPtr native_oldEmail = JNIEnv.NewString (oldEmail);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_userId);
				__args [1] = new JniArgumentValue (native_newEmail);
				__args [2] = new JniArgumentValue (native_oldEmail);
				__args [3] = new JniArgumentValue ((userCenterApiSession == null) ? IntPtr.Zero : ((global::Java.Lang.Object) userCenterApiSession).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Returning inside the try still runs the finally block, so the string references
				// are released after the task is wrapped.
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the three temporary Java strings. The session handle is not freed because
				// its wrapper owns it.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_userId);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_newEmail);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_oldEmail);
			}
		}
	}
}
