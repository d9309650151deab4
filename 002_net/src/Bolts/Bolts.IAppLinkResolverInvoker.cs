/*
 * Lets managed code hold and call a Java object that implements bolts/AppLinkResolver, and lets
 * Java call a managed IAppLinkResolver through the same method. The constructor first checks the
 * handle's class with Validate, then keeps a global reference to the object's runtime class in
 * class_ref. ThresholdClass and the method-ID lookup both read class_ref, and Dispose releases it.
 * Outgoing calls go through GetAppLinkFromUrlInBackground; incoming calls from Java arrive through
 * the cached delegate around n_GetAppLinkFromUrlInBackground_Landroid_net_Uri_.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Bolts {
	[global::Android.Runtime.Register ("bolts/AppLinkResolver", DoNotGenerateAcw=true)]
	internal class IAppLinkResolverInvoker : global::Java.Lang.Object, IAppLinkResolver {

		/// <summary>
		/// Static table for the interface's Java name; java_class_ref reads the interface class
		/// from it for the type check.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("bolts/AppLinkResolver", typeof (IAppLinkResolverInvoker));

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

		/// <summary>
		/// Global reference to the wrapped object's concrete class, set in the constructor and
		/// zeroed in Dispose; zero means released.
		/// </summary>
		IntPtr class_ref;

		public static new IAppLinkResolver GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<Bolts.IAppLinkResolver> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor, so a handle whose object is not a
		/// bolts.AppLinkResolver fails with InvalidCastException, naming its actual class, before
		/// any wrapper state exists.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "bolts.AppLinkResolver"));
			return handle;
		}

		/// <summary>
		/// Frees the class reference and zeroes the field, so a second Dispose skips
		/// DeleteGlobalRef; the base then releases the object handle.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// The class comes from the instance, not from java_class_ref, so method IDs resolve on the
		/// object's concrete class. The local reference is promoted to a global one so it stays
		/// valid after this call, then the local is deleted.
		/// </summary>
		public IAppLinkResolverInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_getAppLinkFromUrlInBackground_Landroid_net_Uri_;
#pragma warning disable 0169
		/// <summary>
		/// Creates the native-callable delegate on first request and stores it in the static field,
		/// so later requests reuse one delegate.
		/// </summary>
		static Delegate GetGetAppLinkFromUrlInBackground_Landroid_net_Uri_Handler ()
		{
			if (cb_getAppLinkFromUrlInBackground_Landroid_net_Uri_ == null)
				cb_getAppLinkFromUrlInBackground_Landroid_net_Uri_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetAppLinkFromUrlInBackground_Landroid_net_Uri_);
			return cb_getAppLinkFromUrlInBackground_Landroid_net_Uri_;
		}

		/// <summary>
		/// Entry point for Java: wraps both incoming handles without taking ownership, calls the
		/// managed implementation, and returns the resulting Task as a new local reference.
		/// </summary>
		static IntPtr n_GetAppLinkFromUrlInBackground_Landroid_net_Uri_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Bolts.IAppLinkResolver __this = global::Java.Lang.Object.GetObject<global::Bolts.IAppLinkResolver> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Net.Uri p0 = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetAppLinkFromUrlInBackground (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID cached per instance on first call; zero means it has not been looked up yet.
		/// </summary>
		IntPtr id_getAppLinkFromUrlInBackground_Landroid_net_Uri_;
		public unsafe global::Bolts.Task GetAppLinkFromUrlInBackground (global::Android.Net.Uri p0)
		{
			if (id_getAppLinkFromUrlInBackground_Landroid_net_Uri_ == IntPtr.Zero)
				id_getAppLinkFromUrlInBackground_Landroid_net_Uri_ = JNIEnv.GetMethodID (class_ref, "getAppLinkFromUrlInBackground", "(Landroid/net/Uri;)Lbolts/Task;");
			// One argument slot on the stack; a null Uri is passed as a zero handle, which Java
			// receives as null.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// The result arrives as a local reference that GetObject takes over, so no separate
			// deletion is needed.
			return global::Java.Lang.Object.GetObject<global::Bolts.Task> (JNIEnv.CallObjectMethod  (Handle, id_getAppLinkFromUrlInBackground_Landroid_net_Uri_, __args), JniHandleOwnership.TransferLocalRef);
		}

	}
}
