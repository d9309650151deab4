/*
 * Defines the callbacks an onboarding fragment raises: one when onboarding is closed and one
 * carrying an EldarelVisionError. A managed class implementing this is what
 * IOnboardingFragmentInterface.SetListener expects.
 */
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Onboarding {

	[Register ("net/eldarel/android/vision/onboarding/OnboardingFragmentListener", "", "Net.Eldarel.Android.Vision.Onboarding.IOnboardingFragmentListenerInvoker")]
	public interface IOnboardingFragmentListener : IJavaObject, IJavaPeerable {
		[Register ("onCloseOnboarding", "()V", "GetOnCloseOnboardingHandler:Net.Eldarel.Android.Vision.Onboarding.IOnboardingFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnCloseOnboarding ();

		/// <summary>
		/// Per its JNI signature, this takes one EldarelVisionError object and returns void.
		/// </summary>
		[Register ("onError", "(Lnet/eldarel/android/vision/EldarelVisionError;)V", "GetOnError_Lnet_eldarel_android_vision_EldarelVisionError_Handler:Net.Eldarel.Android.Vision.Onboarding.IOnboardingFragmentListenerInvoker, Net.Eldarel.Android.Vision")]
		void OnError (Net.Eldarel.Android.Vision.EldarelVisionError p0);

	}
}
