/*
 * Wraps a Java object known only through the listener interface so that managed code can call it.
 * The constructor checks the handle's class, then pins that object's concrete class with a global
 * reference. Each method looks up its Java method ID lazily on that class and calls it through
 * JNI. The static n_ handlers go the other way, turning Java calls into calls on the managed
 * interface. Dispose releases the class reference before the base disposes the handle.
 */
using System;
using Android.Runtime;

namespace Net.Eldarel.Android.Vision.Onboarding
{
	[global::Android.Runtime.RegisterAttribute ("net/eldarel/android/vision/onboarding/OnboardingFragmentListener", DoNotGenerateAcw=true)]
	internal class IOnboardingFragmentListenerInvoker : global::Java.Lang.Object, global::Net.Eldarel.Android.Vision.Onboarding.IOnboardingFragmentListener
	{
		/// <summary>
		/// Peer table for the Java interface; its class handle serves Validate, while the method
		/// calls use the object's own class instead.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/onboarding/OnboardingFragmentListener", typeof (IOnboardingFragmentListenerInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The threshold here is the wrapped object's concrete class captured in the constructor,
		/// not the interface.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		IntPtr class_ref;

		/// <summary>
		/// Returns the existing managed peer for the handle, or has the runtime build a wrapper
		/// when none exists.
		/// </summary>
		public static global::Net.Eldarel.Android.Vision.Onboarding.IOnboardingFragmentListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Onboarding.IOnboardingFragmentListener> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base-constructor argument, so a handle whose object does not implement
		/// the Java interface is rejected, naming its actual class, before this wrapper adopts it.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "net.eldarel.android.vision.onboarding.OnboardingFragmentListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing after the delete makes a repeated Dispose skip it.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IOnboardingFragmentListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that lasts only for the current JNI call;
			// the global copy stays valid for this wrapper's lifetime, and the local one is freed
			// at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_onCloseOnboarding;
#pragma warning disable 0169
		static Delegate GetOnCloseOnboardingHandler ()
		{
			if (cb_onCloseOnboarding == null)
				cb_onCloseOnboarding = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnCloseOnboarding);
			return cb_onCloseOnboarding;
		}

		static void n_OnCloseOnboarding (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Vision.Onboarding.IOnboardingFragmentListener __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Onboarding.IOnboardingFragmentListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnCloseOnboarding ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID looked up on the first call and kept per instance; zero means not yet
		/// resolved.
		/// </summary>
		IntPtr id_onCloseOnboarding;
		public void OnCloseOnboarding ()
		{
			// Looking the ID up on class_ref needs the constructor to have run and Dispose not to
			// have cleared it.
			if (id_onCloseOnboarding == IntPtr.Zero)
				id_onCloseOnboarding = JNIEnv.GetMethodID (class_ref, "onCloseOnboarding", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onCloseOnboarding);
		}

		static Delegate cb_onError_Lnet_eldarel_android_vision_EldarelVisionError_;
#pragma warning disable 0169
		static Delegate GetOnError_Lnet_eldarel_android_vision_EldarelVisionError_Handler ()
		{
			if (cb_onError_Lnet_eldarel_android_vision_EldarelVisionError_ == null)
				cb_onError_Lnet_eldarel_android_vision_EldarelVisionError_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnError_Lnet_eldarel_android_vision_EldarelVisionError_);
			return cb_onError_Lnet_eldarel_android_vision_EldarelVisionError_;
		}

		static void n_OnError_Lnet_eldarel_android_vision_EldarelVisionError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Net.Eldarel.Android.Vision.Onboarding.IOnboardingFragmentListener __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Onboarding.IOnboardingFragmentListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Vision.EldarelVisionError p0 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVisionError> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnError (p0);
		}
#pragma warning restore 0169

		IntPtr id_onError_Lnet_eldarel_android_vision_EldarelVisionError_;
		public unsafe void OnError (global::Net.Eldarel.Android.Vision.EldarelVisionError p0)
		{
			if (id_onError_Lnet_eldarel_android_vision_EldarelVisionError_ == IntPtr.Zero)
				id_onError_Lnet_eldarel_android_vision_EldarelVisionError_ = JNIEnv.GetMethodID (class_ref, "onError", "(Lnet/eldarel/android/vision/EldarelVisionError;)V");
			JValue* __args = stackalloc JValue [1];
			// A null error is passed as a null Java reference.
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onError_Lnet_eldarel_android_vision_EldarelVisionError_, __args);
		}

	}

}
