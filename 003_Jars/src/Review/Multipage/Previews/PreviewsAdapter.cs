/*
 * Wraps a Java pager adapter for reviewing a multi-page image document. The public constructor
 * creates the Java object from a fragment manager, the document and a listener. Count and GetItem
 * report and supply the page fragments, and RotateImageInCurrentItemBy forwards a rotation request
 * with the pager. Each overridable method has a cached delegate and a static n_ entry point, so
 * Java calls reach managed overrides. Managed calls reach Java through the shared _members table.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using Android.Content;
using Android.Support.V7.App;
using Android.Support.V4.View;
using Android.Support.V4.App;
using static Android.Support.V4.View.ViewPager;
using Android.Views;
using Net.Eldarel.Android.Vision.Document;
using static Android.Views.View;

namespace Net.Eldarel.Android.Vision.Review.Multipage.Previews
{
    /// <summary>
    /// The type maps onto the existing Java adapter class, and its Java base is the support
    /// library's FragmentStatePagerAdapter.
    /// </summary>
    [global::Android.Runtime.Register("net/eldarel/android/vision/review/multipage/previews/PreviewsAdapter", DoNotGenerateAcw=true)]
    public class PreviewsAdapter : global::Android.Support.V4.App.FragmentStatePagerAdapter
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
        /// The runtime calls this to wrap a Java adapter that already exists, instead of creating a
        /// new one.
        /// </summary>
        protected PreviewsAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// The descriptor lists the Java parameter types in order: fragment manager, multi-page
        /// document, then listener. The argument array below must follow that order.
        /// </summary>
        [global::Android.Runtime.Register (".ctor", "(Landroid/support/v4/app/FragmentManager;Lnet/eldarel/android/vision/document/ImageMultiPageDocument;Lnet/eldarel/android/vision/review/multipage/previews/PreviewsAdapterListener;)V", "")]
        public unsafe PreviewsAdapter (global::Android.Support.V4.App.FragmentManager fm, global::Net.Eldarel.Android.Vision.Document.ImageMultiPageDocument multiPageDocument, global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.IPreviewsAdapterListener listener) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero handle here means the Java object already exists and this managed peer is
            // being attached to it, so creating a second Java object is skipped.
            if (((global::Java.Interop.IJavaPeerable)this).Handle != IntPtr.Zero)
                return;

            Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [3];
            // A null argument becomes Java null. A non-null listener must also be a
            // Java.Lang.Object, or the cast below throws InvalidCastException.
            __args [0] = new JniArgumentValue((fm == null) ? IntPtr.Zero : ((global::Java.Lang.Object) fm).Handle);
            __args [1] = new JniArgumentValue(multiPageDocument == null ? IntPtr.Zero : ((global::Java.Lang.Object) multiPageDocument).Handle);
            __args [2] = new JniArgumentValue((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
            // GetType is passed so that, for a managed subclass, the Java object is created from
            // the subclass's Java type rather than from this class.
            var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/support/v4/app/FragmentManager;Lnet/eldarel/android/vision/document/ImageMultiPageDocument;Lnet/eldarel/android/vision/review/multipage/previews/PreviewsAdapterListener;)V", ((object) this).GetType (), __args);
            // The handle is attached before construction finishes, so Java callbacks made during
            // construction can already find this managed object.
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            // This completes the Java constructor call with the same descriptor and arguments
            // passed to StartCreateInstance.
            _members.InstanceMethods.FinishCreateInstance ("(Landroid/support/v4/app/FragmentManager;Lnet/eldarel/android/vision/document/ImageMultiPageDocument;Lnet/eldarel/android/vision/review/multipage/previews/PreviewsAdapterListener;)V", this, __args);
        }

        /// <summary>
        /// This field holds the callback delegate for getCount, created once and then reused.
        /// </summary>
        static Delegate cb_getCount;
#pragma warning disable 0169
        static Delegate GetGetCountHandler ()
        {
            if (cb_getCount == null)
                cb_getCount = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetCount);
            return cb_getCount;
        }

        /// <summary>
        /// Java's pager calls this to learn how many pages exist, and it returns the managed Count,
        /// which a subclass may override.
        /// </summary>
        static int n_GetCount (IntPtr jnienv, IntPtr native__this)
        {
            return global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewsAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Count;
        }
#pragma warning restore 0169

        public override unsafe int Count {
            [global::Android.Runtime.Register ("getCount", "()I", "GetGetCountHandler")]
            get {
                // For a subclass, this calls the Java class's getCount non-virtually, so an
                // override that calls base does not recurse.
                return _members.InstanceMethods.InvokeVirtualInt32Method ("getCount.()I", this, null);
            }
        }

        /// <summary>
        /// This field holds the callback delegate for getItem, created on first request.
        /// </summary>
        static Delegate cb_getItem_I;
#pragma warning disable 0169
        static Delegate GetGetItem_IHandler ()
        {
            if (cb_getItem_I == null)
                cb_getItem_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_GetItem_I);
            return cb_getItem_I;
        }

        static IntPtr n_GetItem_I (IntPtr jnienv, IntPtr native__this, int position)
        {
            // The fragment returned by the managed GetItem goes back to Java as a new local
            // reference.
            return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewsAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetItem (position));
        }
#pragma warning restore 0169

        [global::Android.Runtime.Register ("getItem", "(I)Landroid/support/v4/app/Fragment;", "GetGetItem_IHandler")]
        public override unsafe global::Android.Support.V4.App.Fragment GetItem (int position)
        {
            var __args = stackalloc JniArgumentValue [1];
            // The page position is passed to Java unchanged, so its range is whatever Count
            // reports.
            __args [0] = new JniArgumentValue (position);
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getItem.(I)Landroid/support/v4/app/Fragment;", this, __args);
            // The Java Fragment is wrapped as a support Fragment, and the wrapper takes over the
            // returned local reference.
            return global::Java.Lang.Object.GetObject<global::Android.Support.V4.App.Fragment> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// This field holds the callback delegate for rotateImageInCurrentItemBy, created on first
        /// request.
        /// </summary>
        static Delegate cb_rotateImageInCurrentItemBy_Landroid_support_v4_view_ViewPager_I;
#pragma warning disable 0169
        static Delegate GetRotateImageInCurrentItemBy_Landroid_support_v4_view_ViewPager_IHandler ()
        {
            if (cb_rotateImageInCurrentItemBy_Landroid_support_v4_view_ViewPager_I == null)
                cb_rotateImageInCurrentItemBy_Landroid_support_v4_view_ViewPager_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_RotateImageInCurrentItemBy_Landroid_support_v4_view_ViewPager_I);
            return cb_rotateImageInCurrentItemBy_Landroid_support_v4_view_ViewPager_I;
        }

        static void n_RotateImageInCurrentItemBy_Landroid_support_v4_view_ViewPager_I (IntPtr jnienv, IntPtr native__this, IntPtr native_viewPager, int degrees)
        {
            global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewsAdapter __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewsAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The pager is wrapped with DoNotTransfer because Java still owns this argument
            // reference.
            global::Android.Support.V4.View.ViewPager viewPager = global::Java.Lang.Object.GetObject<global::Android.Support.V4.View.ViewPager> (native_viewPager, JniHandleOwnership.DoNotTransfer);
            __this.RotateImageInCurrentItemBy (viewPager, degrees);
        }
#pragma warning restore 0169

        [global::Android.Runtime.Register ("rotateImageInCurrentItemBy", "(Landroid/support/v4/view/ViewPager;I)V", "GetRotateImageInCurrentItemBy_Landroid_support_v4_view_ViewPager_IHandler")]
        public virtual unsafe void RotateImageInCurrentItemBy (global::Android.Support.V4.View.ViewPager viewPager, int degrees)
        {
            var __args = stackalloc JniArgumentValue [2];
            // A null pager is sent as Java null, and the degree count is passed through as a plain
            // int.
            __args [0] = new JniArgumentValue ((viewPager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) viewPager).Handle);
            __args [1] = new JniArgumentValue (degrees);
            // The method returns nothing, so this only forwards the pager and degrees to the Java
            // implementation.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("rotateImageInCurrentItemBy.(Landroid/support/v4/view/ViewPager;I)V", this, __args);
        }

        /// <summary>
        /// This is the lookup table that every constructor and method of this class uses to reach
        /// Java.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/review/multipage/previews/PreviewsAdapter", typeof (PreviewsAdapter));
    }
}
