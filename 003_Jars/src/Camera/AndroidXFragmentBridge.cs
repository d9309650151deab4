/*
 * Lets managed code create a camera fragment and a frame-drawing view that live in Java, call
 * their Java methods, and receive Java's calls to those methods back in managed overrides. Each
 * Java method has two parts: a public virtual method that calls into Java, and a static n_
 * callback that finds the managed object for a raw handle and calls that virtual method. The
 * Get...Handler methods, named in the Register attributes, build each callback delegate on first
 * request and keep it in a static field that all instances share. Each class has one static
 * _members table that holds the Java class and resolves method ids from "name.signature" strings,
 * and every Java call in these classes goes through it. Java strings are created just before a
 * call and deleted in a finally block after it, while object arguments are passed as the handles
 * their wrappers already own.
 */
using System;
using System.Text;
using Android.Runtime;
using Android.Content;
using Android.App;
using Android.Views;
using Android.Util;
using AUtil = Android.Util;
using Java.Interop;
using Net.Eldarel.Android.Vision;

namespace Net.Eldarel.Android.Vision.Camera
{
    // Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.camera']/class[@name='CameraFragmentStandard']"
    [Register("net/eldarel/android/vision/camera/CameraFragmentStandard", DoNotGenerateAcw = true)]
    public class CameraFragmentStandard : global::Android.App.Fragment, global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentInterface, global::Net.Eldarel.Android.Vision.Internal.UI.IFragmentImplCallback
    {
        /// <summary>
        /// Raw JNI handle of the fragment's Java class, read from the shared _members table; it is
        /// the same value ThresholdClass returns.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Gives the runtime this class's own member table, so method ids are resolved against the
        /// fragment's Java class rather than only Fragment's members.
        /// </summary>
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// With ThresholdType, tells the runtime which Java class and managed type this wrapper
        /// stands for; both come from _members, so they cannot drift apart.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// The managed type registered in _members, which is typeof(CameraFragmentStandard) and not
        /// the runtime type of a subclass instance.
        /// </summary>
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps a Java object that already exists instead of creating one; transfer decides
        /// whether the wrapper takes over the incoming reference (TransferLocalRef) or leaves it
        /// with the caller (DoNotTransfer). The runtime uses this path when Java hands out an
        /// object that has no managed wrapper yet.
        /// </summary>
        protected CameraFragmentStandard(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Holds the callback delegate for hideActivityIndicatorAndEnableInteraction; it is null
        /// until the handler getter first runs, then shared by every instance.
        /// </summary>
        static Delegate cb_hideActivityIndicatorAndEnableInteraction;
#pragma warning disable 0169
        /// <summary>
        /// Named by the Register attribute on HideActivityIndicatorAndEnableInteraction; the
        /// runtime asks for it when wiring a managed override, and the null check means the
        /// delegate is built once and then reused.
        /// </summary>
        static Delegate GetHideActivityIndicatorAndEnableInteractionHandler()
        {
            if (cb_hideActivityIndicatorAndEnableInteraction == null)
                cb_hideActivityIndicatorAndEnableInteraction = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_HideActivityIndicatorAndEnableInteraction);
            return cb_hideActivityIndicatorAndEnableInteraction;
        }

        /// <summary>
        /// Java calls this for a fragment whose method is overridden in managed code: native__this
        /// is mapped to its managed wrapper without taking over the reference, and the virtual call
        /// then runs the override.
        /// </summary>
        static void n_HideActivityIndicatorAndEnableInteraction(IntPtr jnienv, IntPtr native__this)
        {
            global::Net.Eldarel.Android.Vision.Camera.CameraFragmentStandard __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.CameraFragmentStandard>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.HideActivityIndicatorAndEnableInteraction();
        }
#pragma warning restore 0169

        /// <summary>
        /// Delegate cache for the obsolete hideCameraTriggerButton; the same lazy build applies, so
        /// an override of that method is still reachable from Java.
        /// </summary>
        static Delegate cb_hideCameraTriggerButton;
#pragma warning disable 0169
        /// <summary>
        /// Built on first request and kept in cb_hideCameraTriggerButton; later calls return the
        /// stored delegate.
        /// </summary>
        [Obsolete]
        static Delegate GetHideCameraTriggerButtonHandler()
        {
            if (cb_hideCameraTriggerButton == null)
                cb_hideCameraTriggerButton = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_HideCameraTriggerButton);
            return cb_hideCameraTriggerButton;
        }

