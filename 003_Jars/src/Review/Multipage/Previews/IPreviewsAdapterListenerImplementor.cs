/*
 * Answers Java's getErrorButtonAction requests by passing the document error to a managed
 * PreviewsAdapterHandler delegate and returning its ErrorButtonAction. No sender is kept, and
 * __IsEmpty reports whether that delegate is unset.
 */
using System;
using Android.Runtime;
using Net.Eldarel.Android.Vision.Document;

namespace Net.Eldarel.Android.Vision.Review.Multipage.Previews
{
    [global::Android.Runtime.RegisterAttribute("mono/net/eldarel/android/vision/review/multipage/previews/PreviewsAdapterListenerImplementor")]
    internal sealed class IPreviewsAdapterListenerImplementor : global::Java.Lang.Object, global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.IPreviewsAdapterListener
    {

        /// <summary>
        /// Creates the matching Java peer class through its no-argument constructor, then runs that
        /// constructor on the bound handle.
        /// </summary>
        public IPreviewsAdapterListenerImplementor() :
            base(
            global::Android.Runtime.JNIEnv.StartCreateInstance("mono/net/eldarel/android/vision/review/multipage/previews/PreviewsAdapterListenerImplementor", "()V"),
            JniHandleOwnership.TransferLocalRef)
        {
            global::Android.Runtime.JNIEnv.FinishCreateInstance(((global::Java.Lang.Object)this).Handle, "()V");
        }

        public PreviewFragment.ErrorButtonAction GetErrorButtonAction(EldarelVisionDocumentError p0)
        {
            // With no handler attached, the result is null rather than an exception.
            return Handler?.Invoke(p0);
        }

        internal static bool __IsEmpty(IPreviewsAdapterListenerImplementor value)
        {
            return value.Handler == null;
        }

        public PreviewsAdapterHandler Handler = null;
    }
}
