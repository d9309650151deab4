/*
 * Wraps a Java ViewPager page-change listener that is created around a preview listener. The pager
 * calls its three callbacks when scroll state changes, while a page scrolls, and when a page is
 * selected. Each callback has a cached delegate and a static n_ entry point, so Java calls reach
 * the managed virtual method and a subclass may override it. Managed calls go the other way, into
 * the Java implementation through _members. The constructor must run before the handler is handed
 * to a pager, since it creates the Java object that the pager will hold.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using static Android.Support.V4.View.ViewPager;

namespace Net.Eldarel.Android.Vision.Review.Multipage.Previews
{
    /// <summary>
    /// The type maps onto the existing Java class, and it implements the pager's
    /// IOnPageChangeListener so it can be registered with a ViewPager.
    /// </summary>
    [global::Android.Runtime.Register("net/eldarel/android/vision/review/multipage/previews/PreviewsPageChangeHandler", DoNotGenerateAcw=true)]
    public class PreviewsPageChangeHandler : global::Java.Lang.Object, global::Android.Support.V4.View.ViewPager.IOnPageChangeListener
    {
        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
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
        /// The runtime calls this to wrap an existing Java handler without creating a new one.
        /// </summary>
        protected PreviewsPageChangeHandler(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) {}

        /// <summary>
        /// This field holds the callback delegate for onPageScrollStateChanged, created once on
        /// first request.
        /// </summary>
        static Delegate cb_onPageScrollStateChanged_I;
#pragma warning disable 0169
        static Delegate GetOnPageScrollStateChanged_IHandler ()
        {
            if (cb_onPageScrollStateChanged_I == null)
                cb_onPageScrollStateChanged_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_OnPageScrollStateChanged_I);
            return cb_onPageScrollStateChanged_I;
        }

        /// <summary>
        /// Java calls this entry point and `this` stays owned by Java. It then forwards to the
        /// managed OnPageScrollStateChanged, which a subclass may override.
        /// </summary>
        static void n_OnPageScrollStateChanged_I (IntPtr jnienv, IntPtr native__this, int state)
        {
            global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewsPageChangeHandler __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewsPageChangeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnPageScrollStateChanged (state);
        }
#pragma warning restore 0169

        [global::Android.Runtime.Register ("onPageScrollStateChanged", "(I)V", "GetOnPageScrollStateChanged_IHandler")]
        public virtual unsafe void OnPageScrollStateChanged (int state)
        {
            var __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (state);
            // ViewPager reports states as 0 for idle, 1 for dragging and 2 for settling, and the
            // value is forwarded unchanged.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("onPageScrollStateChanged.(I)V", this, __args);
        }

        /// <summary>
        /// This field holds the callback delegate for onPageScrolled, built from a delegate type
        /// that matches the int, float, int parameters.
        /// </summary>
        static Delegate cb_onPageScrolled_IFI;
#pragma warning disable 0169
        static Delegate GetOnPageScrolled_IFIHandler ()
        {
            if (cb_onPageScrolled_IFI == null)
                cb_onPageScrolled_IFI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, float, int>) n_OnPageScrolled_IFI);
            return cb_onPageScrolled_IFI;
        }

        /// <summary>
        /// Java calls this entry point repeatedly while a page moves, and each call forwards the
        /// three values to the managed OnPageScrolled.
        /// </summary>
        static void n_OnPageScrolled_IFI (IntPtr jnienv, IntPtr native__this, int position, float positionOffset, int positionOffsetPixels)
        {
            global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewsPageChangeHandler __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewsPageChangeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnPageScrolled (position, positionOffset, positionOffsetPixels);
        }
#pragma warning restore 0169

        [global::Android.Runtime.Register ("onPageScrolled", "(IFI)V", "GetOnPageScrolled_IFIHandler")]
        public virtual unsafe void OnPageScrolled (int position, float positionOffset, int positionOffsetPixels)
        {
            var __args = stackalloc JniArgumentValue [3];
            __args [0] = new JniArgumentValue (position);
            // Together the arguments place the pager between two pages. For example, position 2
            // with offset 0.5 means it is halfway from page 2 toward page 3.
            __args [1] = new JniArgumentValue (positionOffset);
            __args [2] = new JniArgumentValue (positionOffsetPixels);
            // "(IFI)V" must match the argument order above: int, float, int, returning nothing.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("onPageScrolled.(IFI)V", this, __args);
        }

        /// <summary>
        /// This field holds the callback delegate for onPageSelected, created on first request.
        /// </summary>
        static Delegate cb_onPageSelected_I;
#pragma warning disable 0169
        static Delegate GetOnPageSelected_IHandler ()
        {
            if (cb_onPageSelected_I == null)
                cb_onPageSelected_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_OnPageSelected_I);
            return cb_onPageSelected_I;
        }

        /// <summary>
        /// The pager calls this once a new page becomes the selected one, and the index is
        /// forwarded to the managed OnPageSelected.
        /// </summary>
        static void n_OnPageSelected_I (IntPtr jnienv, IntPtr native__this, int position)
        {
            global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewsPageChangeHandler __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewsPageChangeHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnPageSelected (position);
        }
#pragma warning restore 0169

        [global::Android.Runtime.Register ("onPageSelected", "(I)V", "GetOnPageSelected_IHandler")]
        public virtual unsafe void OnPageSelected (int position)
        {
            var __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (position);
            // For a managed subclass, this calls the Java onPageSelected non-virtually, so an
            // override that calls base does not recurse.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("onPageSelected.(I)V", this, __args);
        }

        [global::Android.Runtime.Register (".ctor", "(Lnet/eldarel/android/vision/review/multipage/previews/PreviewsPageChangeListener;)V", "")]
        public unsafe PreviewsPageChangeHandler (global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.IPreviewsPageChangeListener listener) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero handle means Java already created the object and is attaching this peer,
            // so no second Java instance is made.
            if (((global::Java.Interop.IJavaPeerable)this).Handle != IntPtr.Zero)
                return;

            Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [1];
            // A null listener is sent as Java null. A non-null one must be a Java.Lang.Object, or
            // the cast throws InvalidCastException.
            __args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
            // Passing GetType lets a managed subclass be created from its own Java type instead of
            // this one.
            var __r = _members.InstanceMethods.StartCreateInstance ("(Lnet/eldarel/android/vision/review/multipage/previews/PreviewsPageChangeListener;)V", ((object) this).GetType (), __args);
            // The handle is set before the Java constructor finishes, so callbacks during
            // construction can find this managed peer.
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("(Lnet/eldarel/android/vision/review/multipage/previews/PreviewsPageChangeListener;)V", this, __args);
        }

        /// <summary>
        /// This table binds the Java class name to this type, and the constructor and all three
        /// callbacks use it.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/review/multipage/previews/PreviewsPageChangeHandler", typeof (PreviewsPageChangeHandler));
    }
}
