/*
 * Wraps a Java session manager class so that managed code can construct it and call its three
 * Task-returning methods through JNI, and so that Java can call back into managed overrides. The
 * constructor marshals an e-mail domain string and two peer objects, creates the Java instance and
 * binds its handle to this managed object. Each Java method has a managed member that invokes the
 * virtual Java method by name and JNI signature. It also has a static n_ callback with a lazily
 * cached delegate, named in its Register attribute, which Java reaches when a managed subclass
 * overrides the method. Results come back as Bolts.Task peers that take over the returned local
 * references.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Authorization {

	[global::Android.Runtime.Register ("net/eldarel/android/authorization/AnonymousSessionManager", DoNotGenerateAcw=true)]
	public class AnonymousSessionManager : global::Java.Lang.Object, global::Net.Eldarel.Android.Authorization.ISessionManager {

		/// <summary>
		/// Shared JNI metadata for the Java class, through which every call below resolves its
		/// method ids. The class name string must match the Java class exactly, or lookups fail at
		/// run time.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/authorization/AnonymousSessionManager", typeof (AnonymousSessionManager));

		/// <summary>
		/// Raw JNI handle of the Java class, read from the shared peer members so that other
		/// bindings in the assembly can use it without an instance.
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
		/// ThresholdClass and ThresholdType tell the base Java.Lang.Object where this binding ends
		/// and managed subclasses begin when virtual calls are dispatched.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer says whether this wrapper takes over the given
		/// reference or leaves it with the caller.
		/// </summary>
		protected AnonymousSessionManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.authorization']/class[@name='AnonymousSessionManager']/constructor[@name='AnonymousSessionManager' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='net.eldarel.android.authorization.UserCenterManager'] and parameter[3][@type='net.eldarel.android.authorization.CredentialsStore']]"
		[Register (".ctor", "(Ljava/lang/String;Lnet/eldarel/android/authorization/UserCenterManager;Lnet/eldarel/android/authorization/CredentialsStore;)V", "")]
		public unsafe AnonymousSessionManager (string emailDomain, global::Net.Eldarel.Android.Authorization.UserCenterManager userCenterManager, global::Net.Eldarel.Android.Authorization.ICredentialsStore credentialsStore) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means this peer is already bound to a Java instance, for example
			// when Java created the object and the managed side is being activated, so a second
			// Java object must not be created.
			if (Handle != IntPtr.Zero)
				return;

			// The managed string becomes a new Java string local reference. The finally block
			// deletes it even when the Java constructor throws, so it does not outlive the call.
			IntPtr native_emailDomain = JNIEnv.NewString (emailDomain);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_emailDomain);
				// A null manager or store reaches Java as a null reference instead of failing
				// here. Non-null ones are cast to Java.Lang.Object to read their handles, so they
				// must be Java-backed objects or the cast throws.
				__args [1] = new JniArgumentValue (userCenterManager == null ? IntPtr.Zero : ((global::Java.Lang.Object) userCenterManager).Handle);
				__args [2] = new JniArgumentValue (credentialsStore == null ? IntPtr.Zero : ((global::Java.Lang.Object) credentialsStore).Handle);
				// this.GetType() lets a managed subclass be created as its matching Java type. The
				// handle is attached between the start and finish steps, so the instance is
				// already bound to this peer when FinishCreateInstance completes construction.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Lnet/eldarel/android/authorization/UserCenterManager;Lnet/eldarel/android/authorization/CredentialsStore;)V", this.GetType (), __args);
				// TransferLocalRef makes this object take over the returned local reference as its
				// own handle.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Lnet/eldarel/android/authorization/UserCenterManager;Lnet/eldarel/android/authorization/CredentialsStore;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_emailDomain);
			}
		}

		/// <summary>
		/// Delegate for Java-to-managed getSession calls, built on first request and reused
		/// afterwards.
		/// </summary>
		static Delegate cb_getSession;
#pragma warning disable 0169
		/// <summary>
		/// The null check is not locked, so concurrent first calls may each build a delegate; the
		/// field keeps whichever is written last.
		/// </summary>
		static Delegate GetGetSessionHandler ()
		{
			if (cb_getSession == null)
				cb_getSession = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSession);
			return cb_getSession;
		}

		/// <summary>
		/// Java calls this for an overridden getSession. It finds the managed peer for Java's
		/// this-reference without taking ownership, then reads its possibly overridden Session.
		/// </summary>
		static IntPtr n_GetSession (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Authorization.AnonymousSessionManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.AnonymousSessionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle gives Java a fresh local reference it can own, or zero when Session
			// is null.
			return JNIEnv.ToLocalJniHandle (__this.Session);
		}
#pragma warning restore 0169

		static Delegate cb_createUser;
#pragma warning disable 0169
		static Delegate GetCreateUserHandler ()
		{
			if (cb_createUser == null)
				cb_createUser = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_CreateUser);
			return cb_createUser;
		}

		static IntPtr n_CreateUser (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Authorization.AnonymousSessionManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.AnonymousSessionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Dispatches to the protected CreateUser, so a subclass override runs when Java calls
			// createUser.
			return JNIEnv.ToLocalJniHandle (__this.CreateUser ());
		}
#pragma warning restore 0169

		static Delegate cb_loginUser;
#pragma warning disable 0169
		static Delegate GetLoginUserHandler ()
		{
			if (cb_loginUser == null)
				cb_loginUser = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_LoginUser);
			return cb_loginUser;
		}

		static IntPtr n_LoginUser (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Authorization.AnonymousSessionManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.AnonymousSessionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Dispatches to LoginUser on the managed peer; a null Task reaches Java as a null
			// reference.
			return JNIEnv.ToLocalJniHandle (__this.LoginUser ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Each read calls Java getSession again; nothing is cached on the managed side.
		/// </summary>
		public virtual unsafe global::Bolts.Task Session {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.authorization']/class[@name='AnonymousSessionManager']/method[@name='getSession' and count(parameter)=0]"
			[Register ("getSession", "()Lbolts/Task;", "GetGetSessionHandler")]
			get {
				const string __id = "getSession.()Lbolts/Task;";
				// The id is the Java method name followed by its JNI signature, and both must
				// match the Java method for the lookup to succeed.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetObject takes over the returned local reference and reuses an existing managed
				// peer for the same Java object when one exists; a Java null becomes null.
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.authorization']/class[@name='AnonymousSessionManager']/method[@name='createUser' and count(parameter)=0]"
		[Register ("createUser", "()Lbolts/Task;", "GetCreateUserHandler")]
		protected virtual unsafe global::Bolts.Task CreateUser ()
		{
			// Protected, so it is reached from subclasses or from Java through n_CreateUser rather
			// than by outside callers.
			const string __id = "createUser.()Lbolts/Task;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.authorization']/class[@name='AnonymousSessionManager']/method[@name='loginUser' and count(parameter)=0]"
		[Register ("loginUser", "()Lbolts/Task;", "GetLoginUserHandler")]
		public virtual unsafe global::Bolts.Task LoginUser ()
		{
			// Same call pattern as CreateUser, but public and dispatched from Java through
			// n_LoginUser.
			const string __id = "loginUser.()Lbolts/Task;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

	}
}