        /// <summary>
        /// Resolves the fragment from its Java handle and runs the managed HideCameraTriggerButton,
        /// override or not.
        /// </summary>
        [Obsolete]
        static void n_HideCameraTriggerButton(IntPtr jnienv, IntPtr native__this)
        {
            global::Net.Eldarel.Android.Vision.Camera.CameraFragmentStandard __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.CameraFragmentStandard>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.HideCameraTriggerButton();
        }
#pragma warning restore 0169

        /// <summary>
        /// Delegate cache for the obsolete hideDocumentCornerGuides callback.
        /// </summary>
        static Delegate cb_hideDocumentCornerGuides;
#pragma warning disable 0169
        /// <summary>
        /// Lazily creates the wrapper around n_HideDocumentCornerGuides; the Action&lt;IntPtr,
        /// IntPtr&gt; shape is the JNI environment plus the target object, as the Java method takes
        /// no arguments.
        /// </summary>
        [Obsolete]
        static Delegate GetHideDocumentCornerGuidesHandler()
        {
            if (cb_hideDocumentCornerGuides == null)
                cb_hideDocumentCornerGuides = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_HideDocumentCornerGuides);
            return cb_hideDocumentCornerGuides;
        }

        /// <summary>
        /// Maps native__this to the managed fragment, borrowing the reference, and calls
        /// HideDocumentCornerGuides on it.
        /// </summary>
        [Obsolete]
        static void n_HideDocumentCornerGuides(IntPtr jnienv, IntPtr native__this)
        {
            global::Net.Eldarel.Android.Vision.Camera.CameraFragmentStandard __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.CameraFragmentStandard>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.HideDocumentCornerGuides();
        }
#pragma warning restore 0169

        /// <summary>
        /// Delegate cache for hideInterface.
        /// </summary>
        static Delegate cb_hideInterface;
#pragma warning disable 0169
        /// <summary>
        /// Returns the cached hideInterface callback and creates it only when the field is still
        /// null.
        /// </summary>
        static Delegate GetHideInterfaceHandler()
        {
            if (cb_hideInterface == null)
                cb_hideInterface = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_HideInterface);
            return cb_hideInterface;
        }

        /// <summary>
        /// Callback for hideInterface: borrows the Java handle to find the managed fragment and
        /// forwards the call.
        /// </summary>
        static void n_HideInterface(IntPtr jnienv, IntPtr native__this)
        {
            global::Net.Eldarel.Android.Vision.Camera.CameraFragmentStandard __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.CameraFragmentStandard>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.HideInterface();
        }
#pragma warning restore 0169

        /// <summary>
        /// Delegate cache for setListener; the field name carries the Java parameter type so
        /// overloads with other signatures would get their own fields.
        /// </summary>
        static Delegate cb_setListener_Lnet_eldarel_android_vision_camera_CameraFragmentListener_;
#pragma warning disable 0169
        /// <summary>
        /// The delegate shape has three IntPtr parameters: the JNI environment, the fragment and
        /// the listener handle.
        /// </summary>
        static Delegate GetSetListener_Lnet_eldarel_android_vision_camera_CameraFragmentListener_Handler()
        {
            if (cb_setListener_Lnet_eldarel_android_vision_camera_CameraFragmentListener_ == null)
                cb_setListener_Lnet_eldarel_android_vision_camera_CameraFragmentListener_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_SetListener_Lnet_eldarel_android_vision_camera_CameraFragmentListener_);
            return cb_setListener_Lnet_eldarel_android_vision_camera_CameraFragmentListener_;
        }

        /// <summary>
        /// Both handles belong to the Java caller, so each is resolved with DoNotTransfer and the
        /// managed side takes over neither.
        /// </summary>
        static void n_SetListener_Lnet_eldarel_android_vision_camera_CameraFragmentListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
        {
            global::Net.Eldarel.Android.Vision.Camera.CameraFragmentStandard __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.CameraFragmentStandard>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The listener comes back as the managed ICameraFragmentListener interface, whether it
            // is implemented in managed code or wraps a Java object.
            global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentListener listener = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentListener>(native_listener, JniHandleOwnership.DoNotTransfer);
            __this.SetListener(listener);
        }
