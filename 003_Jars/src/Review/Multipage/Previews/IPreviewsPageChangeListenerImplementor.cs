/*
 * Turns Java page-selection callbacks into a managed event. Each onPageSelected call raises
 * Handler with the construction-time sender and a PreviewsPageChangeEventArgs holding the page
 * value, passed through exactly as received.
 */
using System;
using Android.Runtime;

namespace Net.Eldarel.Android.Vision.Review.Multipage.Previews
{
    public class PreviewsPageChangeEventArgs : global::System.EventArgs
    {
        public PreviewsPageChangeEventArgs(int p0)
        {
            P0 = p0;
        }

        public int P0 { get; private set; }
    }
    [global::Android.Runtime.RegisterAttribute("mono/net/eldarel/android/vision/review/multipage/previews/PreviewsPageChangeListenerImplementor")]
    internal sealed class IPreviewsPageChangeListenerImplementor : global::Java.Lang.Object, global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.IPreviewsPageChangeListener
    {

        object sender;

        public IPreviewsPageChangeListenerImplementor(object sender) :
            base(
            global::Android.Runtime.JNIEnv.StartCreateInstance("mono/net/eldarel/android/vision/review/multipage/previews/PreviewsPageChangeListenerImplementor", "()V"),
            JniHandleOwnership.TransferLocalRef)
        {
            global::Android.Runtime.JNIEnv.FinishCreateInstance(((global::Java.Lang.Object)this).Handle, "()V");
            this.sender = sender;
        }

        public void OnPageSelected(int p0)
        {
            // Reading Handler into a local once keeps the null check and the invocation on the
            // same delegate, even if Handler is reassigned meanwhile.
            EventHandler<PreviewsPageChangeEventArgs> __h = Handler;
            if (__h != null)
                __h(sender, new PreviewsPageChangeEventArgs(p0));
        }

        internal static bool __IsEmpty(IPreviewsPageChangeListenerImplementor value)
        {
            // Lets callers tell whether any subscriber is still attached to this listener.
            return value.Handler == null;
        }

        public EventHandler<PreviewsPageChangeEventArgs> Handler = null;
    }
}
