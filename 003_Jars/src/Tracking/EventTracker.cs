/*
 * Lets managed code call a Java object that implements the event tracker interface, and lets Java
 * call back into it, across four screen callbacks. The constructor first checks the handle against
 * the interface class. It then keeps a global reference to the object's concrete class for method
 * lookups and frees it in Dispose. Each outgoing call looks up its method ID against that class on
 * first use, caches it, and passes the event handle. Each incoming n_ handler maps the Java
 * receiver and event to managed objects and calls the matching interface method.
 */
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using System;

namespace Net.Eldarel.Android.Vision.Tracking
{
	/// <java-name>net/eldarel/android/vision/tracking/EventTracker</java-name>
	[global::Android.Runtime.Register("net/eldarel/android/vision/tracking/EventTracker", DoNotGenerateAcw=true)]
	internal partial class IEventTrackerInvoker : global::Java.Lang.Object, global::Net.Eldarel.Android.Vision.Tracking.IEventTracker {
		/// <summary>
		/// Keyed on the interface class rather than the object's class; Validate reaches it through
		/// java_class_ref, while JniPeerMembers and ThresholdType also read from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/tracking/EventTracker", typeof (IEventTrackerInvoker));

		static nint java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override nint ThresholdClass {
			// Unlike the other peers, the threshold here is the concrete class of the wrapped
			// object, taken from the instance field set in the constructor.
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the wrapped object's runtime class, created per instance in the
		/// constructor and released in Dispose; zero after disposal.
		/// </summary>
		nint class_ref;

		/// <summary>
		/// Wraps a handle as the interface, returning the peer the runtime maps to it; transfer
		/// says whether the caller's reference is handed over.
		/// </summary>
		public static new global::Net.Eldarel.Android.Vision.Tracking.IEventTracker? GetObject (global::System.IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Tracking.IEventTracker> (handle, transfer);
		}

		static nint Validate (nint handle)
		{
			// Runs before the base constructor takes the handle, so a wrong object fails with an
			// InvalidCastException naming its Java class instead of becoming a wrapper.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
				              JNIEnv.GetClassNameFromInstance (handle), "net.eldarel.android.vision.tracking.EventTracker"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The zero check and the reset mean that a second Dispose skips deleting the global
			// reference.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IEventTrackerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is only valid until the current native
			// frame ends, so it is promoted to a global reference and the local one is freed at
			// once.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}


		/// <summary>
		/// Delegate for Java-to-managed calls of onAnalysisScreenEvent, created on the first
		/// request and reused after that.
		/// </summary>
		static Delegate? cb_onAnalysisScreenEvent_Lnet_eldarel_android_vision_tracking_Event_;
		static Delegate GetOnAnalysisScreenEvent_Lnet_eldarel_android_vision_tracking_Event_Handler ()
		{
			if (cb_onAnalysisScreenEvent_Lnet_eldarel_android_vision_tracking_Event_ == null)
				cb_onAnalysisScreenEvent_Lnet_eldarel_android_vision_tracking_Event_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnAnalysisScreenEvent_Lnet_eldarel_android_vision_tracking_Event_);
			return cb_onAnalysisScreenEvent_Lnet_eldarel_android_vision_tracking_Event_;
		}

		static void n_OnAnalysisScreenEvent_Lnet_eldarel_android_vision_tracking_Event_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer leaves both references owned by the Java caller; the receiver and the
			// event are only looked up, never released.
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Tracking.IEventTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Tracking.Event> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.OnAnalysisScreenEvent (p0);
		}

		/// <summary>
		/// The method ID is cached per instance because it is resolved against this object's own
		/// class_ref; zero means it has not been looked up yet.
		/// </summary>
		IntPtr id_onAnalysisScreenEvent_Lnet_eldarel_android_vision_tracking_Event_;
		public unsafe void OnAnalysisScreenEvent (global::Net.Eldarel.Android.Vision.Tracking.Event? p0)
		{
			if (id_onAnalysisScreenEvent_Lnet_eldarel_android_vision_tracking_Event_ == IntPtr.Zero)
				id_onAnalysisScreenEvent_Lnet_eldarel_android_vision_tracking_Event_ = JNIEnv.GetMethodID (class_ref, "onAnalysisScreenEvent", "(Lnet/eldarel/android/vision/tracking/Event;)V");
			JValue* __args = stackalloc JValue [1];
			// A null event is passed to Java as a null reference.
			__args [0] = new JValue (((object) p0) == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// CallVoidMethod dispatches virtually, so the Java object's own implementation of the
			// method runs.
			JNIEnv.CallVoidMethod (Handle, id_onAnalysisScreenEvent_Lnet_eldarel_android_vision_tracking_Event_, __args);
		}

		/// <summary>
		/// The camera, onboarding and review callbacks below follow the same three-part pattern as
		/// the analysis one: a cached delegate, an n_ entry point from Java, and an outgoing call
		/// with a method ID looked up on first use.
		/// </summary>
		static Delegate? cb_onCameraScreenEvent_Lnet_eldarel_android_vision_tracking_Event_;
		static Delegate GetOnCameraScreenEvent_Lnet_eldarel_android_vision_tracking_Event_Handler ()
		{
			if (cb_onCameraScreenEvent_Lnet_eldarel_android_vision_tracking_Event_ == null)
				cb_onCameraScreenEvent_Lnet_eldarel_android_vision_tracking_Event_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnCameraScreenEvent_Lnet_eldarel_android_vision_tracking_Event_);
			return cb_onCameraScreenEvent_Lnet_eldarel_android_vision_tracking_Event_;
		}

