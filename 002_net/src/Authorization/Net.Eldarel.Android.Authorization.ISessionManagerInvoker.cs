/*
 * Gives managed code a view of any Java object that implements the session-manager interface, with
 * one member, Session, that calls Java getSession and wraps the resulting Bolts.Task. It checks
 * the handle's Java type on construction, keeps a global reference to the object's concrete class
 * for method-id lookups, and releases that reference in Dispose.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Authorization {
	[global::Android.Runtime.Register ("net/eldarel/android/authorization/SessionManager", DoNotGenerateAcw=true)]
	internal class ISessionManagerInvoker : global::Java.Lang.Object, ISessionManager {

		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/authorization/SessionManager", typeof (ISessionManagerInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Returns the wrapped object's own class, because method ids are resolved on it rather
		/// than on the interface.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		IntPtr class_ref;

		public static new ISessionManager GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Authorization.ISessionManager> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Rejects a handle whose Java object does not implement the interface before the base
			// constructor takes it over.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "net.eldarel.android.authorization.SessionManager"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The field is zeroed after deletion, so repeated Dispose calls free the global class
			// reference only once.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ISessionManagerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The local class reference is promoted to a global one so it stays valid across
			// calls, then deleted right away.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_getSession;
#pragma warning disable 0169
		static Delegate GetGetSessionHandler ()
		{
			if (cb_getSession == null)
				cb_getSession = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSession);
			return cb_getSession;
		}

		static IntPtr n_GetSession (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Authorization.ISessionManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Authorization.ISessionManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Session);
		}
#pragma warning restore 0169

		/// <summary>
		/// Id of getSession, looked up once on first access and reused afterwards.
		/// </summary>
		IntPtr id_getSession;
		public Bolts.Task Session {
			get {
				if (id_getSession == IntPtr.Zero)
					id_getSession = JNIEnv.GetMethodID (class_ref, "getSession", "()Lbolts/Task;");
				// The returned local reference is taken over by the Task wrapper; a Java null
				// comes back as null.
				return global::Java.Lang.Object.GetObject<Bolts.Task> (JNIEnv.CallObjectMethod  (Handle, id_getSession), JniHandleOwnership.TransferLocalRef);
			}
		}

	}
}
