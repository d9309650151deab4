/*
 * Lets managed code receive preview-fragment callbacks from Java. Each Java call to
 * OnDeleteDocument or OnRetryUpload becomes a .NET event, raised with the sender given at
 * construction and an EventArgs subclass that carries the ImageDocument. Subscribers attach to the
 * two public handler fields, and __IsEmpty tells whether any subscriber is left.
 */
using System;
using Android.Runtime;
using Net.Eldarel.Android.Vision.Document;

namespace Net.Eldarel.Android.Vision.Review.Multipage.Previews
{
    public class DeleteDocumentEventArgs : global::System.EventArgs
    {
        public DeleteDocumentEventArgs(ImageDocument p0)
        {
            P0 = p0;
        }

        public ImageDocument P0 { get; private set; }
    }

    public class RetryUploadEventArgs : global::System.EventArgs
    {
        public RetryUploadEventArgs(ImageDocument p0)
        {
            P0 = p0;
        }

        public ImageDocument P0 { get; private set; }
    }
    [global::Android.Runtime.RegisterAttribute("mono/net/eldarel/android/vision/review/multipage/previews/PreviewFragmentListenerImplementor")]
    internal sealed class IPreviewFragmentListenerImplementor : global::Java.Lang.Object, global::Net.Eldarel.Android.Vision.Review.Multipage.Previews.IPreviewFragmentListener
    {

        /// <summary>
        /// Used as the sender of every raised event, so subscribers see the object that created
        /// this listener rather than the listener itself.
        /// </summary>
        object sender;

        public IPreviewFragmentListenerImplementor(object sender) :
            base(
            global::Android.Runtime.JNIEnv.StartCreateInstance("mono/net/eldarel/android/vision/review/multipage/previews/PreviewFragmentListenerImplementor", "()V"),
            JniHandleOwnership.TransferLocalRef)
        {
            // The Java instance is created in two steps: first the base constructor takes
            // ownership of the new local reference, then the Java constructor runs on the bound
            // handle.
            global::Android.Runtime.JNIEnv.FinishCreateInstance(((global::Java.Lang.Object)this).Handle, "()V");
            this.sender = sender;
        }



        #pragma warning disable 0649
        public EventHandler<DeleteDocumentEventArgs> OnDeleteDocumentHandler;
        #pragma warning restore 0649

        public void OnDeleteDocument(ImageDocument p0)
        {
            // Copying the field to a local first means a subscriber removed on another thread
            // between the null check and the call cannot cause a NullReferenceException.
            EventHandler<DeleteDocumentEventArgs> __h = OnDeleteDocumentHandler;
            if (__h != null)
                __h(sender, new DeleteDocumentEventArgs(p0));
        }

        #pragma warning disable 0649
        public EventHandler<RetryUploadEventArgs> OnRetryUploadHandler;
        #pragma warning restore 0649

        public void OnRetryUpload(ImageDocument p0)
        {
            EventHandler<RetryUploadEventArgs> __h = OnRetryUploadHandler;
            if (__h != null)
                __h(sender, new RetryUploadEventArgs(p0));
        }

        /// <summary>
        /// True only when both handlers are null; a single remaining subscriber on either callback
        /// keeps it false.
        /// </summary>
        internal static bool __IsEmpty(IPreviewFragmentListenerImplementor value)
        {
            return value.OnDeleteDocumentHandler == null && value.OnRetryUploadHandler == null;
        }
    }

}
