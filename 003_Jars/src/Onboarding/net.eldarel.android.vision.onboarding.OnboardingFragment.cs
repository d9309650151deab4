/*
 * Declares a managed view of a Java interface whose one method registers an
 * IOnboardingFragmentListener, plus an invoker that forwards calls to a Java object implementing
 * it. The invoker checks the handle's class before the base constructor runs. It then keeps a
 * global reference to the object's runtime class for method lookups, and Dispose releases that
 * reference. Calls run both ways: SetListener reaches Java through a cached method ID, and
 * n_SetListener lets Java reach a managed implementation through the handler named in the Register
 * attribute.
 */
using System;
using Android.Runtime;

namespace Net.Eldarel.Android.Vision.Onboarding
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='net.eldarel.android.vision.onboarding']/interface[@name='OnboardingFragmentInterface']"
	[Register ("net/eldarel/android/vision/onboarding/OnboardingFragmentInterface", DoNotGenerateAcw=true)]
	internal interface IOnboardingFragmentInterface : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.onboarding']/interface[@name='OnboardingFragmentInterface']/method[@name='setListener' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.onboarding.OnboardingFragmentListener']]"
		[Register ("setListener", "(Lnet/eldarel/android/vision/onboarding/OnboardingFragmentListener;)V", "GetSetListener_Lnet_eldarel_android_vision_onboarding_OnboardingFragmentListener_Handler")]
		void SetListener (global::Net.Eldarel.Android.Vision.Onboarding.IOnboardingFragmentListener p0);
	}

	[global::Android.Runtime.Register ("net/eldarel/android/vision/onboarding/OnboardingFragmentInterface", DoNotGenerateAcw=true)]
	internal class IOnboardingFragmentInterfaceInvoker : global::Java.Lang.Object, IOnboardingFragmentInterface {

		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("net/eldarel/android/vision/onboarding/OnboardingFragmentInterface", typeof (IOnboardingFragmentInterfaceInvoker));

		/// <summary>
		/// Handle of the interface's own Java class; in this file it is used only by Validate for
		/// the instance check.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Answers with the instance's runtime class rather than the interface class, so lookups
		/// are made against the concrete Java type.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference set in the constructor and deleted in Dispose; it is zero once the
		/// invoker is disposed.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Hides the base GetObject so callers receive the peer typed as the interface.
		/// </summary>
		public static new IOnboardingFragmentInterface GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IOnboardingFragmentInterface> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor. A handle whose object does not implement the interface
		/// throws InvalidCastException naming both classes, so no invoker is ever built around it.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.", 
						JNIEnv.GetClassNameFromInstance (handle), "net.eldarel.android.vision.onboarding.OnboardingFragmentInterface"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing the field after the delete means a second Dispose skips DeleteGlobalRef
			// instead of freeing the same reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IOnboardingFragmentInterfaceInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference. It is promoted to a global one so it
			// outlives the current JNI frame, and the local one is then deleted.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_setListener_Lnet_eldarel_android_vision_onboarding_OnboardingFragmentListener_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the native-callable delegate once and caches it in the static field. It is
		/// reached by its name in the Register attribute on SetListener rather than by direct
		/// calls.
		/// </summary>
		static Delegate GetSetListener_Lnet_eldarel_android_vision_onboarding_OnboardingFragmentListener_Handler ()
		{
			if (cb_setListener_Lnet_eldarel_android_vision_onboarding_OnboardingFragmentListener_ == null)
				cb_setListener_Lnet_eldarel_android_vision_onboarding_OnboardingFragmentListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetListener_Lnet_eldarel_android_vision_onboarding_OnboardingFragmentListener_);
			return cb_setListener_Lnet_eldarel_android_vision_onboarding_OnboardingFragmentListener_;
		}

		/// <summary>
		/// Runs when Java calls setListener on a managed implementation. Both handles still belong
		/// to the Java caller, so they are wrapped with DoNotTransfer.
		/// </summary>
		static void n_SetListener_Lnet_eldarel_android_vision_onboarding_OnboardingFragmentListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Net.Eldarel.Android.Vision.Onboarding.IOnboardingFragmentInterface __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Onboarding.IOnboardingFragmentInterface> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Vision.Onboarding.IOnboardingFragmentListener p0 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Onboarding.IOnboardingFragmentListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetListener (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Looked up against class_ref on the first call and reused after that.
		/// </summary>
		IntPtr id_setListener_Lnet_eldarel_android_vision_onboarding_OnboardingFragmentListener_;
		public unsafe void SetListener (global::Net.Eldarel.Android.Vision.Onboarding.IOnboardingFragmentListener p0)
		{
			if (id_setListener_Lnet_eldarel_android_vision_onboarding_OnboardingFragmentListener_ == IntPtr.Zero)
				id_setListener_Lnet_eldarel_android_vision_onboarding_OnboardingFragmentListener_ = JNIEnv.GetMethodID (class_ref, "setListener", "(Lnet/eldarel/android/vision/onboarding/OnboardingFragmentListener;)V");
			JValue* __args = stackalloc JValue [1];
			// A null listener is sent as a null Java reference. Any other listener must derive
			// from Java.Lang.Object, or the cast throws InvalidCastException.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_setListener_Lnet_eldarel_android_vision_onboarding_OnboardingFragmentListener_, __args);
		}

	}

}
