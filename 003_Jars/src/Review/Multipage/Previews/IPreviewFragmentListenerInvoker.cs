/*
 * Wraps a Java object that implements the preview-fragment listener, so managed code can call
 * onDeleteDocument and onRetryUpload on it, and routes calls arriving from Java back into the
 * managed interface. Construction checks the handle's Java type, then keeps a global reference to
 * the object's class. Method IDs are looked up against that class on first use and cached per
 * instance. The static n_ methods are the entry points for Java, while the instance methods go the
 * other way through JNIEnv.CallVoidMethod. Dispose releases the class reference.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Net.Eldarel.Android.Vision.Document;

namespace Net.Eldarel.Android.Vision.Review.Multipage.Previews
{
    [global::Android.Runtime.RegisterAttribute("net/eldarel/android/vision/review/multipage/previews/PreviewFragmentListener", DoNotGenerateAcw = true)]
    internal class IPreviewFragmentListenerInvoker : global::Java.Lang.Object, global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.IPreviewFragmentListener
    {

        /// <summary>
        /// Binds the Java interface name to this type and is shared by all instances;
        /// java_class_ref and ThresholdType both read from it.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("net/eldarel/android/vision/review/multipage/previews/PreviewFragmentListener", typeof(IPreviewFragmentListenerInvoker));

        static IntPtr java_class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// Reports the concrete class captured at construction rather than the interface class.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        IntPtr class_ref;

        public static global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.IPreviewFragmentListener GetObject(IntPtr handle, JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.IPreviewFragmentListener>(handle, transfer);
        }

        /// <summary>
        /// Runs before the base constructor, so a handle whose object does not implement the Java
        /// interface is rejected with an InvalidCastException naming its real class instead of
        /// being wrapped.
        /// </summary>
        static IntPtr Validate(IntPtr handle)
        {
            if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
                throw new InvalidCastException(string.Format("Unable to convert instance of type '{0}' to type '{1}'.",
                    JNIEnv.GetClassNameFromInstance(handle), "net.eldarel.android.vision.review.multipage.previews.PreviewFragmentListener"));
            return handle;
        }

        protected override void Dispose(bool disposing)
        {
            // Zeroing after deletion makes a second Dispose skip DeleteGlobalRef, so the same
            // global reference is never released twice.
            if (this.class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef(this.class_ref);
            this.class_ref = IntPtr.Zero;
            base.Dispose(disposing);
        }

        public IPreviewFragmentListenerInvoker(IntPtr handle, JniHandleOwnership transfer) : base(Validate(handle), transfer)
        {
            // GetObjectClass returns a local reference that becomes invalid once the current JNI
            // frame ends. It is promoted to a global reference for later method lookups, and the
            // local one is freed at once.
            IntPtr local_ref = JNIEnv.GetObjectClass(((global::Java.Lang.Object)this).Handle);
            this.class_ref = JNIEnv.NewGlobalRef(local_ref);
            JNIEnv.DeleteLocalRef(local_ref);
        }

        static Delegate cb_onDeleteDocument_Lnet_eldarel_android_vision_document_ImageDocument_;

        IntPtr id_onDeleteDocument_Lnet_eldarel_android_vision_document_ImageDocument_;

        /// <summary>
        /// Creates the wrapped delegate once and reuses it; JNINativeWrapper.CreateDelegate wraps
        /// n_OnDeleteDocument so managed exceptions are handled at the Java boundary.
        /// </summary>
        static Delegate GetOnDeleteDocument_Lnet_eldarel_android_vision_document_ImageDocument_Handler()
        {
            if (cb_onDeleteDocument_Lnet_eldarel_android_vision_document_ImageDocument_ == null)
                cb_onDeleteDocument_Lnet_eldarel_android_vision_document_ImageDocument_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_OnDeleteDocument_Lnet_eldarel_android_vision_document_ImageDocument_);
            return cb_onDeleteDocument_Lnet_eldarel_android_vision_document_ImageDocument_;
        }

        static void n_OnDeleteDocument_Lnet_eldarel_android_vision_document_ImageDocument_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            // DoNotTransfer is used because both handles belong to the Java caller and the
            // wrappers must not free them. The call is then dispatched to whichever managed
            // implementation backs the Java object.
            var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.IPreviewFragmentListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Document.ImageDocument>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.OnDeleteDocument(p0);
        }

        public unsafe void OnDeleteDocument(global::Net.Eldarel.Android.Vision.Document.ImageDocument p0)
        {
            // IntPtr.Zero marks the method ID as not yet resolved; it is fetched from class_ref by
            // name and JNI signature on the first call only.
            if (id_onDeleteDocument_Lnet_eldarel_android_vision_document_ImageDocument_ == IntPtr.Zero)
                id_onDeleteDocument_Lnet_eldarel_android_vision_document_ImageDocument_ = JNIEnv.GetMethodID(class_ref, "onDeleteDocument", "(Lnet/eldarel/android/vision/document/ImageDocument;)V");
            JValue* __args = stackalloc JValue[1];
            // A null document is passed to Java as a null reference.
            __args[0] = new JValue(p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_onDeleteDocument_Lnet_eldarel_android_vision_document_ImageDocument_, __args);
        }

        static Delegate cb_onRetryUpload_Lnet_eldarel_android_vision_document_ImageDocument_;

        IntPtr id_onRetryUpload_Lnet_eldarel_android_vision_document_ImageDocument_;

        static Delegate GetOnRetryUpload_Lnet_eldarel_android_vision_document_ImageDocument_Handler()
        {
            if (cb_onRetryUpload_Lnet_eldarel_android_vision_document_ImageDocument_ == null)
                cb_onRetryUpload_Lnet_eldarel_android_vision_document_ImageDocument_ = JNINativeWrapper.CreateDelegate((Action<IntPtr, IntPtr, IntPtr>)n_OnRetryUpload_Lnet_eldarel_android_vision_document_ImageDocument_);
            return cb_onRetryUpload_Lnet_eldarel_android_vision_document_ImageDocument_;
        }

        static void n_OnRetryUpload_Lnet_eldarel_android_vision_document_ImageDocument_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.IPreviewFragmentListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var p0 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Document.ImageDocument>(native_p0, JniHandleOwnership.DoNotTransfer);
            __this.OnRetryUpload(p0);
        }

        public unsafe void OnRetryUpload(global::Net.Eldarel.Android.Vision.Document.ImageDocument p0)
        {
            // Same lookup-and-cache pattern as OnDeleteDocument, using the onRetryUpload name and
            // the same one-argument signature.
            if (id_onRetryUpload_Lnet_eldarel_android_vision_document_ImageDocument_ == IntPtr.Zero)
                id_onRetryUpload_Lnet_eldarel_android_vision_document_ImageDocument_ = JNIEnv.GetMethodID(class_ref, "onRetryUpload", "(Lnet/eldarel/android/vision/document/ImageDocument;)V");
            JValue* __args = stackalloc JValue[1];
            __args[0] = new JValue(p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            JNIEnv.CallVoidMethod(((global::Java.Lang.Object)this).Handle, id_onRetryUpload_Lnet_eldarel_android_vision_document_ImageDocument_, __args);
        }

    }
}
