/*
 * Receives tracking events grouped by screen: analysis, camera, onboarding and review each have
 * their own method, and every one takes a single Event and returns void. Java calls a managed
 * implementation through the handler named in each Register attribute. The Invoker type named on
 * the interface wraps a Java object that implements it.
 */
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Tracking {
	[Register ("net/eldarel/android/vision/tracking/EventTracker", "", "Net.Eldarel.Android.Vision.Tracking.IEventTrackerInvoker")]
	public interface IEventTracker : IJavaObject, IJavaPeerable {
		/// <summary>
		/// All four methods use the same Event type, so the method that is called is the only thing
		/// that tells the screens apart.
		/// </summary>
		[Register ("onAnalysisScreenEvent", "(Lnet/eldarel/android/vision/tracking/Event;)V", "GetOnAnalysisScreenEvent_Lnet_eldarel_android_vision_tracking_Event_Handler:Net.Eldarel.Android.Vision.Tracking.IEventTrackerInvoker, Net.Eldarel.Android.Vision")]
		void OnAnalysisScreenEvent (Net.Eldarel.Android.Vision.Tracking.Event p0);

		[Register ("onCameraScreenEvent", "(Lnet/eldarel/android/vision/tracking/Event;)V", "GetOnCameraScreenEvent_Lnet_eldarel_android_vision_tracking_Event_Handler:Net.Eldarel.Android.Vision.Tracking.IEventTrackerInvoker, Net.Eldarel.Android.Vision")]
		void OnCameraScreenEvent (Net.Eldarel.Android.Vision.Tracking.Event p0);

		[Register ("onOnboardingScreenEvent", "(Lnet/eldarel/android/vision/tracking/Event;)V", "GetOnOnboardingScreenEvent_Lnet_eldarel_android_vision_tracking_Event_Handler:Net.Eldarel.Android.Vision.Tracking.IEventTrackerInvoker, Net.Eldarel.Android.Vision")]
		void OnOnboardingScreenEvent (Net.Eldarel.Android.Vision.Tracking.Event p0);

		[Register ("onReviewScreenEvent", "(Lnet/eldarel/android/vision/tracking/Event;)V", "GetOnReviewScreenEvent_Lnet_eldarel_android_vision_tracking_Event_Handler:Net.Eldarel.Android.Vision.Tracking.IEventTrackerInvoker, Net.Eldarel.Android.Vision")]
		void OnReviewScreenEvent (Net.Eldarel.Android.Vision.Tracking.Event p0);

	}
}
