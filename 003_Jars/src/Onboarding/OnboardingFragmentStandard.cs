/*
 * Binds a Java fragment that is built from a list of onboarding pages and supplies a pager adapter
 * for them. It also exposes the fragment's listener setter and alert dialog to .NET. Managed
 * methods call into Java through the shared _members table. The static n_ handlers carry Java's
 * calls back to managed overrides, converting strings, lists and listeners into managed objects.
 * Page lists and strings that the binding turns into Java objects are local references made for
 * one call and deleted in a finally block, whether the call returns or throws.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.Runtime;


namespace Net.Eldarel.Android.Vision.Onboarding
{
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.onboarding']/class[@name='OnboardingFragmentStandard']"
	[global::Android.Runtime.Register("net/eldarel/android/vision/onboarding/OnboardingFragmentStandard", DoNotGenerateAcw=true)]
	public class OnboardingFragmentStandard : global::Android.App.Fragment, global::Net.Eldarel.Android.Vision.Internal.UI.IFragmentImplCallback, global::Net.Eldarel.Android.Vision.Onboarding.IOnboardingFragmentInterface, global::Net.Eldarel.Android.Vision.Onboarding.IOnboardingFragmentImplCallback
	{
		/// <summary>
		/// Per-type table of JNI lookups; every Java call in this class names its target in it as
		/// 'method.signature'.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/onboarding/OnboardingFragmentStandard", typeof (OnboardingFragmentStandard));

		/// <summary>
		/// Handle of the Java class object, internal so other bindings in the assembly can reach
		/// it.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Threshold class and type let the instance-method table see whether this object is
		/// exactly this binding or a managed subclass, and choose virtual or non-virtual dispatch
		/// accordingly, so a subclass calling the base method reaches Java rather than itself.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java fragment; transfer says whether this wrapper takes over the JNI
		/// reference.
		/// </summary>
		protected OnboardingFragmentStandard (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe OnboardingFragmentStandard ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Signature of the no-argument Java constructor, used in both creation phases below.
			const string __id = "()V";

			// A handle already set means the peer is being made for an existing Java object, so
			// creation stops here.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// The Java object is obtained for the actual runtime type, adopted as this object's
			// handle, and only then constructed, so a call back into managed code during Java
			// construction already finds this peer.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Static Java factory taking the page list; Java declares an ArrayList parameter, and the
		/// managed list is converted to a Java list reference for the call.
		/// </summary>
		[Register ("createInstance", "(Ljava/util/ArrayList;)Lnet/eldarel/android/vision/onboarding/OnboardingFragmentStandard;", "")]
		public static unsafe global::Net.Eldarel.Android.Vision.Onboarding.OnboardingFragmentStandard CreateInstance(global::System.Collections.Generic.IList<global::Net.Eldarel.Android.Vision.Onboarding.OnboardingPage> pages)
		{
			// The converted list is a local reference owned by this method; the finally block
			// deletes it whether the Java call returns or throws.
			var __a0 = global::Android.Runtime.JavaList<global::Net.Eldarel.Android.Vision.Onboarding.OnboardingPage>.ToLocalJniHandle(pages);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (__a0);
				var __rm = _members.StaticMethods.InvokeObjectMethod("createInstance.(Ljava/util/ArrayList;)Lnet/eldarel/android/vision/onboarding/OnboardingFragmentStandard;", __args);
				// TransferLocalRef hands the returned local reference to GetObject, which reuses
				// the managed peer if the Java object already has one or else wraps it.
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Onboarding.OnboardingFragmentStandard>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (__a0);
			}
		}

		/// <summary>
		/// Overload with no page list, so no argument is built and nothing needs freeing; the
		/// result is wrapped the same way.
		/// </summary>
		[Register ("createInstanceWithoutEmptyLastPage", "()Lnet/eldarel/android/vision/onboarding/OnboardingFragmentStandard;", "")]
		public static unsafe global::Net.Eldarel.Android.Vision.Onboarding.OnboardingFragmentStandard CreateInstanceWithoutEmptyLastPage()
		{
			var __rm = _members.StaticMethods.InvokeObjectMethod("createInstanceWithoutEmptyLastPage.()Lnet/eldarel/android/vision/onboarding/OnboardingFragmentStandard;", null);
			return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Onboarding.OnboardingFragmentStandard>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("createInstanceWithoutEmptyLastPage", "(Ljava/util/ArrayList;)Lnet/eldarel/android/vision/onboarding/OnboardingFragmentStandard;", "")]
		public static unsafe global::Net.Eldarel.Android.Vision.Onboarding.OnboardingFragmentStandard CreateInstanceWithoutEmptyLastPage(global::System.Collections.Generic.IList<global::Net.Eldarel.Android.Vision.Onboarding.OnboardingPage> pages)
		{
			// Same list conversion and cleanup as CreateInstance; only the Java factory called
			// differs.
			var __a0 = global::Android.Runtime.JavaList<global::Net.Eldarel.Android.Vision.Onboarding.OnboardingPage>.ToLocalJniHandle(pages);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (__a0);
				var __rm = _members.StaticMethods.InvokeObjectMethod("createInstanceWithoutEmptyLastPage.(Ljava/util/ArrayList;)Lnet/eldarel/android/vision/onboarding/OnboardingFragmentStandard;", __args);
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Onboarding.OnboardingFragmentStandard>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (__a0);
			}
		}

		/// <summary>
		/// Cached delegate for Java-to-managed calls of getViewPagerAdapter, built once by the
		/// getter that its Register attribute names.
		/// </summary>
		static Delegate cb_getViewPagerAdapter_Ljava_util_List_;
#pragma warning disable 0169
		static Delegate GetGetViewPagerAdapter_Ljava_util_List_Handler ()
		{
			if (cb_getViewPagerAdapter_Ljava_util_List_ == null)
				cb_getViewPagerAdapter_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetViewPagerAdapter_Ljava_util_List_);
			return cb_getViewPagerAdapter_Ljava_util_List_;
		}

		/// <summary>
		/// Java passes its environment, this-handle and the page list handle, and takes back an
		/// adapter handle as the return value.
		/// </summary>
		static IntPtr n_GetViewPagerAdapter_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_pages)
		{
			global::Net.Eldarel.Android.Vision.Onboarding.OnboardingFragmentStandard __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Onboarding.OnboardingFragmentStandard> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java list is wrapped as a managed IList without taking ownership of its
			// reference.
			global::System.Collections.Generic.IList<global::Net.Eldarel.Android.Vision.Onboarding.OnboardingPage> pages = global::Android.Runtime.JavaList<global::Net.Eldarel.Android.Vision.Onboarding.OnboardingPage>.FromJniHandle (native_pages, JniHandleOwnership.DoNotTransfer);
			// The adapter from the possibly overridden method goes back as a new local reference,
			// which Java receives as the native method's result.
			return JNIEnv.ToLocalJniHandle (__this.GetViewPagerAdapter (pages));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.onboarding']/class[@name='OnboardingFragmentStandard']/method[@name='getViewPagerAdapter' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;net.eldarel.android.vision.onboarding.OnboardingPage&gt;']]"
		[Register ("getViewPagerAdapter", "(Ljava/util/List;)Landroid/support/v4/view/PagerAdapter;", "GetGetViewPagerAdapter_Ljava_util_List_Handler")]
		public virtual unsafe global::Android.Support.V4.View.PagerAdapter GetViewPagerAdapter (global::System.Collections.Generic.IList<global::Net.Eldarel.Android.Vision.Onboarding.OnboardingPage> pages)
		{
			// Pages go to Java as a temporary list reference freed in finally; the adapter comes
			// back wrapped, with ownership of its local reference.
			var __a0 = global::Android.Runtime.JavaList<global::Net.Eldarel.Android.Vision.Onboarding.OnboardingPage>.ToLocalJniHandle(pages);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (__a0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getViewPagerAdapter.(Ljava/util/List;)Landroid/support/v4/view/PagerAdapter;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Android.Support.V4.View.PagerAdapter> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (__a0);
			}
		}

		/// <summary>
		/// Explicit implementation, so the callback interface's Activity member returns the
		/// fragment's own Activity from the base class.
		/// </summary>
		global::Android.App.Activity Net.Eldarel.Android.Vision.Internal.UI.IFragmentImplCallback.Activity {
			get { return base.Activity; }
		}

		static Delegate cb_setListener_Lnet_eldarel_android_vision_onboarding_OnboardingFragmentListener_;
#pragma warning disable 0169
		static Delegate GetSetListener_Lnet_eldarel_android_vision_onboarding_OnboardingFragmentListener_Handler ()
		{
			if (cb_setListener_Lnet_eldarel_android_vision_onboarding_OnboardingFragmentListener_ == null)
				cb_setListener_Lnet_eldarel_android_vision_onboarding_OnboardingFragmentListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetListener_Lnet_eldarel_android_vision_onboarding_OnboardingFragmentListener_);
			return cb_setListener_Lnet_eldarel_android_vision_onboarding_OnboardingFragmentListener_;
		}

		static void n_SetListener_Lnet_eldarel_android_vision_onboarding_OnboardingFragmentListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			global::Net.Eldarel.Android.Vision.Onboarding.OnboardingFragmentStandard __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Onboarding.OnboardingFragmentStandard> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The listener handle is resolved to its managed peer, or wrapped if it has none; a
			// null handle yields a null listener.
			global::Net.Eldarel.Android.Vision.Onboarding.IOnboardingFragmentListener listener = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Onboarding.IOnboardingFragmentListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			__this.SetListener (listener);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.onboarding']/class[@name='OnboardingFragmentStandard']/method[@name='setListener' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.onboarding.OnboardingFragmentListener']]"
		[Register ("setListener", "(Lnet/eldarel/android/vision/onboarding/OnboardingFragmentListener;)V", "GetSetListener_Lnet_eldarel_android_vision_onboarding_OnboardingFragmentListener_Handler")]
		public virtual unsafe void SetListener (global::Net.Eldarel.Android.Vision.Onboarding.IOnboardingFragmentListener listener)
		{
			// One-slot argument array; a null listener is sent as a null reference.
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			__args [0] = new global::Java.Interop.JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setListener.(Lnet/eldarel/android/vision/onboarding/OnboardingFragmentListener;)V", this, __args);
		}

		/// <summary>
		/// Delegate for Java calls of showAlertDialog, created once on request and then reused.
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
		/// Six Java arguments follow env and this: the three strings are read into managed strings
		/// and the three listeners are resolved to managed objects, with none of their references
		/// owned here.
		/// </summary>
		static void n_ShowAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_message, IntPtr native_positiveButtonTitle, IntPtr native_positiveButtonClickListener, IntPtr native_negativeButtonTitle, IntPtr native_negativeButtonClickListener, IntPtr native_cancelListener)
		{
			global::Net.Eldarel.Android.Vision.Onboarding.OnboardingFragmentStandard __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Onboarding.OnboardingFragmentStandard> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string message = JNIEnv.GetString (native_message, JniHandleOwnership.DoNotTransfer);
			string positiveButtonTitle = JNIEnv.GetString (native_positiveButtonTitle, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.IDialogInterfaceOnClickListener positiveButtonClickListener = global::Java.Lang.Object.GetObject<global::Android.Content.IDialogInterfaceOnClickListener> (native_positiveButtonClickListener, JniHandleOwnership.DoNotTransfer);
			string negativeButtonTitle = JNIEnv.GetString (native_negativeButtonTitle, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.IDialogInterfaceOnClickListener negativeButtonClickListener = global::Java.Lang.Object.GetObject<global::Android.Content.IDialogInterfaceOnClickListener> (native_negativeButtonClickListener, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.IDialogInterfaceOnCancelListener cancelListener = global::Java.Lang.Object.GetObject<global::Android.Content.IDialogInterfaceOnCancelListener> (native_cancelListener, JniHandleOwnership.DoNotTransfer);
			__this.ShowAlertDialog (message, positiveButtonTitle, positiveButtonClickListener, negativeButtonTitle, negativeButtonClickListener, cancelListener);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.onboarding']/class[@name='OnboardingFragmentStandard']/method[@name='showAlertDialog' and count(parameter)=6 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='android.content.DialogInterface.OnClickListener'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='android.content.DialogInterface.OnClickListener'] and parameter[6][@type='android.content.DialogInterface.OnCancelListener']]"
		[Register ("showAlertDialog", "(Ljava/lang/String;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Landroid/content/DialogInterface$OnCancelListener;)V", "GetShowAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_Handler")]
		public virtual unsafe void ShowAlertDialog (string message, string positiveButtonTitle, global::Android.Content.IDialogInterfaceOnClickListener positiveButtonClickListener, string negativeButtonTitle, global::Android.Content.IDialogInterfaceOnClickListener negativeButtonClickListener, global::Android.Content.IDialogInterfaceOnCancelListener cancelListener)
		{
			// The message and both titles become new Java string local references, which this
			// method owns and frees in finally.
			IntPtr native_message = JNIEnv.NewString (message);
			IntPtr native_positiveButtonTitle = JNIEnv.NewString (positiveButtonTitle);
			IntPtr native_negativeButtonTitle = JNIEnv.NewString (negativeButtonTitle);
			try {
				// Slot order must match the JNI signature: message, positive title, positive
				// listener, negative title, negative listener, cancel listener.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [6];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_message);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_positiveButtonTitle);
				// Listeners are passed by their own existing handles and are not freed below; a
				// null listener becomes a null reference.
				__args [2] = new global::Java.Interop.JniArgumentValue ((positiveButtonClickListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) positiveButtonClickListener).Handle);
				__args [3] = new global::Java.Interop.JniArgumentValue (native_negativeButtonTitle);
				__args [4] = new global::Java.Interop.JniArgumentValue ((negativeButtonClickListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) negativeButtonClickListener).Handle);
				__args [5] = new global::Java.Interop.JniArgumentValue ((cancelListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cancelListener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("showAlertDialog.(Ljava/lang/String;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Landroid/content/DialogInterface$OnCancelListener;)V", this, __args);
			} finally {
				// Only the three strings created above are deleted, even if the Java call throws.
				JNIEnv.DeleteLocalRef (native_message);
				JNIEnv.DeleteLocalRef (native_positiveButtonTitle);
				JNIEnv.DeleteLocalRef (native_negativeButtonTitle);
			}
		}

		/// <summary>
		/// Builds a listener implementor whose close and error events report this fragment as their
		/// sender.
		/// </summary>
		private global::Net.Eldarel.Android.Vision.Onboarding.IOnboardingFragmentListenerImplementor __CreateIOnboardingFragmentListenerImplementor()
		{
			return new global::Net.Eldarel.Android.Vision.Onboarding.IOnboardingFragmentListenerImplementor(this);
		}
	}
}
