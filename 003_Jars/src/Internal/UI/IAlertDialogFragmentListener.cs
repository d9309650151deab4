/*
 * Links a Java listener interface with two button callbacks into managed code, in both directions.
 * When Java hands over an object implementing it, the invoker wraps that object, checks its type,
 * and forwards each managed call to Java through a method id cached on first use. When managed
 * code must supply a listener to Java, the implementor creates a Java object whose callbacks raise
 * managed EventHandler fields with the stored sender. Two EventArgs types carry the callback's
 * arguments to those handlers.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Internal.UI {
	[Register ("net/eldarel/android/vision/internal/ui/AlertDialogFragmentListener", "", "Net.Eldarel.Android.Vision.Internal.UI.IAlertDialogFragmentListenerInvoker")]
	internal partial interface IAlertDialogFragmentListener : IJavaObject {
		
		/// <summary>
		/// The third Register argument names the connector method and the invoker type that handles
		/// Java calls to this method.
		/// </summary>
		[Register ("onNegativeButtonClicked", "(Landroid/content/DialogInterface;I)V", "GetOnNegativeButtonClicked_Landroid_content_DialogInterface_IHandler:Net.Eldarel.Android.Vision.Internal.UI.IAlertDialogFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnNegativeButtonClicked (global::Android.Content.IDialogInterface p0, int p1);
		
		[Register ("onPositiveButtonClicked", "(Landroid/content/DialogInterface;I)V", "GetOnPositiveButtonClicked_Landroid_content_DialogInterface_IHandler:Net.Eldarel.Android.Vision.Internal.UI.IAlertDialogFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnPositiveButtonClicked (global::Android.Content.IDialogInterface p0, int p1);
	}

	/// <summary>
	/// Wraps a Java object that implements the interface, so managed code can call it through
	/// IAlertDialogFragmentListener.
	/// </summary>
	[global::Android.Runtime.Register ("net/eldarel/android/vision/internal/ui/AlertDialogFragmentListener", DoNotGenerateAcw=true)]
	internal class IAlertDialogFragmentListenerInvoker : global::Java.Lang.Object, IAlertDialogFragmentListener {
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/internal/ui/AlertDialogFragmentListener", typeof (IAlertDialogFragmentListenerInvoker));

		/// <summary>
		/// Global reference to this object's actual runtime class, created in the constructor and
		/// released in Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// The interface's own Java class, used only by Validate's type check.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Returns the per-instance runtime class rather than the interface class, matching the
		/// class used for method lookups.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public static IAlertDialogFragmentListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IAlertDialogFragmentListener> (handle, transfer);
		}

		/// <summary>
		/// Runs as the base constructor's argument, so a handle that does not implement the Java
		/// interface throws InvalidCastException before the peer binds it.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "net.eldarel.android.vision.internal.ui.AlertDialogFragmentListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Deletes the global class reference once and zeroes the field, so a repeated Dispose
			// does not delete it twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IAlertDialogFragmentListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields a local reference; it is promoted to a global one so it
			// outlives the current JNI frame, then the local one is freed.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_onNegativeButtonClicked_Landroid_content_DialogInterface_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in the interface's Register attribute; lazily builds and caches the
		/// delegate Java uses to call a managed implementation.
		/// </summary>
		static Delegate GetOnNegativeButtonClicked_Landroid_content_DialogInterface_IHandler ()
		{
			if (cb_onNegativeButtonClicked_Landroid_content_DialogInterface_I == null)
				cb_onNegativeButtonClicked_Landroid_content_DialogInterface_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_OnNegativeButtonClicked_Landroid_content_DialogInterface_I);
			return cb_onNegativeButtonClicked_Landroid_content_DialogInterface_I;
		}

		/// <summary>
		/// Java calls into managed code here: both the listener and p0 are looked up without taking
		/// ownership, since Java still holds those references; p1 passes through unchanged.
		/// </summary>
		static void n_OnNegativeButtonClicked_Landroid_content_DialogInterface_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Net.Eldarel.Android.Vision.Internal.UI.IAlertDialogFragmentListener __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.UI.IAlertDialogFragmentListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.IDialogInterface p0 = global::Java.Lang.Object.GetObject<global::Android.Content.IDialogInterface> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnNegativeButtonClicked (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_onNegativeButtonClicked_Landroid_content_DialogInterface_I;
		public unsafe void OnNegativeButtonClicked (global::Android.Content.IDialogInterface p0, int p1)
		{
			// The method id is looked up on the runtime class on first call and reused afterwards
			// for this instance.
			if (id_onNegativeButtonClicked_Landroid_content_DialogInterface_I == IntPtr.Zero)
				id_onNegativeButtonClicked_Landroid_content_DialogInterface_I = JNIEnv.GetMethodID (class_ref, "onNegativeButtonClicked", "(Landroid/content/DialogInterface;I)V");
			JValue* __args = stackalloc JValue [2];
			// A null p0 goes to Java as a zero handle; p1 is a plain int.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onNegativeButtonClicked_Landroid_content_DialogInterface_I, __args);
		}

		static Delegate cb_onPositiveButtonClicked_Landroid_content_DialogInterface_I;
#pragma warning disable 0169
		/// <summary>
		/// Same lazy connector pattern as the negative callback, for onPositiveButtonClicked.
		/// </summary>
		static Delegate GetOnPositiveButtonClicked_Landroid_content_DialogInterface_IHandler ()
		{
			if (cb_onPositiveButtonClicked_Landroid_content_DialogInterface_I == null)
				cb_onPositiveButtonClicked_Landroid_content_DialogInterface_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_OnPositiveButtonClicked_Landroid_content_DialogInterface_I);
			return cb_onPositiveButtonClicked_Landroid_content_DialogInterface_I;
		}

		/// <summary>
		/// Resolves both handles without ownership and forwards to the managed
		/// OnPositiveButtonClicked.
		/// </summary>
		static void n_OnPositiveButtonClicked_Landroid_content_DialogInterface_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Net.Eldarel.Android.Vision.Internal.UI.IAlertDialogFragmentListener __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.UI.IAlertDialogFragmentListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.IDialogInterface p0 = global::Java.Lang.Object.GetObject<global::Android.Content.IDialogInterface> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnPositiveButtonClicked (p0, p1);
		}
#pragma warning restore 0169

		IntPtr id_onPositiveButtonClicked_Landroid_content_DialogInterface_I;
		public unsafe void OnPositiveButtonClicked (global::Android.Content.IDialogInterface p0, int p1)
		{
			// Per-instance method id cache, filled on first call from class_ref.
			if (id_onPositiveButtonClicked_Landroid_content_DialogInterface_I == IntPtr.Zero)
				id_onPositiveButtonClicked_Landroid_content_DialogInterface_I = JNIEnv.GetMethodID (class_ref, "onPositiveButtonClicked", "(Landroid/content/DialogInterface;I)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onPositiveButtonClicked_Landroid_content_DialogInterface_I, __args);
		}
	}

	/// <summary>
	/// Carries the arguments of a negative button callback to a managed event handler unchanged.
	/// </summary>
	public class NegativeButtonClickedEventArgs : global::System.EventArgs {

		public NegativeButtonClickedEventArgs (global::Android.Content.IDialogInterface p0, int p1)
		{
			this.p0 = p0;
			this.p1 = p1;
		}

		global::Android.Content.IDialogInterface p0;
		public global::Android.Content.IDialogInterface P0 {
			get { return p0; }
		}

		int p1;
		public int P1 {
			get { return p1; }
		}
	}

	/// <summary>
	/// Carries the arguments of a positive button callback to a managed event handler unchanged.
	/// </summary>
	public class PositiveButtonClickedEventArgs : global::System.EventArgs {

		public PositiveButtonClickedEventArgs (global::Android.Content.IDialogInterface p0, int p1)
		{
			this.p0 = p0;
			this.p1 = p1;
		}

		global::Android.Content.IDialogInterface p0;
		public global::Android.Content.IDialogInterface P0 {
			get { return p0; }
		}

		int p1;
		public int P1 {
			get { return p1; }
		}
	}

	/// <summary>
	/// A Java object backed by managed event handlers, letting managed code pass a listener
	/// wherever Java expects the interface.
	/// </summary>
	[global::Android.Runtime.Register ("mono/net/eldarel/android/vision/internal/ui/AlertDialogFragmentListenerImplementor")]
	internal sealed class IAlertDialogFragmentListenerImplementor : global::Java.Lang.Object, IAlertDialogFragmentListener {

		/// <summary>
		/// Creates the Java object through its no-argument constructor: the local reference from
		/// StartCreateInstance is handed to the base constructor, then FinishCreateInstance runs
		/// the Java constructor.
		/// </summary>
		public IAlertDialogFragmentListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/net/eldarel/android/vision/internal/ui/AlertDialogFragmentListenerImplementor", "()V"),
			JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			// sender is passed as the first argument of every handler invocation.
			this.sender = sender;
		}

		object sender;

		public global::System.EventHandler<NegativeButtonClickedEventArgs> OnNegativeButtonClickedHandler;

		public void OnNegativeButtonClicked (global::Android.Content.IDialogInterface p0, int p1)
		{
			// Copying the field first means a handler removed between the null check and the call
			// cannot cause a null invocation; with no handler set, the callback does nothing.
			var __h = OnNegativeButtonClickedHandler;
			if (__h != null)
				__h (sender, new NegativeButtonClickedEventArgs (p0, p1));
		}

		public global::System.EventHandler<PositiveButtonClickedEventArgs> OnPositiveButtonClickedHandler;

		public void OnPositiveButtonClicked (global::Android.Content.IDialogInterface p0, int p1)
		{
			// Same copy-then-check pattern as the negative callback.
			var __h = OnPositiveButtonClickedHandler;
			if (__h != null)
				__h (sender, new PositiveButtonClickedEventArgs (p0, p1));
		}

		/// <summary>
		/// True only when neither handler is set; value itself must not be null, since it is
		/// dereferenced without a check.
		/// </summary>
		internal static bool __IsEmpty (IAlertDialogFragmentListenerImplementor value)
		{
			return value.OnNegativeButtonClickedHandler == null && value.OnPositiveButtonClickedHandler == null;
		}
	}
}
