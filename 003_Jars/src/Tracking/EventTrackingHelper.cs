/*
 * Exposes static calls that report a screen event to the Java helper class, one pair for each of
 * four screens. In each pair, one overload sends only the event constant and the other adds a
 * string map of details. Both overloads pass the event's handle through the static method table in
 * _members and return nothing. The details overload converts the dictionary to a temporary local
 * Java map and frees it after the call, whether or not the call throws.
 */
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using System;
using System.Collections.Generic;

namespace Net.Eldarel.Android.Vision.Tracking
{
	/// <java-name>net/eldarel/android/vision/tracking/EventTrackingHelper</java-name>
	[global::Android.Runtime.Register("net/eldarel/android/vision/tracking/EventTrackingHelper", DoNotGenerateAcw=true)]
	public sealed partial class EventTrackingHelper : global::Java.Lang.Object {
		/// <summary>
		/// Caches the Java class and the static method lookups shared by all eight tracking calls.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/tracking/EventTrackingHelper", typeof (EventTrackingHelper));

		internal new static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The constructor is internal and the class is sealed, so callers outside this assembly
		/// use the static methods rather than instances.
		/// </summary>
		internal EventTrackingHelper (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <java-name>trackAnalysisScreenEvent</java-name>
		[Register ("trackAnalysisScreenEvent", "(Lnet/eldarel/android/vision/tracking/AnalysisScreenEvent;)V", "")]
		public static unsafe void TrackAnalysisScreenEvent (global::Net.Eldarel.Android.Vision.Tracking.AnalysisScreenEvent e)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null event is sent to Java as a null reference rather than failing here.
			__args [0] = new JniArgumentValue (((object) e) == null ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) e).Handle);
			// The key is the Java name plus the signature, which is what tells this one-argument
			// overload apart from the one taking a map.
			_members.StaticMethods.InvokeVoidMethod ("trackAnalysisScreenEvent.(Lnet/eldarel/android/vision/tracking/AnalysisScreenEvent;)V", __args);
		}

		/// <java-name>trackAnalysisScreenEvent</java-name>
		[Register ("trackAnalysisScreenEvent", "(Lnet/eldarel/android/vision/tracking/AnalysisScreenEvent;Ljava/util/Map;)V", "")]
		public static unsafe void TrackAnalysisScreenEvent (global::Net.Eldarel.Android.Vision.Tracking.AnalysisScreenEvent e, global::System.Collections.Generic.IDictionary<string, string>? details)
		{
			// Converted before the try block: if conversion throws there is no handle to free, and
			// a null dictionary gives a zero handle that Java sees as a null map.
			global::System.IntPtr native_details = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (details);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (((object) e) == null ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) e).Handle);
				__args [1] = new JniArgumentValue (native_details);
				_members.StaticMethods.InvokeVoidMethod ("trackAnalysisScreenEvent.(Lnet/eldarel/android/vision/tracking/AnalysisScreenEvent;Ljava/util/Map;)V", __args);
			} finally {
				// Releases the temporary map even if the Java method throws, so repeated tracking
				// calls do not pile up local references.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_details);
			}
		}

		/// <java-name>trackCameraScreenEvent</java-name>
		[Register ("trackCameraScreenEvent", "(Lnet/eldarel/android/vision/tracking/CameraScreenEvent;)V", "")]
		public static unsafe void TrackCameraScreenEvent (global::Net.Eldarel.Android.Vision.Tracking.CameraScreenEvent e)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (((object) e) == null ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) e).Handle);
			// Example: TrackCameraScreenEvent(e) calls trackCameraScreenEvent with the signature
			// (CameraScreenEvent)V, while passing a details dictionary as well selects the
			// (CameraScreenEvent, Map)V overload instead.
			_members.StaticMethods.InvokeVoidMethod ("trackCameraScreenEvent.(Lnet/eldarel/android/vision/tracking/CameraScreenEvent;)V", __args);
		}

		/// <java-name>trackCameraScreenEvent</java-name>
		[Register ("trackCameraScreenEvent", "(Lnet/eldarel/android/vision/tracking/CameraScreenEvent;Ljava/util/Map;)V", "")]
		public static unsafe void TrackCameraScreenEvent (global::Net.Eldarel.Android.Vision.Tracking.CameraScreenEvent e, global::System.Collections.Generic.IDictionary<string, string>? details)
		{
			// Each dictionary entry becomes a string key and string value in the Java map; an
			// empty dictionary gives an empty map, not null.
			global::System.IntPtr native_details = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (details);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (((object) e) == null ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) e).Handle);
				__args [1] = new JniArgumentValue (native_details);
				_members.StaticMethods.InvokeVoidMethod ("trackCameraScreenEvent.(Lnet/eldarel/android/vision/tracking/CameraScreenEvent;Ljava/util/Map;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_details);
			}
		}

		/// <java-name>trackOnboardingScreenEvent</java-name>
		[Register ("trackOnboardingScreenEvent", "(Lnet/eldarel/android/vision/tracking/OnboardingScreenEvent;)V", "")]
		public static unsafe void TrackOnboardingScreenEvent (global::Net.Eldarel.Android.Vision.Tracking.OnboardingScreenEvent e)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (((object) e) == null ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) e).Handle);
			// Onboarding events reach Java the same way as the others; only the event type in the
			// signature differs.
			_members.StaticMethods.InvokeVoidMethod ("trackOnboardingScreenEvent.(Lnet/eldarel/android/vision/tracking/OnboardingScreenEvent;)V", __args);
		}

		/// <java-name>trackOnboardingScreenEvent</java-name>
		[Register ("trackOnboardingScreenEvent", "(Lnet/eldarel/android/vision/tracking/OnboardingScreenEvent;Ljava/util/Map;)V", "")]
		public static unsafe void TrackOnboardingScreenEvent (global::Net.Eldarel.Android.Vision.Tracking.OnboardingScreenEvent e, global::System.Collections.Generic.IDictionary<string, string>? details)
		{
			global::System.IntPtr native_details = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (details);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (((object) e) == null ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) e).Handle);
				__args [1] = new JniArgumentValue (native_details);
				_members.StaticMethods.InvokeVoidMethod ("trackOnboardingScreenEvent.(Lnet/eldarel/android/vision/tracking/OnboardingScreenEvent;Ljava/util/Map;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_details);
			}
		}

		/// <java-name>trackReviewScreenEvent</java-name>
		[Register ("trackReviewScreenEvent", "(Lnet/eldarel/android/vision/tracking/ReviewScreenEvent;)V", "")]
		public static unsafe void TrackReviewScreenEvent (global::Net.Eldarel.Android.Vision.Tracking.ReviewScreenEvent e)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (((object) e) == null ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) e).Handle);
			// Every overload here runs synchronously on the calling thread and returns once the
			// Java method returns.
			_members.StaticMethods.InvokeVoidMethod ("trackReviewScreenEvent.(Lnet/eldarel/android/vision/tracking/ReviewScreenEvent;)V", __args);
		}

		/// <java-name>trackReviewScreenEvent</java-name>
		[Register ("trackReviewScreenEvent", "(Lnet/eldarel/android/vision/tracking/ReviewScreenEvent;Ljava/util/Map;)V", "")]
		public static unsafe void TrackReviewScreenEvent (global::Net.Eldarel.Android.Vision.Tracking.ReviewScreenEvent e, global::System.Collections.Generic.IDictionary<string, string>? details)
		{
			global::System.IntPtr native_details = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (details);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (((object) e) == null ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) e).Handle);
				__args [1] = new JniArgumentValue (native_details);
				// As in the other map overloads, the handle in native_details is valid only until
				// the finally block deletes it.
				_members.StaticMethods.InvokeVoidMethod ("trackReviewScreenEvent.(Lnet/eldarel/android/vision/tracking/ReviewScreenEvent;Ljava/util/Map;)V", __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_details);
			}
		}
	}
}
