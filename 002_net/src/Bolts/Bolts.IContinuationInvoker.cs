/*
 * Lets managed code call a Java bolts/Continuation and lets Java call a managed IContinuation
 * through the same then method. Validate checks the handle's class before construction, and the
 * constructor keeps a global reference to the concrete class in class_ref. ThresholdClass and the
 * lazily looked-up method ID use class_ref, and Dispose frees it. Java-to-managed calls enter
 * through the cached delegate around n_Then_Lbolts_Task_.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Bolts {
	[global::Android.Runtime.Register ("bolts/Continuation", DoNotGenerateAcw=true)]
	internal class IContinuationInvoker : global::Java.Lang.Object, IContinuation {

		static readonly JniPeerMembers _members = new XAPeerMembers ("bolts/Continuation", typeof (IContinuationInvoker));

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

		public static new IContinuation GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<Bolts.IContinuation> (handle, transfer);
		}

		/// <summary>
		/// Throws InvalidCastException, naming the handle's real class, when the object is not a
		/// bolts.Continuation; this runs before the base constructor takes the handle.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "bolts.Continuation"));
			return handle;
		}

		/// <summary>
		/// Deletes the global class reference once and zeroes it, so a repeated Dispose does
		/// nothing more here before the base releases the object.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Turns the object's class into a global reference so it outlives the current JNI frame,
		/// then drops the local one.
		/// </summary>
		public IContinuationInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_then_Lbolts_Task_;
#pragma warning disable 0169
		/// <summary>
		/// Lazily builds one delegate and shares it through the static field for every
		/// registration.
		/// </summary>
		static Delegate GetThen_Lbolts_Task_Handler ()
		{
			if (cb_then_Lbolts_Task_ == null)
				cb_then_Lbolts_Task_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Then_Lbolts_Task_);
			return cb_then_Lbolts_Task_;
		}

		/// <summary>
		/// Called from Java: borrows both handles, runs the managed Then, and passes its result
		/// back as a fresh local reference.
		/// </summary>
		static IntPtr n_Then_Lbolts_Task_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Bolts.IContinuation __this = global::Java.Lang.Object.GetObject<global::Bolts.IContinuation> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Bolts.Task p0 = global::Java.Lang.Object.GetObject<global::Bolts.Task> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Then (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance cache of the then method ID; zero means not yet resolved.
		/// </summary>
		IntPtr id_then_Lbolts_Task_;
		public unsafe global::Java.Lang.Object Then (global::Bolts.Task p0)
		{
			if (id_then_Lbolts_Task_ == IntPtr.Zero)
				id_then_Lbolts_Task_ = JNIEnv.GetMethodID (class_ref, "then", "(Lbolts/Task;)Ljava/lang/Object;");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// A null Task goes across as a zero handle; the returned local reference is taken over
			// by GetObject.
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod  (Handle, id_then_Lbolts_Task_, __args), JniHandleOwnership.TransferLocalRef);
		}

	}
}