#pragma warning restore 0169

        /// <summary>
        /// Delegate cache for showActivityIndicatorAndDisableInteraction.
        /// </summary>
        static Delegate cb_showActivityIndicatorAndDisableInteraction;
#pragma warning disable 0169
        /// <summary>
        /// Lazily builds and stores the two-handle callback for
        /// showActivityIndicatorAndDisableInteraction.
        /// </summary>
        static Delegate GetShowActivityIndicatorAndDisableInteractionHandler()
        {
            if (cb_showActivityIndicatorAndDisableInteraction == null)
                cb_showActivityIndicatorAndDisableInteraction = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_ShowActivityIndicatorAndDisableInteraction);
            return cb_showActivityIndicatorAndDisableInteraction;
        }

        /// <summary>
        /// Resolves the fragment from Java and calls its
        /// ShowActivityIndicatorAndDisableInteraction, so a managed override handles the Java call.
        /// </summary>
        static void n_ShowActivityIndicatorAndDisableInteraction(IntPtr jnienv, IntPtr native__this)
        {
            global::Net.Eldarel.Android.Vision.Camera.CameraFragmentStandard __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.CameraFragmentStandard>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.ShowActivityIndicatorAndDisableInteraction();
        }
#pragma warning restore 0169

        /// <summary>
        /// Delegate cache for the six-argument showAlertDialog; its name spells out the full Java
        /// signature.
        /// </summary>
        static Delegate cb_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_;
#pragma warning disable 0169
        /// <summary>
        /// The delegate takes eight IntPtr values: the environment, the fragment, then one handle
        /// for each of the six Java arguments in declaration order.
        /// </summary>
        static Delegate GetShowAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_Handler()
        {
            if (cb_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_ == null)
                cb_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>)n_ShowAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_);
            return cb_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_;
        }

        /// <summary>
        /// Converts three Java strings to managed strings and three listener handles to managed
        /// interfaces, all borrowed, then passes them in the same order to ShowAlertDialog.
        /// </summary>
        static void n_ShowAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_(IntPtr jnienv, IntPtr native__this, IntPtr native_message, IntPtr native_positiveButtonTitle, IntPtr native_positiveButtonClickListener, IntPtr native_negativeButtonTitle, IntPtr native_negativeButtonClickListener, IntPtr native_cancelListener)
        {
            global::Net.Eldarel.Android.Vision.Camera.CameraFragmentStandard __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.CameraFragmentStandard>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string message = global::Android.Runtime.JNIEnv.GetString(native_message, JniHandleOwnership.DoNotTransfer);
            string positiveButtonTitle = global::Android.Runtime.JNIEnv.GetString(native_positiveButtonTitle, JniHandleOwnership.DoNotTransfer);
            global::Android.Content.IDialogInterfaceOnClickListener positiveButtonClickListener = global::Java.Lang.Object.GetObject<global::Android.Content.IDialogInterfaceOnClickListener>(native_positiveButtonClickListener, JniHandleOwnership.DoNotTransfer);
            string negativeButtonTitle = global::Android.Runtime.JNIEnv.GetString(native_negativeButtonTitle, JniHandleOwnership.DoNotTransfer);
            global::Android.Content.IDialogInterfaceOnClickListener negativeButtonClickListener = global::Java.Lang.Object.GetObject<global::Android.Content.IDialogInterfaceOnClickListener>(native_negativeButtonClickListener, JniHandleOwnership.DoNotTransfer);
            global::Android.Content.IDialogInterfaceOnCancelListener cancelListener = global::Java.Lang.Object.GetObject<global::Android.Content.IDialogInterfaceOnCancelListener>(native_cancelListener, JniHandleOwnership.DoNotTransfer);
            __this.ShowAlertDialog(message, positiveButtonTitle, positiveButtonClickListener, negativeButtonTitle, negativeButtonClickListener, cancelListener);
        }
#pragma warning restore 0169

        /// <summary>
        /// Delegate cache for the obsolete showCameraTriggerButton.
        /// </summary>
        static Delegate cb_showCameraTriggerButton;
