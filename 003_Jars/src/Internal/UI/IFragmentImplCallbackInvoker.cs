/*
 * Wraps a Java object that implements FragmentImplCallback so managed code can call it, and holds
 * the static entry points through which Java calls reach a managed implementation of the same
 * interface. Outgoing calls resolve each method ID on first use against class_ref, a global
 * reference to the wrapped object's own class that the constructor takes and Dispose releases.
 * Incoming calls land in an n_ method, whose delegate a Get...Handler method creates once and
 * caches. Arguments are converted between JNI handles and managed objects in both directions, and
 * temporary Java strings are deleted after each call.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Internal.UI {

[global::Android.Runtime.Register ("net/eldarel/android/vision/internal/ui/FragmentImplCallback", DoNotGenerateAcw=true)]
internal class IFragmentImplCallbackInvoker : Java.Lang.Object, IFragmentImplCallback {
	/// <summary>
	/// Handle of the interface class itself, used by Validate; unlike class_ref it does not depend
	/// on any instance.
	/// </summary>
	static IntPtr java_class_ref {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get {return _members;}
	}

	/// <summary>
	/// Uses the per-instance class reference, not the interface class that java_class_ref holds.
	/// </summary>
	protected override IntPtr ThresholdClass {
		get { return class_ref; }
	}

	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	static readonly JniPeerMembers _members =  new XAPeerMembers ("net/eldarel/android/vision/internal/ui/FragmentImplCallback", typeof (IFragmentImplCallbackInvoker));

	/// <summary>
	/// Global reference to the runtime class of the wrapped object; every GetMethodID below
	/// resolves against it, so it must stay valid until Dispose.
	/// </summary>
	IntPtr class_ref;

	/// <summary>
	/// Returns the managed peer for handle, typed as the interface.
	/// </summary>
	public static IFragmentImplCallback GetObject (IntPtr handle, JniHandleOwnership transfer)
	{
		return global::Java.Lang.Object.GetObject<IFragmentImplCallback> (handle, transfer);
	}

	/// <summary>
	/// Runs before the base constructor, so a handle of any other Java type fails with an
	/// InvalidCastException naming both types instead of becoming a wrapper.
	/// </summary>
	static IntPtr Validate (IntPtr handle)
	{
		if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
			throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
					JNIEnv.GetClassNameFromInstance (handle), "net.eldarel.android.vision.internal.ui.FragmentImplCallback"));
		return handle;
	}

	protected override void Dispose (bool disposing)
	{
		// The zero check and the reset make a second Dispose skip this reference rather than
		// delete it twice.
		if (this.class_ref != IntPtr.Zero)
			JNIEnv.DeleteGlobalRef (this.class_ref);
		this.class_ref = IntPtr.Zero;
		base.Dispose (disposing);
	}

	/// <summary>
	/// After Validate, the object's class is fetched as a local reference and promoted to a global
	/// one that outlives the current JNI frame. The local copy is then freed so it does not hold a
	/// slot in the local reference table.
	/// </summary>
	public IFragmentImplCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
	{
		IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
		class_ref = JNIEnv.NewGlobalRef (local_ref);
		JNIEnv.DeleteLocalRef (local_ref);
	}
	/// <summary>
	/// Static, so one delegate serves all instances; every Java-to-managed entry point in this
	/// class follows the same pattern.
	/// </summary>
	static Delegate cb_getActivity;
#pragma warning disable 0169
	/// <summary>
	/// Creates the JNI-callable delegate on the first request and returns the same one afterwards;
	/// the interface's Register attribute names this method.
	/// </summary>
	static Delegate GetGetActivityHandler ()
	{
		if (cb_getActivity == null)
			cb_getActivity = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetActivity);
		return cb_getActivity;
	}

	static IntPtr n_GetActivity (IntPtr jnienv, IntPtr native__this)
	{
		// DoNotTransfer: the reference belongs to the Java caller, so the lookup neither takes it
		// over nor frees it.
		IFragmentImplCallback __this = global::Java.Lang.Object.GetObject<IFragmentImplCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		// Java receives a fresh local reference to the managed result.
		return JNIEnv.ToLocalJniHandle (__this.Activity);
	}
#pragma warning restore 0169

	/// <summary>
	/// Method ID cached per instance and filled on the first read of Activity.
	/// </summary>
	IntPtr id_getActivity;
	public global::Android.App.Activity Activity {
		get {
			if (id_getActivity == IntPtr.Zero)
				id_getActivity = JNIEnv.GetMethodID (class_ref, "getActivity", "()Landroid/app/Activity;");
			// CallObjectMethod returns a local reference; TransferLocalRef hands it to the
			// resulting wrapper, which then releases it.
			return global::Java.Lang.Object.GetObject<global::Android.App.Activity> (JNIEnv.CallObjectMethod  (Handle, id_getActivity), JniHandleOwnership.TransferLocalRef);
		}
	}

	static Delegate cb_getView;
#pragma warning disable 0169
	static Delegate GetGetViewHandler ()
	{
		if (cb_getView == null)
			cb_getView = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetView);
		return cb_getView;
	}

	/// <summary>
	/// Same flow as n_GetActivity, for the View property.
	/// </summary>
	static IntPtr n_GetView (IntPtr jnienv, IntPtr native__this)
	{
		IFragmentImplCallback __this = global::Java.Lang.Object.GetObject<IFragmentImplCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		return JNIEnv.ToLocalJniHandle (__this.View);
	}
#pragma warning restore 0169

	IntPtr id_getView;
	public global::Android.Views.View View {
		get {
			if (id_getView == IntPtr.Zero)
				id_getView = JNIEnv.GetMethodID (class_ref, "getView", "()Landroid/view/View;");
			// Same ID caching and reference hand-over as Activity.
			return global::Java.Lang.Object.GetObject<global::Android.Views.View> (JNIEnv.CallObjectMethod  (Handle, id_getView), JniHandleOwnership.TransferLocalRef);
		}
	}

	static Delegate cb_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_;
#pragma warning disable 0169
	static Delegate GetShowAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_Handler ()
	{
		if (cb_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_ == null)
			cb_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_ShowAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_);
		return cb_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_;
	}

	/// <summary>
	/// Unpacks the six JNI arguments in signature order, three strings and three listener objects,
	/// none of which this method owns.
	/// </summary>
	static void n_ShowAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3, IntPtr native_p4, IntPtr native_p5)
	{
		IFragmentImplCallback __this = global::Java.Lang.Object.GetObject<IFragmentImplCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
		string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
		global::Android.Content.IDialogInterfaceOnClickListener p2 = (global::Android.Content.IDialogInterfaceOnClickListener)global::Java.Lang.Object.GetObject<global::Android.Content.IDialogInterfaceOnClickListener> (native_p2, JniHandleOwnership.DoNotTransfer);
		string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
		global::Android.Content.IDialogInterfaceOnClickListener p4 = (global::Android.Content.IDialogInterfaceOnClickListener)global::Java.Lang.Object.GetObject<global::Android.Content.IDialogInterfaceOnClickListener> (native_p4, JniHandleOwnership.DoNotTransfer);
		global::Android.Content.IDialogInterfaceOnCancelListener p5 = (global::Android.Content.IDialogInterfaceOnCancelListener)global::Java.Lang.Object.GetObject<global::Android.Content.IDialogInterfaceOnCancelListener> (native_p5, JniHandleOwnership.DoNotTransfer);
		__this.ShowAlertDialog (p0, p1, p2, p3, p4, p5);
	}
#pragma warning restore 0169

	IntPtr id_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_;
	/// <summary>
	/// p0, p1 and p3 are strings; p2 and p4 are click listeners and p5 is a cancel listener, in the
	/// order the JNI signature fixes.
	/// </summary>
	public unsafe void ShowAlertDialog (string p0, string p1, global::Android.Content.IDialogInterfaceOnClickListener p2, string p3, global::Android.Content.IDialogInterfaceOnClickListener p4, global::Android.Content.IDialogInterfaceOnCancelListener p5)
	{
		if (id_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_ == IntPtr.Zero)
			id_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_ = JNIEnv.GetMethodID (class_ref, "showAlertDialog", "(Ljava/lang/String;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Landroid/content/DialogInterface$OnCancelListener;)V");
		// Each string becomes a new Java string held as a local reference. These three are deleted
		// after the call, while the listener handles are borrowed from their wrappers and left
		// alone.
		IntPtr native_p0 = JNIEnv.NewString (p0);
		IntPtr native_p1 = JNIEnv.NewString (p1);
		IntPtr native_p3 = JNIEnv.NewString (p3);
		// Six stack slots, one per parameter in declared order, so nothing has to be freed
		// afterwards.
		JValue* __args = stackalloc JValue [6];
		__args [0] = new JValue (native_p0);
		__args [1] = new JValue (native_p1);
		// A null listener reaches Java as a null reference.
		__args [2] = new JValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
		__args [3] = new JValue (native_p3);
		__args [4] = new JValue (p4 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p4).Handle);
		__args [5] = new JValue (p5 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p5).Handle);
		// The string references must still be valid during the call, so they are deleted only
		// after it returns.
		JNIEnv.CallVoidMethod  (Handle, id_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_, __args);
		JNIEnv.DeleteLocalRef (native_p0);
		JNIEnv.DeleteLocalRef (native_p1);
		JNIEnv.DeleteLocalRef (native_p3);
	}

	static Delegate cb_startActivity_Landroid_content_Intent_;
#pragma warning disable 0169
	static Delegate GetStartActivity_Landroid_content_Intent_Handler ()
	{
		if (cb_startActivity_Landroid_content_Intent_ == null)
			cb_startActivity_Landroid_content_Intent_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_StartActivity_Landroid_content_Intent_);
		return cb_startActivity_Landroid_content_Intent_;
	}

	/// <summary>
	/// Converts the intent handle to its managed peer without taking ownership, then forwards it to
	/// the implementation.
	/// </summary>
	static void n_StartActivity_Landroid_content_Intent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		IFragmentImplCallback __this = global::Java.Lang.Object.GetObject<IFragmentImplCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		global::Android.Content.Intent p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_p0, JniHandleOwnership.DoNotTransfer);
		__this.StartActivity (p0);
	}
#pragma warning restore 0169

	IntPtr id_startActivity_Landroid_content_Intent_;
	/// <summary>
	/// Unlike ShowAlertDialog, no local references are created: the Intent's own Handle is passed,
	/// or zero for null.
	/// </summary>
	public unsafe void StartActivity (global::Android.Content.Intent p0)
	{
		if (id_startActivity_Landroid_content_Intent_ == IntPtr.Zero)
			id_startActivity_Landroid_content_Intent_ = JNIEnv.GetMethodID (class_ref, "startActivity", "(Landroid/content/Intent;)V");
		JValue* __args = stackalloc JValue [1];
		__args [0] = new JValue (p0 == null ? IntPtr.Zero : p0.Handle);
		JNIEnv.CallVoidMethod  (Handle, id_startActivity_Landroid_content_Intent_, __args);
	}

	static Delegate cb_startActivityForResult_Landroid_content_Intent_I;
#pragma warning disable 0169
	static Delegate GetStartActivityForResult_Landroid_content_Intent_IHandler ()
	{
		if (cb_startActivityForResult_Landroid_content_Intent_I == null)
			cb_startActivityForResult_Landroid_content_Intent_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_StartActivityForResult_Landroid_content_Intent_I);
		return cb_startActivityForResult_Landroid_content_Intent_I;
	}

	/// <summary>
	/// p1 arrives as a plain int and is forwarded unchanged.
	/// </summary>
	static void n_StartActivityForResult_Landroid_content_Intent_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
	{
		IFragmentImplCallback __this = global::Java.Lang.Object.GetObject<IFragmentImplCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		global::Android.Content.Intent p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_p0, JniHandleOwnership.DoNotTransfer);
		__this.StartActivityForResult (p0, p1);
	}
#pragma warning restore 0169

	IntPtr id_startActivityForResult_Landroid_content_Intent_I;
	/// <summary>
	/// The int goes into the second slot as a JValue directly; a null Intent is sent to Java as
	/// null.
	/// </summary>
	public unsafe void StartActivityForResult (global::Android.Content.Intent p0, int p1)
	{
		if (id_startActivityForResult_Landroid_content_Intent_I == IntPtr.Zero)
			id_startActivityForResult_Landroid_content_Intent_I = JNIEnv.GetMethodID (class_ref, "startActivityForResult", "(Landroid/content/Intent;I)V");
		JValue* __args = stackalloc JValue [2];
		__args [0] = new JValue (p0 == null ? IntPtr.Zero : p0.Handle);
		__args [1] = new JValue (p1);
		JNIEnv.CallVoidMethod  (Handle, id_startActivityForResult_Landroid_content_Intent_I, __args);
	}

}
}
