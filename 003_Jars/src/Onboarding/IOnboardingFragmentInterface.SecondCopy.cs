/*
 * Declares the managed side of the Java interface
 * net/eldarel/android/vision/onboarding/OnboardingFragmentInterface, whose one method gives an
 * onboarding fragment the listener it reports to.
 */
using Android.Runtime;
using Java.Interop;
using Net.Eldarel.Android.Vision.Onboarding;
namespace Net.Eldarel.Android.Vision.Onboarding {
    [Register ("net/eldarel/android/vision/onboarding/OnboardingFragmentInterface", "", "Net.Eldarel.Android.Vision.Onboarding.IOnboardingFragmentInterfaceInvoker")]
    public interface IOnboardingFragmentInterface : global::Android.Runtime.IJavaObject, IJavaPeerable {
        /// <summary>
        /// The JNI signature takes one OnboardingFragmentListener object and returns void, and the
        /// handler named after the colon is how Java calls into a managed implementation.
        /// </summary>
        [Register ("setListener", "(Lnet/eldarel/android/vision/onboarding/OnboardingFragmentListener;)V", "GetSetListener_Lnet_eldarel_android_vision_onboarding_OnboardingFragmentListener_Handler:Net.Eldarel.Android.Vision.Onboarding.IOnboardingFragmentInterfaceInvoker, Net.Eldarel.Android.Vision")]
        void SetListener (Net.Eldarel.Android.Vision.Onboarding.IOnboardingFragmentListener p0);
    }
}