#pragma warning disable 0169
        /// <summary>
        /// Creates the showCameraTriggerButton callback once and returns the stored one after that.
        /// </summary>
        [Obsolete]
        static Delegate GetShowCameraTriggerButtonHandler()
        {
            if (cb_showCameraTriggerButton == null)
                cb_showCameraTriggerButton = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_ShowCameraTriggerButton);
            return cb_showCameraTriggerButton;
        }

        /// <summary>
        /// Forwards Java's showCameraTriggerButton call to the managed fragment found from
        /// native__this.
        /// </summary>
        [Obsolete]
        static void n_ShowCameraTriggerButton(IntPtr jnienv, IntPtr native__this)
        {
            global::Net.Eldarel.Android.Vision.Camera.CameraFragmentStandard __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.CameraFragmentStandard>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.ShowCameraTriggerButton();
        }
#pragma warning restore 0169

        /// <summary>
        /// Delegate cache for the obsolete showDocumentCornerGuides.
        /// </summary>
        static Delegate cb_showDocumentCornerGuides;
#pragma warning disable 0169
        /// <summary>
        /// Lazily wraps n_ShowDocumentCornerGuides for JNI registration.
        /// </summary>
        [Obsolete]
        static Delegate GetShowDocumentCornerGuidesHandler()
        {
            if (cb_showDocumentCornerGuides == null)
                cb_showDocumentCornerGuides = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_ShowDocumentCornerGuides);
            return cb_showDocumentCornerGuides;
        }

        /// <summary>
        /// Resolves the managed fragment without taking over the reference and calls
        /// ShowDocumentCornerGuides.
        /// </summary>
        [Obsolete]
        static void n_ShowDocumentCornerGuides(IntPtr jnienv, IntPtr native__this)
        {
            global::Net.Eldarel.Android.Vision.Camera.CameraFragmentStandard __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.CameraFragmentStandard>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.ShowDocumentCornerGuides();
        }
#pragma warning restore 0169

        static Delegate cb_showError_Ljava_lang_String_I;
#pragma warning disable 0169
        /// <summary>
        /// The delegate shape ends in int instead of IntPtr because duration crosses JNI as a plain
        /// value, not an object handle.
        /// </summary>
        static Delegate GetShowError_Ljava_lang_String_IHandler()
        {
            if (cb_showError_Ljava_lang_String_I == null)
                cb_showError_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr, int>)n_ShowError_Ljava_lang_String_I);
            return cb_showError_Ljava_lang_String_I;
        }

        /// <summary>
        /// Only the message needs converting; duration arrives as an int and is passed through
        /// unchanged.
        /// </summary>
        static void n_ShowError_Ljava_lang_String_I(IntPtr jnienv, IntPtr native__this, IntPtr native_message, int duration)
        {
            global::Net.Eldarel.Android.Vision.Camera.CameraFragmentStandard __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.CameraFragmentStandard>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string message = global::Android.Runtime.JNIEnv.GetString(native_message, JniHandleOwnership.DoNotTransfer);
            __this.ShowError(message, duration);
        }
#pragma warning restore 0169

        /// <summary>
        /// Delegate cache for showInterface.
        /// </summary>
        static Delegate cb_showInterface;
#pragma warning disable 0169
        /// <summary>
        /// Returns the showInterface callback, building it the first time.
        /// </summary>
        static Delegate GetShowInterfaceHandler()
        {
            if (cb_showInterface == null)
                cb_showInterface = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr>)n_ShowInterface);
            return cb_showInterface;
        }

        /// <summary>
        /// Java's showInterface call lands here and is forwarded to the managed fragment's virtual
        /// ShowInterface.
        /// </summary>
        static void n_ShowInterface(IntPtr jnienv, IntPtr native__this)
        {
            global::Net.Eldarel.Android.Vision.Camera.CameraFragmentStandard __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.CameraFragmentStandard>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.ShowInterface();
        }
