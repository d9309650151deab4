/*
 * Defines the callbacks for dragging thumbnails in a RecyclerView from the Android Support v7
 * library. OnItemMove receives two ViewHolder and int pairs and must return a bool to Java, while
 * OnDragFinished takes nothing.
 */
using Android.Runtime;
using Java.Interop;
using Net.Eldarel.Android.Vision.Review.Multipage.Thumbnails;

namespace Net.Eldarel.Android.Vision.Review.Multipage.Thumbnails {
	[Register ("net/eldarel/android/vision/review/multipage/thumbnails/ThumbnailsTouchHelperListener", "", "Net.Eldarel.Android.Vision.Review.Multipage.Thumbnails.IThumbnailsTouchHelperListenerInvoker")]
	public interface IThumbnailsTouchHelperListener : IJavaObject, IJavaPeerable {
		[Register ("onDragFinished", "()V", "GetOnDragFinishedHandler:Net.Eldarel.Android.Vision.Review.Multipage.Thumbnails.IThumbnailsTouchHelperListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnDragFinished ();

		/// <summary>
		/// The trailing Z in the JNI signature is a Java boolean, so the value returned here goes
		/// back to the Java caller.
		/// </summary>
		[Register ("onItemMove", "(Landroid/support/v7/widget/RecyclerView$ViewHolder;ILandroid/support/v7/widget/RecyclerView$ViewHolder;I)Z", "GetOnItemMove_Landroid_support_v7_widget_RecyclerView_ViewHolder_ILandroid_support_v7_widget_RecyclerView_ViewHolder_IHandler:Net.Eldarel.Android.Vision.Review.Multipage.Thumbnails.IThumbnailsTouchHelperListenerInvoker, Net.Eldarel.Android.Vision")]
		bool OnItemMove (global::Android.Support.V7.Widget.RecyclerView.ViewHolder p0, int p1, global::Android.Support.V7.Widget.RecyclerView.ViewHolder p2, int p3);

	}
}
