/*
 * Wraps a Java review fragment class as an Android Fragment subclass, so managed code can create
 * it, attach a listener, signal analysis results and show an alert dialog. Managed calls go to
 * Java through the shared static member table: the arguments are packed into JNI values, and the
 * Java method is looked up by its name-and-signature string. Calls from Java come back through the
 * static n_ callbacks. Each callback finds the managed peer for the incoming handle and calls the
 * same virtual method, so managed overrides run. Each callback delegate is built on first request,
 * cached in a static field, and tied to its Java method by the Register attribute.
 */
#pragma warning disable 1591

using System;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Review
{
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.review']/class[@name='ReviewFragmentStandard']"
	[global::Android.Runtime.Register("net/eldarel/android/vision/review/ReviewFragmentStandard", DoNotGenerateAcw = true)]
	public class ReviewFragmentStandard : global::Android.App.Fragment, global::Net.Eldarel.Android.Vision.Internal.UI.IFragmentImplCallback, global::Net.Eldarel.Android.Vision.Review.IReviewFragmentInterface
	{
		/// <summary>
		/// Reads the JNI class handle from _members, so it is available as soon as the static
		/// initializer of _members has run; the new modifier hides the Fragment version so lookups
		/// target this Java class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Points the runtime at this class's member table instead of Fragment's, so every
		/// signature lookup below resolves against the Java review class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// Together with ThresholdType, gives the runtime the Java class and managed type against
		/// which an instance's actual type is compared when a call is dispatched.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// When the instance is a managed subclass rather than this exact type, the runtime calls
		/// the Java method non-virtually on this class. An override that calls base then reaches
		/// the Java code and does not loop back into itself.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Used when the runtime wraps a Java instance that already exists; transfer says whether
		/// the new wrapper takes ownership of javaReference.
		/// </summary>
		protected ReviewFragmentStandard (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.vision.review']/class[@name='ReviewFragmentStandard']/constructor[@name='ReviewFragmentStandard' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe ReviewFragmentStandard () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set when the runtime is activating this peer for an object that
			// Java created. Returning here avoids creating a second Java instance.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// The JNI signature of the Java no-argument constructor; it is the lookup key in
			// _members.
			const string __id = "()V";
			// Passing the runtime type lets a managed subclass get an instance of its own Java
			// type rather than the base Java class.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);

			// TransferLocalRef makes this object the owner of the returned local reference. The
			// handle is set before FinishCreateInstance, so callbacks that arrive while the Java
			// constructor runs can resolve this peer.
			SetHandle (
					__r.Handle, 
					global::Android.Runtime.JniHandleOwnership.TransferLocalRef);

			// Completes construction with no arguments, matching the "()V" signature.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}
		/// <summary>
		/// Null until the runtime first asks for the onDocumentAnalyzed handler; it then holds the
		/// same delegate for every later request.
		/// </summary>
		static Delegate cb_onDocumentAnalyzed;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on OnDocumentAnalyzed, so the runtime calls it when it
		/// registers native methods for a managed subclass. Caching means the wrapper delegate is
		/// built once per process.
		/// </summary>
		static Delegate GetOnDocumentAnalyzedHandler ()
		{
			if (cb_onDocumentAnalyzed == null)
				cb_onDocumentAnalyzed = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnDocumentAnalyzed);
			return cb_onDocumentAnalyzed;
		}

		/// <summary>
		/// Entry point for Java calls. The handle is resolved with DoNotTransfer because the
		/// reference belongs to the JNI caller, then the virtual method is called so any managed
		/// override runs.
		/// </summary>
		static void n_OnDocumentAnalyzed (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Vision.Review.ReviewFragmentStandard __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.ReviewFragmentStandard> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnDocumentAnalyzed ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the onNoExtractionsFound callback; it is created lazily like the one
		/// above.
		/// </summary>
		static Delegate cb_onNoExtractionsFound;
#pragma warning disable 0169
		static Delegate GetOnNoExtractionsFoundHandler ()
		{
			if (cb_onNoExtractionsFound == null)
				cb_onNoExtractionsFound = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnNoExtractionsFound);
			return cb_onNoExtractionsFound;
		}

		/// <summary>
		/// Resolves the peer without taking ownership of the caller's reference, then dispatches
		/// virtually to OnNoExtractionsFound.
		/// </summary>
		static void n_OnNoExtractionsFound (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Vision.Review.ReviewFragmentStandard __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.ReviewFragmentStandard> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.OnNoExtractionsFound ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for setListener; it takes three pointers, because the listener handle
		/// follows the environment and the instance.
		/// </summary>
		static Delegate cb_setListener_Lnet_eldarel_android_vision_review_ReviewFragmentListener_;
#pragma warning disable 0169
		static Delegate GetSetListener_Lnet_eldarel_android_vision_review_ReviewFragmentListener_Handler ()
		{
			if (cb_setListener_Lnet_eldarel_android_vision_review_ReviewFragmentListener_ == null)
				cb_setListener_Lnet_eldarel_android_vision_review_ReviewFragmentListener_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetListener_Lnet_eldarel_android_vision_review_ReviewFragmentListener_);
			return cb_setListener_Lnet_eldarel_android_vision_review_ReviewFragmentListener_;
		}

		/// <summary>
		/// Both handles are converted without taking ownership. A zero listener handle becomes a
		/// null managed listener, which is then passed on unchanged.
		/// </summary>
		static void n_SetListener_Lnet_eldarel_android_vision_review_ReviewFragmentListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			global::Net.Eldarel.Android.Vision.Review.ReviewFragmentStandard __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.ReviewFragmentStandard> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Vision.Review.IReviewFragmentListener listener = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.IReviewFragmentListener> (native_listener, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.SetListener (listener);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.review']/class[@name='ReviewFragmentStandard']/method[@name='createInstance' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.Document']]"
		[global::Android.Runtime.Register ("createInstance", "(Lnet/eldarel/android/vision/Document;)Lnet/eldarel/android/vision/review/ReviewFragmentStandard;", "")]
		public unsafe static global::Net.Eldarel.Android.Vision.Review.ReviewFragmentStandard CreateInstance (global::Net.Eldarel.Android.Vision.IDocument document)
		{
			// Static methods are looked up in _members by this combined name-and-signature key;
			// the returned type in the signature is the Java class of this fragment.
			const string __id = "createInstance.(Lnet/eldarel/android/vision/Document;)Lnet/eldarel/android/vision/review/ReviewFragmentStandard;";
			try {
				// One stack slot, living only for this call, holds the single Document argument;
				// no heap allocation is made.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null document is sent to Java as a null reference and is not rejected here.
				__args [0] = new JniArgumentValue ((document == null) ? IntPtr.Zero : ((global::Java.Lang.Object) document).Handle);
				// Invoked as a static method, so no instance is passed.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The wrapper takes ownership of the returned local reference; a null Java result
				// yields null, and an object that already has a managed peer comes back as that
				// peer.
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.ReviewFragmentStandard> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.review']/class[@name='ReviewFragmentStandard']/method[@name='onDocumentAnalyzed' and count(parameter)=0]"
		[global::Android.Runtime.Register ("onDocumentAnalyzed", "()V", "GetOnDocumentAnalyzedHandler")]
		public virtual unsafe void OnDocumentAnalyzed ()
		{
			// Virtual invocation, so a Java subclass override of onDocumentAnalyzed also runs.
			const string __id = "onDocumentAnalyzed.()V";
			try {
				// Null arguments match the empty parameter list in "()V".
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.review']/class[@name='ReviewFragmentStandard']/method[@name='onNoExtractionsFound' and count(parameter)=0]"
		[global::Android.Runtime.Register ("onNoExtractionsFound", "()V", "GetOnNoExtractionsFoundHandler")]
		public virtual unsafe void OnNoExtractionsFound ()
		{
			// Same dispatch pattern as OnDocumentAnalyzed, for the onNoExtractionsFound Java
			// method.
			const string __id = "onNoExtractionsFound.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.review']/class[@name='ReviewFragmentStandard']/method[@name='setListener' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.review.ReviewFragmentListener']]"
		[global::Android.Runtime.Register ("setListener", "(Lnet/eldarel/android/vision/review/ReviewFragmentListener;)V", "GetSetListener_Lnet_eldarel_android_vision_review_ReviewFragmentListener_Handler")]
		public virtual unsafe void SetListener (global::Net.Eldarel.Android.Vision.Review.IReviewFragmentListener listener)
		{
			// Key for the one-argument setListener method on the Java side.
			const string __id = "setListener.(Lnet/eldarel/android/vision/review/ReviewFragmentListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null listener is sent as a Java null; whatever that means is decided by the
				// Java method.
				__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for showAlertDialog, which has six parameters, so the delegate takes
		/// eight pointers, counting the environment and the instance.
		/// </summary>
		static Delegate cb_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_;
#pragma warning disable 0169
		static Delegate GetShowAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_Handler ()
		{
			if (cb_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_ == null)
				cb_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_ShowAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_);
			return cb_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_;
		}

		/// <summary>
		/// Copies the three Java strings into managed strings and wraps the three listener handles.
		/// None of the references is taken over, because all belong to the JNI caller.
		/// </summary>
		static void n_ShowAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_message, IntPtr native_positiveButtonTitle, IntPtr native_positiveButtonClickListener, IntPtr native_negativeButtonTitle, IntPtr native_negativeButtonClickListener, IntPtr native_cancelListener)
		{
			global::Net.Eldarel.Android.Vision.Review.ReviewFragmentStandard __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.ReviewFragmentStandard> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string message = global::Android.Runtime.JNIEnv.GetString (native_message, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string positiveButtonTitle = global::Android.Runtime.JNIEnv.GetString (native_positiveButtonTitle, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Android.Content.IDialogInterfaceOnClickListener positiveButtonClickListener = global::Java.Lang.Object.GetObject<global::Android.Content.IDialogInterfaceOnClickListener> (native_positiveButtonClickListener, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string negativeButtonTitle = global::Android.Runtime.JNIEnv.GetString (native_negativeButtonTitle, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Android.Content.IDialogInterfaceOnClickListener negativeButtonClickListener = global::Java.Lang.Object.GetObject<global::Android.Content.IDialogInterfaceOnClickListener> (native_negativeButtonClickListener, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::Android.Content.IDialogInterfaceOnCancelListener cancelListener = global::Java.Lang.Object.GetObject<global::Android.Content.IDialogInterfaceOnCancelListener> (native_cancelListener, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.ShowAlertDialog (message, positiveButtonTitle, positiveButtonClickListener, negativeButtonTitle, negativeButtonClickListener, cancelListener);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.review']/class[@name='ReviewFragmentStandard']/method[@name='showAlertDialog' and count(parameter)=6 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='android.content.DialogInterface.OnClickListener'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='android.content.DialogInterface.OnClickListener'] and parameter[6][@type='android.content.DialogInterface.OnCancelListener']]"
		[global::Android.Runtime.Register ("showAlertDialog", "(Ljava/lang/String;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Landroid/content/DialogInterface$OnCancelListener;)V", "GetShowAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_Handler")]
		public virtual unsafe void ShowAlertDialog (string message, string positiveButtonTitle, global::Android.Content.IDialogInterfaceOnClickListener positiveButtonClickListener, string negativeButtonTitle, global::Android.Content.IDialogInterfaceOnClickListener negativeButtonClickListener, global::Android.Content.IDialogInterfaceOnCancelListener cancelListener)
		{
			// The JNI signature lists the parameters in Java order: message, positive title and
			// listener, negative title and listener, and the cancel listener.
			const string __id = "showAlertDialog.(Ljava/lang/String;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Landroid/content/DialogInterface$OnCancelListener;)V";
			// NewString creates JNI local references that this method owns. They are released in
			// the finally block below; otherwise each call would leave three entries in the
			// thread's local reference table.
			IntPtr native_message = global::Android.Runtime.JNIEnv.NewString (message);
			IntPtr native_positiveButtonTitle = global::Android.Runtime.JNIEnv.NewString (positiveButtonTitle);
			IntPtr native_negativeButtonTitle = global::Android.Runtime.JNIEnv.NewString (negativeButtonTitle);
			// Six slots, filled in the exact order of the Java signature; swapping two of them
			// would pass a string where a listener is expected.
			JniArgumentValue* __args = stackalloc JniArgumentValue [6];
			__args [0] = new JniArgumentValue (native_message);
			__args [1] = new JniArgumentValue (native_positiveButtonTitle);
			// Null listeners are sent as Java nulls.
			__args [2] = new JniArgumentValue ((positiveButtonClickListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) positiveButtonClickListener).Handle);
			__args [3] = new JniArgumentValue (native_negativeButtonTitle);
			__args [4] = new JniArgumentValue ((negativeButtonClickListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) negativeButtonClickListener).Handle);
			__args [5] = new JniArgumentValue ((cancelListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cancelListener).Handle);
			// The try starts only after all three strings exist, so the finally block always has
			// valid handles to release.
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Runs even if the Java call throws. Only the string references are deleted,
				// because the listener handles belong to their own wrappers.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_message);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_positiveButtonTitle);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_negativeButtonTitle);
			}
		}

		/// <summary>
		/// Explicit interface implementation exposes the Fragment's Activity to
		/// IFragmentImplCallback users without adding another public Activity member.
		/// </summary>
		global::Android.App.Activity global::Net.Eldarel.Android.Vision.Internal.UI.IFragmentImplCallback.Activity {
			get { return base.Activity; }
		}

		/// <summary>
		/// Binds the Java class name to this managed type. Every property and method above looks up
		/// its JNI IDs through this one static instance.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("net/eldarel/android/vision/review/ReviewFragmentStandard", typeof (global::Net.Eldarel.Android.Vision.Review.ReviewFragmentStandard));
		/// <summary>
		/// Returns a new implementor built around this fragment on every call; nothing is cached.
		/// </summary>
		IReviewFragmentListenerImplementor __CreateIReviewFragmentListenerImplementor ()
		{
			return new IReviewFragmentListenerImplementor (this);
		}
	}
}
#pragma warning restore 1591
