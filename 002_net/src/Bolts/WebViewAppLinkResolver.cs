/*
 * Wraps the existing Java class bolts/WebViewAppLinkResolver, so C# can construct it from a
 * Context and call getAppLinkFromUrlInBackground. Java can also call managed overrides of that
 * method. The static _members caches the JNI class and method lookups that every member uses.
 * Managed calls go through GetAppLinkFromUrlInBackground, which invokes the Java method virtually.
 * Calls coming from Java go through the connector, which builds a delegate once, and then through
 * n_GetAppLinkFromUrlInBackground, which turns the raw handles into managed objects before calling
 * the same virtual method.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Bolts
{
    /// <summary>
    /// DoNotGenerateAcw stops a Java wrapper class from being generated, because the named Java
    /// class is bound as it already exists.
    /// </summary>
    [Register("bolts/WebViewAppLinkResolver", DoNotGenerateAcw = true)]
    public class WebViewAppLinkResolver : Java.Lang.Object, IAppLinkResolver, IJavaObject, IDisposable, IJavaPeerable
    {
        /// <summary>
        /// Shared by all instances, this resolves the JNI class and method IDs by the Java class
        /// name.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("bolts/WebViewAppLinkResolver", typeof(WebViewAppLinkResolver));

        /// <summary>
        /// Filled on the first connector request and reused after that.
        /// </summary>
        static Delegate cb_getAppLinkFromUrlInBackground_Landroid_net_Uri_;

        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// This property and ThresholdType report the Java class and managed type this binding is
        /// declared for, which can differ from the actual type of a managed subclass.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java object handle; transfer says whether this peer takes over the
        /// reference.
        /// </summary>
        protected WebViewAppLinkResolver(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        [Register(".ctor", "(Landroid/content/Context;)V", "")]
        public unsafe WebViewAppLinkResolver(Android.Content.Context context) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string __id = "(Landroid/content/Context;)V";

            // When a handle is already attached, this skips creating a second Java object, so each
            // managed object has a single Java peer.
            if (Handle != IntPtr.Zero)
                return;

            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            // A null context is passed to Java as a null reference.
            __args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : ((Java.Lang.Object)context).Handle);
            // Passing GetType() lets a managed subclass be created as its own Java type instead of
            // the base class.
            JniObjectReference __r = _members.InstanceMethods.StartCreateInstance(__id, GetType(), __args);
            // Takes over the returned local reference as this object's handle.
            SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            // Must run after SetHandle, and completes construction with the same signature and
            // arguments.
            _members.InstanceMethods.FinishCreateInstance(__id, this, __args);
        }

        static Delegate GetGetAppLinkFromUrlInBackground_Landroid_net_Uri_Handler()
        {
            if (cb_getAppLinkFromUrlInBackground_Landroid_net_Uri_ == null)
                cb_getAppLinkFromUrlInBackground_Landroid_net_Uri_ = JNINativeWrapper.CreateDelegate(new Func<IntPtr, IntPtr, IntPtr, IntPtr>(n_GetAppLinkFromUrlInBackground_Landroid_net_Uri_));
            return cb_getAppLinkFromUrlInBackground_Landroid_net_Uri_;
        }

        static IntPtr n_GetAppLinkFromUrlInBackground_Landroid_net_Uri_(IntPtr jnienv, IntPtr native__this, IntPtr native_url)
        {
            // DoNotTransfer leaves ownership of the incoming references with the Java caller.
            WebViewAppLinkResolver __this = Java.Lang.Object.GetObject<WebViewAppLinkResolver>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            Android.Net.Uri url = Java.Lang.Object.GetObject<Android.Net.Uri>(native_url, JniHandleOwnership.DoNotTransfer);
            // The returned Task is converted to a new local reference, which Java receives as the
            // method result.
            return JNIEnv.ToLocalJniHandle(__this.GetAppLinkFromUrlInBackground(url));
        }

        /** Resolves an App Link back to the app for the url provided. */
        [Register("getAppLinkFromUrlInBackground", "(Landroid/net/Uri;)Lbolts/Task;", "GetGetAppLinkFromUrlInBackground_Landroid_net_Uri_Handler")]
        public virtual unsafe Task GetAppLinkFromUrlInBackground(Android.Net.Uri url)
        {
            const string __id = "getAppLinkFromUrlInBackground.(Landroid/net/Uri;)Lbolts/Task;";
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue((url == null) ? IntPtr.Zero : ((Java.Lang.Object)url).Handle);
            // Virtual dispatch reaches any Java override, and TransferLocalRef hands the returned
            // reference to the Task wrapper.
            return Java.Lang.Object.GetObject<Task>(_members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args).Handle, JniHandleOwnership.TransferLocalRef);
        }
    }
}
