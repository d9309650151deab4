/*
 * Wraps a Java tracking event so managed code can create one from an enum value, optionally with
 * string details, and read both back. Each constructor turns its arguments into local JNI
 * references, creates the Java object through the shared _members table, and releases those
 * references afterward. The Details and Type getters call the Java getters through the same table.
 * The n_ handlers run the other way, letting Java read the properties of a managed subclass.
 */
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using System;
using System.Collections.Generic;

namespace Net.Eldarel.Android.Vision.Tracking
{
	/// <summary>
	/// <para>An <see cref="Event"/> sent with each <see cref="IEventTracker"/> method.</para>
	/// </summary>
	/// <java-name>net/eldarel/android/vision/tracking/Event</java-name>
	[global::Android.Runtime.Register("net/eldarel/android/vision/tracking/Event", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters(new [] { "T extends java.lang.Enum<T>" })]
	public partial class Event : global::Java.Lang.Object {
		// Holds the Java class and the cached method lookups for every call in this class; the
		// class_ref, ThresholdClass and ThresholdType overrides all read from it.
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/tracking/Event", typeof (Event));

		internal new static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Used when a Java reference already exists and only needs a managed wrapper; transfer
		// decides whether the wrapper takes over that reference.
		protected Event (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// <para>Creates an event.</para>
		/// </summary>
		/// <java-name>&lt;init&gt;</java-name>
		[Register (".ctor", "(Ljava/lang/Enum;)V", "")]
		public unsafe Event (global::Java.Lang.Object type) : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set when this managed object is being attached to an existing
			// Java instance, so creating another Java object here would give the wrapper two
			// peers.
			if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
				return;

			global::System.IntPtr native_type = global::Android.Runtime.JNIEnv.ToLocalJniHandle (type);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_type);
				// The key joins the constructor name with its JNI signature, which selects the
				// one-argument overload; SetHandle binds the new reference to this object before
				// FinishCreateInstance runs.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/Enum;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/Enum;)V", this, __args);
			} finally {
				// Runs even if creation throws, so the temporary local reference to the enum does
				// not leak.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_type);
			}
		}

		/// <java-name>&lt;init&gt;</java-name>
		[Register (".ctor", "(Ljava/lang/Enum;Ljava/util/Map;)V", "")]
		public unsafe Event (global::Java.Lang.Object type, global::System.Collections.Generic.IDictionary<string, string>? details) : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
				return;

			global::System.IntPtr native_type = global::Android.Runtime.JNIEnv.ToLocalJniHandle (type);
			// A null details dictionary becomes a zero handle, so Java receives a null map.
			global::System.IntPtr native_details = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (details);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_type);
				__args [1] = new JniArgumentValue (native_details);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/Enum;Ljava/util/Map;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/Enum;Ljava/util/Map;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_type);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_details);
			}
		}

		static Delegate? cb_getDetails;
#pragma warning disable 0169
		// Builds the delegate once and caches it in cb_getDetails; it is found by the name given
		// in the Register attribute on the Details getter, so a Java call to getDetails can reach
		// a managed override.
		static Delegate GetGetDetailsHandler ()
		{
			if (cb_getDetails == null)
				cb_getDetails = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDetails);
			return cb_getDetails;
		}

		static IntPtr n_GetDetails (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Tracking.Event> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns a new local reference that Java takes over as the call's result.
			return global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (__this.Details);
		}
#pragma warning restore 0169

		static Delegate? cb_getType;
#pragma warning disable 0169
		static Delegate GetGetTypeHandler ()
		{
			if (cb_getType == null)
				cb_getType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetType);
			return cb_getType;
		}

		// A Java-side getType call on a managed subclass lands here and is forwarded to the Type
		// property.
		static IntPtr n_GetType (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Tracking.Event> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Type);
		}
#pragma warning restore 0169

		public virtual unsafe global::System.Collections.Generic.IDictionary<string, string> Details {
			[Register ("getDetails", "()Ljava/util/Map;", "GetGetDetailsHandler")]
			get {
				// TransferLocalRef hands the returned local reference to the dictionary wrapper,
				// so no separate release is needed here.
				return global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod ("getDetails.()Ljava/util/Map;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public virtual unsafe global::Java.Lang.Object Type {
			[Register ("getType", "()Ljava/lang/Enum;", "GetGetTypeHandler")]
			get {
				// Returned as a plain Java object rather than a specific enum, because the Java
				// class accepts any enum type parameter; code reading it must cast to the enum
				// class it expects.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getType.()Ljava/lang/Enum;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

	}
}
