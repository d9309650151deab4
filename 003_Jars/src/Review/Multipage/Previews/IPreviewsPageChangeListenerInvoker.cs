/*
 * Wraps a Java previews page-change listener so managed code can call its onPageSelected, and
 * forwards Java calls on it to the managed implementation. It follows the same validate,
 * capture-class and cache-method-ID pattern as the other listener wrappers. Its single argument is
 * a plain int, so no object references are converted.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Review.Multipage.Previews
{
    [global::Android.Runtime.RegisterAttribute("net/eldarel/android/vision/review/multipage/previews/PreviewsPageChangeListener", DoNotGenerateAcw = true)]
    internal class IPreviewsPageChangeListenerInvoker : global::Java.Lang.Object, global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.IPreviewsPageChangeListener
    {

        static readonly JniPeerMembers _members = new XAPeerMembers("net/eldarel/android/vision/review/multipage/previews/PreviewsPageChangeListener", typeof(IPreviewsPageChangeListenerInvoker));

        static IntPtr java_class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        IntPtr class_ref;

        public static global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.IPreviewsPageChangeListener GetObject(IntPtr handle, JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.IPreviewsPageChangeListener>(handle, transfer);
        }

        static IntPtr Validate(IntPtr handle)
        {
            // Rejects handles whose object does not implement PreviewsPageChangeListener, naming
            // the object's real Java class in the InvalidCastException message.
            if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
                throw new InvalidCastException(string.Format("Unable to convert instance of type '{0}' to type '{1}'.",
                    JNIEnv.GetClassNameFromInstance(handle), "net.eldarel.android.vision.review.multipage.previews.PreviewsPageChangeListener"));
            return handle;
        }

        protected override void Dispose(bool disposing)
        {
            // Deleting only a nonzero reference and then clearing it keeps a repeated Dispose from
            // freeing the class reference twice.
            if (this.class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef(this.class_ref);
            this.class_ref = IntPtr.Zero;
            base.Dispose(disposing);
        }

        public IPreviewsPageChangeListenerInvoker(IntPtr handle, JniHandleOwnership transfer) : base(Validate(handle), transfer)
        {
            // Promotes the object's class to a global reference so it stays usable across calls;
            // the temporary local reference is released straight away.
            IntPtr local_ref = JNIEnv.GetObjectClass(((global::Java.Lang.Object)this).Handle);
            this.class_ref = JNIEnv.NewGlobalRef(local_ref);
            JNIEnv.DeleteLocalRef(local_ref);
        }

        private static Delegate cb_onPageSelected_I;
        IntPtr id_onPageSelected_I;

        static Delegate GetOnPageSelected_IHandler()
        {
            // The delegate is created on the first request and reused. Its Action<IntPtr, IntPtr,
            // int> shape matches JNI's environment pointer, receiver and int argument.
            if (cb_onPageSelected_I == null)
                cb_onPageSelected_I = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, int>)n_OnPageSelected_I);
            return cb_onPageSelected_I;
        }

        static void n_OnPageSelected_I(IntPtr jnienv, IntPtr native__this, int p0)
        {
            // The receiver handle belongs to the Java caller, so it is looked up without taking
            // ownership.
            var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.IPreviewsPageChangeListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnPageSelected(p0);
        }

        public unsafe void OnPageSelected(int p0)
        {
            // Resolved once per wrapper with the (I)V signature; later calls reuse the cached ID.
            if (id_onPageSelected_I == IntPtr.Zero)
                id_onPageSelected_I = JNIEnv.GetMethodID(class_ref, "onPageSelected", "(I)V");
            JValue* __args = stackalloc JValue[1];
            // The int goes into the JNI argument slot unchanged, so page 3 arrives in Java as 3.
            __args[0] = new JValue(p0);
            JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_onPageSelected_I, __args);
        }

    }
}