		static void n_OnCameraScreenEvent_Lnet_eldarel_android_vision_tracking_Event_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Tracking.IEventTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Tracking.Event> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.OnCameraScreenEvent (p0);
		}

		IntPtr id_onCameraScreenEvent_Lnet_eldarel_android_vision_tracking_Event_;
		public unsafe void OnCameraScreenEvent (global::Net.Eldarel.Android.Vision.Tracking.Event? p0)
		{
			// Example of the lookup on first use: the first OnCameraScreenEvent call on an
			// instance fetches the ID and stores it, and later calls on that instance skip
			// GetMethodID. A new wrapper for the same Java object fetches the ID again.
			if (id_onCameraScreenEvent_Lnet_eldarel_android_vision_tracking_Event_ == IntPtr.Zero)
				id_onCameraScreenEvent_Lnet_eldarel_android_vision_tracking_Event_ = JNIEnv.GetMethodID (class_ref, "onCameraScreenEvent", "(Lnet/eldarel/android/vision/tracking/Event;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (((object) p0) == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_onCameraScreenEvent_Lnet_eldarel_android_vision_tracking_Event_, __args);
		}

		static Delegate? cb_onOnboardingScreenEvent_Lnet_eldarel_android_vision_tracking_Event_;
		static Delegate GetOnOnboardingScreenEvent_Lnet_eldarel_android_vision_tracking_Event_Handler ()
		{
			if (cb_onOnboardingScreenEvent_Lnet_eldarel_android_vision_tracking_Event_ == null)
				cb_onOnboardingScreenEvent_Lnet_eldarel_android_vision_tracking_Event_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnOnboardingScreenEvent_Lnet_eldarel_android_vision_tracking_Event_);
			return cb_onOnboardingScreenEvent_Lnet_eldarel_android_vision_tracking_Event_;
		}

		static void n_OnOnboardingScreenEvent_Lnet_eldarel_android_vision_tracking_Event_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Tracking.IEventTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Tracking.Event> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.OnOnboardingScreenEvent (p0);
		}

		IntPtr id_onOnboardingScreenEvent_Lnet_eldarel_android_vision_tracking_Event_;
		/// <summary>
		/// Same contract as OnAnalysisScreenEvent: p0 may be null, and a Java exception thrown by
		/// the callback surfaces in the calling managed code.
		/// </summary>
		public unsafe void OnOnboardingScreenEvent (global::Net.Eldarel.Android.Vision.Tracking.Event? p0)
		{
			if (id_onOnboardingScreenEvent_Lnet_eldarel_android_vision_tracking_Event_ == IntPtr.Zero)
				id_onOnboardingScreenEvent_Lnet_eldarel_android_vision_tracking_Event_ = JNIEnv.GetMethodID (class_ref, "onOnboardingScreenEvent", "(Lnet/eldarel/android/vision/tracking/Event;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (((object) p0) == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_onOnboardingScreenEvent_Lnet_eldarel_android_vision_tracking_Event_, __args);
		}

		static Delegate? cb_onReviewScreenEvent_Lnet_eldarel_android_vision_tracking_Event_;
		static Delegate GetOnReviewScreenEvent_Lnet_eldarel_android_vision_tracking_Event_Handler ()
		{
			if (cb_onReviewScreenEvent_Lnet_eldarel_android_vision_tracking_Event_ == null)
				cb_onReviewScreenEvent_Lnet_eldarel_android_vision_tracking_Event_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnReviewScreenEvent_Lnet_eldarel_android_vision_tracking_Event_);
			return cb_onReviewScreenEvent_Lnet_eldarel_android_vision_tracking_Event_;
		}

		static void n_OnReviewScreenEvent_Lnet_eldarel_android_vision_tracking_Event_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Tracking.IEventTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Tracking.Event> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.OnReviewScreenEvent (p0);
		}

		IntPtr id_onReviewScreenEvent_Lnet_eldarel_android_vision_tracking_Event_;
		/// <summary>
		/// Last of the four outgoing callbacks, built the same way; each keeps its own ID field, so
		/// the first call of each method costs one lookup.
		/// </summary>
		public unsafe void OnReviewScreenEvent (global::Net.Eldarel.Android.Vision.Tracking.Event? p0)
		{
			if (id_onReviewScreenEvent_Lnet_eldarel_android_vision_tracking_Event_ == IntPtr.Zero)
				id_onReviewScreenEvent_Lnet_eldarel_android_vision_tracking_Event_ = JNIEnv.GetMethodID (class_ref, "onReviewScreenEvent", "(Lnet/eldarel/android/vision/tracking/Event;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (((object) p0) == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_onReviewScreenEvent_Lnet_eldarel_android_vision_tracking_Event_, __args);
		}
	}
}
