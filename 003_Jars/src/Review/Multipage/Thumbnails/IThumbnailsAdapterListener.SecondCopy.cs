/*
 * Defines the callbacks from the thumbnail strip's adapter: the plus button was clicked, a
 * thumbnail was moved, or a thumbnail was selected. Only the selection callback carries data.
 */
using Android.Runtime;
using Java.Interop;
using Net.Eldarel.Android.Vision.Review.Multipage.Thumbnails;

namespace Net.Eldarel.Android.Vision.Review.Multipage.Thumbnails {
	[Register ("net/eldarel/android/vision/review/multipage/thumbnails/ThumbnailsAdapterListener", "", "Net.Eldarel.Android.Vision.Review.Multipage.Thumbnails.IThumbnailsAdapterListenerInvoker")]
	public interface IThumbnailsAdapterListener : IJavaObject, IJavaPeerable {
		[Register ("onPlusButtonClicked", "()V", "GetOnPlusButtonClickedHandler:Net.Eldarel.Android.Vision.Review.Multipage.Thumbnails.IThumbnailsAdapterListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnPlusButtonClicked ();

		[Register ("onThumbnailMoved", "()V", "GetOnThumbnailMovedHandler:Net.Eldarel.Android.Vision.Review.Multipage.Thumbnails.IThumbnailsAdapterListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnThumbnailMoved ();

		/// <summary>
		/// Receives one int from Java, per the (I)V signature, and returns nothing.
		/// </summary>
		[Register ("onThumbnailSelected", "(I)V", "GetOnThumbnailSelected_IHandler:Net.Eldarel.Android.Vision.Review.Multipage.Thumbnails.IThumbnailsAdapterListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnThumbnailSelected (int p0);
	}
}
