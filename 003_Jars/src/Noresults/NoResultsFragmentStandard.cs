/*
 * Binds a Java fragment class that shows an alert dialog with a message, two titled buttons, and
 * listeners for each button and for cancellation. Instances come from the parameterless
 * constructor or from CreateInstance, which calls a static Java factory with a document.
 * ShowAlertDialog marshals its strings and listeners into a Java call. n_ShowAlertDialog turns a
 * Java call back into managed arguments for an override of ShowAlertDialog. The explicit Activity
 * member meets IFragmentImplCallback by handing out the fragment's own activity.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Net.Eldarel.Android.Vision.Internal.UI;

namespace Net.Eldarel.Android.Vision.Noresults
{
    /// <summary>
    /// Fragment supplies the Android lifecycle, and IFragmentImplCallback is met through the
    /// explicit Activity property at the end of the class.
    /// </summary>
    [global::Android.Runtime.RegisterAttribute("net/eldarel/android/vision/noresults/NoResultsFragmentStandard", DoNotGenerateAcw=true)]
    public class NoResultsFragmentStandard : global::Android.App.Fragment, global::Net.Eldarel.Android.Vision.Internal.UI.IFragmentImplCallback
    {
		/// <summary>
		/// Static peer table for the Java class. The constructor, the factory and ShowAlertDialog
		/// all look up their Java members through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/noresults/NoResultsFragmentStandard", typeof (NoResultsFragmentStandard));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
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
		/// Runtime entry for wrapping an existing Java fragment; it does not create a new Java
		/// object.
		/// </summary>
		protected NoResultsFragmentStandard (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.vision.noresults']/class[@name='NoResultsFragmentStandard']/constructor[@name='NoResultsFragmentStandard' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe NoResultsFragmentStandard () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Nonzero when the Java object was created first and this managed object is being
			// attached to it, so no second Java fragment is made.
			if (Handle != IntPtr.Zero)
				return;

			// There are no arguments, which matches the ()V signature. SetHandle binds the new
			// Java object before FinishCreateInstance, so that step works on this instance's own
			// handle.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.noresults']/class[@name='NoResultsFragmentStandard']"
		[global::Android.Runtime.Register("createInstance", "(Lnet/eldarel/android/vision/Document;)Lnet/eldarel/android/vision/noresults/NoResultsFragmentStandard;", "")]
		public static unsafe global::Net.Eldarel.Android.Vision.Noresults.NoResultsFragmentStandard CreateInstance(IDocument document)
		{
			// The document is passed by its existing handle, with null sent as a null reference.
			// The cast means an IDocument implementation must derive from Java.Lang.Object, or
			// InvalidCastException is thrown.
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue[1];
			__args [0] = new global::Java.Interop.JniArgumentValue ((document == null) ? IntPtr.Zero : ((global::Java.Lang.Object) document).Handle);
			// The fragment returned by the Java factory arrives as a local reference, and
			// TransferLocalRef hands that reference over to GetObject.
			return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Noresults.NoResultsFragmentStandard> (_members.StaticMethods.InvokeObjectMethod ("createInstance.(Lnet/eldarel/android/vision/Document;)Lnet/eldarel/android/vision/noresults/NoResultsFragmentStandard;", __args).Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate for the six-argument showAlertDialog entry. It is built once on demand by the
		/// handler method named in ShowAlertDialog's Register attribute.
		/// </summary>
		static Delegate cb_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_;
#pragma warning disable 0169
		static Delegate GetShowAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_Handler ()
		{
			if (cb_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_ == null)
				cb_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_ShowAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_);
			return cb_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_;
		}

		/// <summary>
		/// Entered from Java. Each string and listener handle is read with DoNotTransfer because
		/// the Java caller still owns them, and then the managed ShowAlertDialog, which may be an
		/// override, runs with them.
		/// </summary>
		static void n_ShowAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_message, IntPtr native_positiveButtonTitle, IntPtr native_positiveButtonClickListener, IntPtr native_negativeButtonTitle, IntPtr native_negativeButtonClickListener, IntPtr native_cancelListener)
		{
			global::Net.Eldarel.Android.Vision.Noresults.NoResultsFragmentStandard __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Noresults.NoResultsFragmentStandard> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string message = JNIEnv.GetString (native_message, JniHandleOwnership.DoNotTransfer);
			string positiveButtonTitle = JNIEnv.GetString (native_positiveButtonTitle, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.IDialogInterfaceOnClickListener positiveButtonClickListener = global::Java.Lang.Object.GetObject<global::Android.Content.IDialogInterfaceOnClickListener> (native_positiveButtonClickListener, JniHandleOwnership.DoNotTransfer);
			string negativeButtonTitle = JNIEnv.GetString (native_negativeButtonTitle, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.IDialogInterfaceOnClickListener negativeButtonClickListener = global::Java.Lang.Object.GetObject<global::Android.Content.IDialogInterfaceOnClickListener> (native_negativeButtonClickListener, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.IDialogInterfaceOnCancelListener cancelListener = global::Java.Lang.Object.GetObject<global::Android.Content.IDialogInterfaceOnCancelListener> (native_cancelListener, JniHandleOwnership.DoNotTransfer);
			__this.ShowAlertDialog (message, positiveButtonTitle, positiveButtonClickListener, negativeButtonTitle, negativeButtonClickListener, cancelListener);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.noresults']/class[@name='NoResultsFragmentStandard']/method[@name='showAlertDialog' and count(parameter)=6 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='android.content.DialogInterface.OnClickListener'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='android.content.DialogInterface.OnClickListener'] and parameter[6][@type='android.content.DialogInterface.OnCancelListener']]"
		[global::Android.Runtime.Register ("showAlertDialog", "(Ljava/lang/String;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Landroid/content/DialogInterface$OnCancelListener;)V", "GetShowAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_Handler")]
		public virtual unsafe void ShowAlertDialog (string  message, string  positiveButtonTitle, global::Android.Content.IDialogInterfaceOnClickListener  positiveButtonClickListener, string  negativeButtonTitle, global::Android.Content.IDialogInterfaceOnClickListener  negativeButtonClickListener, global::Android.Content.IDialogInterfaceOnCancelListener  cancelListener)
		{
			// Only the three strings need new local references, and the finally block frees them
			// even when the Java call throws. The listeners are passed by their existing handles,
			// with null sent as a null reference.
			IntPtr native_message = JNIEnv.NewString (message);
			IntPtr native_positiveButtonTitle = JNIEnv.NewString (positiveButtonTitle);
			IntPtr native_negativeButtonTitle = JNIEnv.NewString (negativeButtonTitle);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (native_message);
				__args [1] = new JniArgumentValue (native_positiveButtonTitle);
				// These casts require each listener to derive from Java.Lang.Object; any other
				// implementation of the listener interfaces fails with InvalidCastException.
				__args [2] = new JniArgumentValue ((positiveButtonClickListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) positiveButtonClickListener).Handle);
				__args [3] = new JniArgumentValue (native_negativeButtonTitle);
				__args [4] = new JniArgumentValue ((negativeButtonClickListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) negativeButtonClickListener).Handle);
				__args [5] = new JniArgumentValue ((cancelListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cancelListener).Handle);
				// The Java method is found by name and signature through _members, which caches
				// the method ID after the first call.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("showAlertDialog.(Ljava/lang/String;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Landroid/content/DialogInterface$OnCancelListener;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_message);
				JNIEnv.DeleteLocalRef (native_positiveButtonTitle);
				JNIEnv.DeleteLocalRef (native_negativeButtonTitle);
			}
		}

		/// <summary>
		/// Explicit, so it is reachable only through IFragmentImplCallback. It returns
		/// Fragment.Activity, which is null while the fragment is not attached.
		/// </summary>
		global::Android.App.Activity global::Net.Eldarel.Android.Vision.Internal.UI.IFragmentImplCallback.Activity {
			get { return base.Activity; }
		}
	}
}
