/*
 * Wraps a Java previews-adapter listener so managed code can ask it which ErrorButtonAction to
 * show for an EldarelVisionDocumentError, and lets Java calls on the listener reach a managed
 * implementation. The constructor validates the handle's type and keeps a global class reference.
 * The getErrorButtonAction method ID is resolved against that reference on first use and cached.
 * Unlike the void callbacks, both directions here carry an object result that must be converted
 * into or out of a JNI reference.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Net.Eldarel.Android.Vision.Document;

namespace Net.Eldarel.Android.Vision.Review.Multipage.Previews
{

    [global::Android.Runtime.RegisterAttribute("net/eldarel/android/vision/review/multipage/previews/PreviewsAdapterListener", DoNotGenerateAcw = true)]
    internal class IPreviewsAdapterListenerInvoker : global::Java.Lang.Object, global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.IPreviewsAdapterListener
    {

        static readonly JniPeerMembers _members = new XAPeerMembers("net/eldarel/android/vision/review/multipage/previews/PreviewsAdapterListener", typeof(IPreviewsAdapterListenerInvoker));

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

        /// <summary>
        /// Global reference to the wrapped object's concrete class, set in the constructor and
        /// released in Dispose. GetMethodID and ThresholdClass depend on it staying valid until
        /// then.
        /// </summary>
        IntPtr class_ref;

        public static global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.IPreviewsAdapterListener GetObject(IntPtr handle, JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.IPreviewsAdapterListener>(handle, transfer);
        }

        static IntPtr Validate(IntPtr handle)
        {
            // A failing check throws before the base constructor runs, so no wrapper is built
            // around a mismatched object.
            if (!JNIEnv.IsInstanceOf(handle, java_class_ref))
                throw new InvalidCastException(string.Format("Unable to convert instance of type '{0}' to type '{1}'.",
                    JNIEnv.GetClassNameFromInstance(handle), "net.eldarel.android.vision.review.multipage.previews.PreviewsAdapterListener"));
            return handle;
        }

        protected override void Dispose(bool disposing)
        {
            // Guarded and then zeroed, so repeated Dispose calls release the global reference only
            // once.
            if (this.class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef(this.class_ref);
            this.class_ref = IntPtr.Zero;
            base.Dispose(disposing);
        }

        public IPreviewsAdapterListenerInvoker(IntPtr handle, JniHandleOwnership transfer) : base(Validate(handle), transfer)
        {
            // The local class reference is needed only long enough to make a global one, and is
            // freed immediately so local references do not pile up.
            IntPtr local_ref = JNIEnv.GetObjectClass(((global::Java.Lang.Object)this).Handle);
            this.class_ref = JNIEnv.NewGlobalRef(local_ref);
            JNIEnv.DeleteLocalRef(local_ref);
        }

        private static Delegate cb_getErrorButtonAction_Lnet_eldarel_android_vision_document_EldarelVisionDocumentError_;

        IntPtr id_getErrorButtonAction_Lnet_eldarel_android_vision_document_EldarelVisionDocumentError_;

        static Delegate GetGetErrorButtonAction_Lnet_eldarel_android_vision_document_EldarelVisionDocumentError_Handler()
        {
            // Built once and cached in a static field; the Func shape matches a Java method that
            // takes the error object and returns an object handle.
            if (cb_getErrorButtonAction_Lnet_eldarel_android_vision_document_EldarelVisionDocumentError_ == null)
                cb_getErrorButtonAction_Lnet_eldarel_android_vision_document_EldarelVisionDocumentError_ = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr, IntPtr>)n_GetErrorButtonAction_Lnet_eldarel_android_vision_document_EldarelVisionDocumentError_);
            return cb_getErrorButtonAction_Lnet_eldarel_android_vision_document_EldarelVisionDocumentError_;
        }

        static IntPtr n_GetErrorButtonAction_Lnet_eldarel_android_vision_document_EldarelVisionDocumentError_(IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.IPreviewsAdapterListener __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.IPreviewsAdapterListener>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Net.Eldarel.Android.Vision.Document.EldarelVisionDocumentError p0 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Document.EldarelVisionDocumentError>(native_p0, JniHandleOwnership.DoNotTransfer);
            // The managed result is converted to a new local JNI reference, which is the form Java
            // expects a native method to return.
            IntPtr __ret = JNIEnv.ToLocalJniHandle(__this.GetErrorButtonAction(p0));
            return __ret;
        }

        public unsafe global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewFragment.ErrorButtonAction GetErrorButtonAction(global::Net.Eldarel.Android.Vision.Document.EldarelVisionDocumentError p0)
        {
            // The signature string names both the error parameter and the nested
            // PreviewFragment$ErrorButtonAction return type. It must match the Java declaration
            // exactly, or GetMethodID fails.
            if (id_getErrorButtonAction_Lnet_eldarel_android_vision_document_EldarelVisionDocumentError_ == IntPtr.Zero)
                id_getErrorButtonAction_Lnet_eldarel_android_vision_document_EldarelVisionDocumentError_ = JNIEnv.GetMethodID(class_ref, "getErrorButtonAction", "(Lnet/eldarel/android/vision/document/EldarelVisionDocumentError;)Lnet/eldarel/android/vision/review/multipage/previews/PreviewFragment$ErrorButtonAction;");
            JValue* __args = stackalloc JValue[1];
            __args[0] = new JValue(p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object)p0).Handle);
            // CallObjectMethod hands back a local reference, and TransferLocalRef makes the
            // returned wrapper own and release it.
            global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewFragment.ErrorButtonAction __ret = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.PreviewFragment.ErrorButtonAction>(JNIEnv.CallObjectMethod(((global::Java.Lang.Object)this).Handle, id_getErrorButtonAction_Lnet_eldarel_android_vision_document_EldarelVisionDocumentError_, __args), JniHandleOwnership.TransferLocalRef);
            return __ret;
        }

    }
}
