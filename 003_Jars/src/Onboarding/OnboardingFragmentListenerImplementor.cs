/*
 * Turns Java listener callbacks into .NET events. An instance is itself a Java listener object,
 * and its onCloseOnboarding and onError calls invoke whichever delegate is stored, passing the
 * sender given at construction. ErrorEventArgs carries the error to the error handler, and
 * __IsEmpty reports when both delegate fields are null.
 */
using System;
using Android.Runtime;
using Net.Eldarel.Android.Vision;

namespace Net.Eldarel.Android.Vision.Onboarding
{
	public class ErrorEventArgs : EventArgs
	{
		EldarelVisionError p0;

		public ErrorEventArgs(EldarelVisionError p0)
		{
			this.p0 = p0;
		}

		public EldarelVisionError P0
		{
			get
			{
				return p0;
			}
		}
	}
	[global::Android.Runtime.RegisterAttribute("mono/net/eldarel/android/vision/onboarding/OnboardingFragmentListenerImplementor")]
	internal sealed class IOnboardingFragmentListenerImplementor : global::Java.Lang.Object, global::Net.Eldarel.Android.Vision.Onboarding.IOnboardingFragmentListener
	{
		private object sender;

		public EventHandler OnCloseOnboardingHandler;
		public EventHandler<ErrorEventArgs> OnErrorHandler;

		/// <summary>
		/// The Java counterpart class named in the attribute is created first, then its no-argument
		/// constructor runs before the sender is stored.
		/// </summary>
		public IOnboardingFragmentListenerImplementor(object sender)
					: base (global::Android.Runtime.JNIEnv.StartCreateInstance("mono/net/eldarel/android/vision/onboarding/OnboardingFragmentListenerImplementor", "()V", new JValue[0]), global::Android.Runtime.JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance(((global::Java.Lang.Object)this).Handle, "()V");

			this.sender = sender;
		}

		public void OnCloseOnboarding ()
		{
			// Reading the field once into a local means a handler removed between the check and
			// the call is not invoked through null.
			var __h = OnCloseOnboardingHandler;
			if (__h != null)
				__h(this.sender, new EventArgs());
		}

		public void OnError (global::Net.Eldarel.Android.Vision.EldarelVisionError p0)
		{
			var __h = OnErrorHandler;
			if (__h != null)
				__h(this.sender, new ErrorEventArgs(p0));
		}


		internal static bool __IsEmpty (IOnboardingFragmentListenerImplementor value)
		{
			return value.OnCloseOnboardingHandler == null && value.OnErrorHandler == null;
		}
	}
}