#pragma warning restore 0169

        /// <summary>
        /// Creates an ICameraFragmentListenerImplementor with this fragment as its constructor
        /// argument.
        /// </summary>
        ICameraFragmentListenerImplementor __CreateICameraFragmentListenerImplementor()
        {
            return new ICameraFragmentListenerImplementor(this);
        }

        /// <summary>
        /// Shared member table for the fragment, keyed by the slash-separated JNI class name; every
        /// method id below is resolved through it using strings such as
        /// "showError.(Ljava/lang/String;I)V".
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("net/eldarel/android/vision/camera/CameraFragmentStandard", typeof(CameraFragmentStandard));

        /// <summary>
        /// Explicit implementation of IFragmentImplCallback.Activity: returns the Fragment base
        /// class's Activity, so the fragment and code that uses it through the interface see the
        /// same Activity object.
        /// </summary>
        global::Android.App.Activity global::Net.Eldarel.Android.Vision.Internal.UI.IFragmentImplCallback.Activity
        {
            get
            {
                return base.Activity;
            }
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.vision.camera']/class[@name='CameraFragmentStandard']/constructor[@name='CameraFragmentStandard' and count(parameter)=0]"
        [Register(".ctor", "()V", "")]
        public unsafe CameraFragmentStandard() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle is already set when the runtime builds this wrapper for a Java object that
            // exists; returning here keeps a second Java instance from being created.
            if (Handle != IntPtr.Zero)
                return;

            try {
                // Allocates the Java object for the no-argument "()V" constructor; GetType() is
                // passed instead of the declared type so a managed subclass is created as its own
                // matching Java class.
                JniObjectReference __r = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
                // The new local reference becomes this wrapper's handle before the Java
                // constructor runs, so callbacks made during construction can already find the
                // managed object.
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                // Runs the Java constructor on the allocated object; Start, SetHandle and Finish
                // must happen in this order.
                _members.InstanceMethods.FinishCreateInstance("()V", this, null);
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.camera']/class[@name='CameraFragmentStandard']/method[@name='createInstance' and count(parameter)=0]"
        [Register("createInstance", "()Lnet/eldarel/android/vision/camera/CameraFragmentStandard;", "")]
        public static unsafe global::Net.Eldarel.Android.Vision.Camera.CameraFragmentStandard CreateInstance()
        {
            // The id is the Java method name, a dot, then the JNI signature; the static method
            // table resolves it to a method id.
            const string __id = "createInstance.()Lnet/eldarel/android/vision/camera/CameraFragmentStandard;";
            try {
                // Calls the Java static factory with no arguments and gets back a local reference
                // to the new fragment.
                var __rm = _members.StaticMethods.InvokeObjectMethod(__id, null);
                // TransferLocalRef hands that local reference to the returned wrapper, so the
                // caller does not delete it.
                return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.CameraFragmentStandard>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.camera']/class[@name='CameraFragmentStandard']/method[@name='createInstance' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.EldarelVisionFeatureConfiguration']]"
        [Register("createInstance", "(Lnet/eldarel/android/vision/EldarelVisionFeatureConfiguration;)Lnet/eldarel/android/vision/camera/CameraFragmentStandard;", "")]
        public static unsafe global::Net.Eldarel.Android.Vision.Camera.CameraFragmentStandard CreateInstance(global::Net.Eldarel.Android.Vision.EldarelVisionFeatureConfiguration eldarelVisionFeatureConfiguration)
        {
            // Same factory, this time taking a feature configuration, so the id carries the longer
            // signature.
            const string __id = "createInstance.(Lnet/eldarel/android/vision/EldarelVisionFeatureConfiguration;)Lnet/eldarel/android/vision/camera/CameraFragmentStandard;";
            try {
                // One argument slot on the stack, holding the configuration's handle.
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null configuration is passed as IntPtr.Zero, so Java receives null; otherwise
                // the existing wrapper's handle is passed and no new reference is made.
                __args [0] = new JniArgumentValue (eldarelVisionFeatureConfiguration is null ? IntPtr.Zero : ((global::Java.Lang.Object) eldarelVisionFeatureConfiguration).Handle);
                var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
                // As in the parameterless factory, the returned local reference is transferred to
                // the wrapper.
                return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.CameraFragmentStandard>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.camera']/class[@name='CameraFragmentStandard']/method[@name='hideActivityIndicatorAndEnableInteraction' and count(parameter)=0]"
        [Register("hideActivityIndicatorAndEnableInteraction", "()V", "GetHideActivityIndicatorAndEnableInteractionHandler")]
        public virtual unsafe void HideActivityIndicatorAndEnableInteraction()
        {
            // Passing null as the argument list matches the empty "()V" signature; the id is
            // resolved through _members and the method is called on this object's Java handle.
            const string __id = "hideActivityIndicatorAndEnableInteraction.()V";
            try {
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, null);
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.camera']/class[@name='CameraFragmentStandard']/method[@name='hideCameraTriggerButton' and count(parameter)=0]"
        [ObsoleteAttribute("deprecated")]
        [Register("hideCameraTriggerButton", "()V", "GetHideCameraTriggerButtonHandler")]
        public virtual unsafe void HideCameraTriggerButton()
        {
            // Calls the Java hideCameraTriggerButton the same way; the Obsolete attribute marks it
            // for managed callers but does not change the call.
            const string __id = "hideCameraTriggerButton.()V";
            try {
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, null);
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.camera']/class[@name='CameraFragmentStandard']/method[@name='hideDocumentCornerGuides' and count(parameter)=0]"
        [ObsoleteAttribute("deprecated")]
        [Register("hideDocumentCornerGuides", "()V", "GetHideDocumentCornerGuidesHandler")]
        public virtual unsafe void HideDocumentCornerGuides()
        {
            // Calls hideDocumentCornerGuides on the Java object with no arguments.
            const string __id = "hideDocumentCornerGuides.()V";
            try {
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, null);
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.camera']/class[@name='CameraFragmentStandard']/method[@name='hideInterface' and count(parameter)=0]"
        [Register("hideInterface", "()V", "GetHideInterfaceHandler")]
        public virtual unsafe void HideInterface()
        {
            // Calls hideInterface on the Java object with no arguments.
            const string __id = "hideInterface.()V";
            try {
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, null);
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.camera']/class[@name='CameraFragmentStandard']/method[@name='setListener' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.camera.CameraFragmentListener']]"
        [Register("setListener", "(Lnet/eldarel/android/vision/camera/CameraFragmentListener;)V", "GetSetListener_Lnet_eldarel_android_vision_camera_CameraFragmentListener_Handler")]
        public virtual unsafe void SetListener(global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentListener listener)
        {
            // The id includes the Java listener type, so the managed ICameraFragmentListener is
            // matched to CameraFragmentListener on the Java side.
            const string __id = "setListener.(Lnet/eldarel/android/vision/camera/CameraFragmentListener;)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null listener, and any listener that is not a Java.Lang.Object, becomes
                // IntPtr.Zero, so Java receives null in both cases.
                __args [0] = new JniArgumentValue ((listener as global::Java.Lang.Object) == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.camera']/class[@name='CameraFragmentStandard']/method[@name='showActivityIndicatorAndDisableInteraction' and count(parameter)=0]"
        [Register("showActivityIndicatorAndDisableInteraction", "()V", "GetShowActivityIndicatorAndDisableInteractionHandler")]
        public virtual unsafe void ShowActivityIndicatorAndDisableInteraction()
        {
            // Calls showActivityIndicatorAndDisableInteraction on the Java object with no
            // arguments.
            const string __id = "showActivityIndicatorAndDisableInteraction.()V";
            try {
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, null);
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.camera']/class[@name='CameraFragmentStandard']/method[@name='showAlertDialog' and count(parameter)=6 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='android.content.DialogInterface.OnClickListener'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='android.content.DialogInterface.OnClickListener'] and parameter[6][@type='android.content.DialogInterface.OnCancelListener']]"
        [Register("showAlertDialog", "(Ljava/lang/String;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Landroid/content/DialogInterface$OnCancelListener;)V", "GetShowAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_Handler")]
        public virtual unsafe void ShowAlertDialog(string message, string positiveButtonTitle, global::Android.Content.IDialogInterfaceOnClickListener positiveButtonClickListener, string negativeButtonTitle, global::Android.Content.IDialogInterfaceOnClickListener negativeButtonClickListener, global::Android.Content.IDialogInterfaceOnCancelListener cancelListener)
        {
            // The id lists all six parameter types in order; it must match the Java method exactly
            // or the lookup finds no method.
            const string __id = "showAlertDialog.(Ljava/lang/String;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Landroid/content/DialogInterface$OnCancelListener;)V";
            // The three Java strings are created before the try so that the finally block can
            // delete all three even if the Java call throws.
            IntPtr native_message = global::Android.Runtime.JNIEnv.NewString (message);
            IntPtr native_positiveButtonTitle = global::Android.Runtime.JNIEnv.NewString (positiveButtonTitle);
            IntPtr native_negativeButtonTitle = global::Android.Runtime.JNIEnv.NewString (negativeButtonTitle);
            try {
                // Six slots in signature order: 0 message, 1 positive title, 2 positive listener,
                // 3 negative title, 4 negative listener, 5 cancel listener; swapping two would
                // pass a string where Java expects a listener.
                JniArgumentValue* __args = stackalloc JniArgumentValue [6];
                __args [0] = new JniArgumentValue (native_message);
                __args [1] = new JniArgumentValue (native_positiveButtonTitle);
                // Listener handles are borrowed from their existing wrappers and a null listener
                // becomes a zero handle, so these are not deleted afterwards, unlike the strings.
                __args [2] = new JniArgumentValue (positiveButtonClickListener is null ? IntPtr.Zero : ((global::Java.Lang.Object) positiveButtonClickListener).Handle);
                __args [3] = new JniArgumentValue (native_negativeButtonTitle);
                __args [4] = new JniArgumentValue (negativeButtonClickListener is null ? IntPtr.Zero : ((global::Java.Lang.Object) negativeButtonClickListener).Handle);
                __args [5] = new JniArgumentValue (cancelListener is null ? IntPtr.Zero : ((global::Java.Lang.Object) cancelListener).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            } finally {
                // Deleting the string local references keeps them from piling up in the JNI local
                // reference table when managed code calls this repeatedly without returning to
                // Java.
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_message);
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_positiveButtonTitle);
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_negativeButtonTitle);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.camera']/class[@name='CameraFragmentStandard']/method[@name='showCameraTriggerButton' and count(parameter)=0]"
        [ObsoleteAttribute("deprecated")]
        [Register("showCameraTriggerButton", "()V", "GetShowCameraTriggerButtonHandler")]
        public virtual unsafe void ShowCameraTriggerButton()
        {
            // Calls showCameraTriggerButton on the Java object; obsolete for managed callers, same
            // call path.
            const string __id = "showCameraTriggerButton.()V";
            try {
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, null);
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.camera']/class[@name='CameraFragmentStandard']/method[@name='showDocumentCornerGuides' and count(parameter)=0]"
        [ObsoleteAttribute("deprecated")]
        [Register("showDocumentCornerGuides", "()V", "GetShowDocumentCornerGuidesHandler")]
        public virtual unsafe void ShowDocumentCornerGuides()
        {
            // Calls showDocumentCornerGuides on the Java object with no arguments.
            const string __id = "showDocumentCornerGuides.()V";
            try {
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, null);
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.camera']/class[@name='CameraFragmentStandard']/method[@name='showError' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
        [Register("showError", "(Ljava/lang/String;I)V", "GetShowError_Ljava_lang_String_IHandler")]
        public virtual unsafe void ShowError(string message, int duration)
        {
            // The id ends in "I)V": a String and an int argument, no return value.
            const string __id = "showError.(Ljava/lang/String;I)V";
            // Creates the Java string before the try so the finally block always deletes it.
            IntPtr native_message = global::Android.Runtime.JNIEnv.NewString (message);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (native_message);
                // Passed unchanged as a 32-bit JNI int; this code does not check its range.
                __args [1] = new JniArgumentValue (duration);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            } finally {
                // Releases the message's local reference whether or not the Java call threw.
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_message);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.camera']/class[@name='CameraFragmentStandard']/method[@name='showInterface' and count(parameter)=0]"
        [Register("showInterface", "()V", "GetShowInterfaceHandler")]
        public virtual unsafe void ShowInterface()
        {
            // Calls showInterface on the Java object with no arguments.
            const string __id = "showInterface.()V";
            try {
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, null);
            } finally {
            }
        }
    }

    // Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.camera']/class[@name='FrameView']"
    [Register("net/eldarel/android/vision/camera/FrameView", DoNotGenerateAcw = true)]
    public class FrameView : global::Android.Views.View
    {
        /// <summary>
        /// FrameView wraps a Java View in the same way the fragment above does, with its own
        /// _members table naming a different Java class; this is that class's raw handle.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Member table that FrameView's own calls resolve against.
        /// </summary>
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// Java class handle for this wrapper, taken from _members like class_ref.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Managed type registered for this wrapper, typeof(FrameView).
        /// </summary>
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java FrameView; transfer decides whether the incoming reference is
        /// taken over or borrowed.
        /// </summary>
        protected FrameView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Delegate cache for setLineLength(int), null until first requested.
        /// </summary>
        static Delegate cb_setLineLength_I;
#pragma warning disable 0169
        /// <summary>
        /// Lazily builds the callback; its shape carries the int dp value after the environment and
        /// object handles.
        /// </summary>
        static Delegate GetSetLineLength_IHandler()
        {
            if (cb_setLineLength_I == null)
                cb_setLineLength_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int>)n_SetLineLength_I);
            return cb_setLineLength_I;
        }

        /// <summary>
        /// Java's setLineLength call resolves the managed view from native__this and passes dp
        /// through unchanged to the virtual SetLineLength.
        /// </summary>
        static void n_SetLineLength_I(IntPtr jnienv, IntPtr native__this, int dp)
        {
            global::Net.Eldarel.Android.Vision.Camera.FrameView __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.FrameView>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.SetLineLength(dp);
        }
#pragma warning restore 0169

        /// <summary>
        /// Shared member table for FrameView, keyed by its JNI class name and used by both
        /// constructors and SetLineLength.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("net/eldarel/android/vision/camera/FrameView", typeof(FrameView));

        // Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.vision.camera']/class[@name='FrameView']/constructor[@name='FrameView' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
        [Register(".ctor", "(Landroid/content/Context;)V", "")]
        public unsafe FrameView(global::Android.Content.Context context) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Skips creation when the runtime has already attached a Java object to this wrapper.
            if (Handle != IntPtr.Zero)
                return;

            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null context is sent as IntPtr.Zero; otherwise the context wrapper's own
                // handle is borrowed for the call.
                __args [0] = new JniArgumentValue (context is null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
                // Allocates the Java view for the one-argument Context constructor, using the
                // runtime type so subclasses map to their own Java class.
                JniObjectReference __r = _members.InstanceMethods.StartCreateInstance("(Landroid/content/Context;)V", GetType(), __args);
                // The handle is set before FinishCreateInstance so the Java constructor can call
                // back into this managed object.
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                // Runs the Java constructor with the same argument array that was used for
                // allocation.
                _members.InstanceMethods.FinishCreateInstance("(Landroid/content/Context;)V", this, __args);
            } finally {
            }
        }


        // Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.vision.camera']/class[@name='FrameView']/constructor[@name='FrameView' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet']]"
        [Register(".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
        public unsafe FrameView(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Same early return as the one-argument constructor, for the Context-plus-AttributeSet
            // form used when a view is inflated from layout attributes.
            if (Handle != IntPtr.Zero)
                return;

            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue (context is null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
                // A null attribute set is passed as a zero handle, so Java receives null.
                __args [1] = new JniArgumentValue (attrs is null ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
                // The "(Landroid/content/Context;Landroid/util/AttributeSet;)V" signature selects
                // the two-argument Java constructor; the argument order must match it.
                JniObjectReference __r = _members.InstanceMethods.StartCreateInstance("(Landroid/content/Context;Landroid/util/AttributeSet;)V", GetType(), __args);
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                // Completes construction with both arguments once the handle is in place.
                _members.InstanceMethods.FinishCreateInstance("(Landroid/content/Context;Landroid/util/AttributeSet;)V", this, __args);
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.camera']/class[@name='FrameView']/method[@name='setLineLength' and count(parameter)=1 and parameter[1][@type='int']]"
        [Register("setLineLength", "(I)V", "GetSetLineLength_IHandler")]
        public virtual unsafe void SetLineLength(int dp)
        {
            // The id "setLineLength.(I)V" selects the single-int overload of the Java method.
            const string __id = "setLineLength.(I)V";
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // dp is passed as a JNI int without conversion; for example 24 reaches Java as 24,
                // and no unit scaling happens here.
                __args [0] = new JniArgumentValue (dp);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            } finally {
            }
        }
    }
}
