/*
 * Wraps a Java enum of onboarding screen events with two constants, START and FINISH. Each
 * constant property reads the Java static field on every access and returns its managed peer.
 * ValueOf and Values call the enum's static methods through the same _members table.
 */
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using System;

namespace Net.Eldarel.Android.Vision.Tracking
{
	/// <java-name>net/eldarel/android/vision/tracking/OnboardingScreenEvent</java-name>
	[global::Android.Runtime.Register("net/eldarel/android/vision/tracking/OnboardingScreenEvent", DoNotGenerateAcw=true)]
	public sealed partial class OnboardingScreenEvent : global::Java.Lang.Enum {

		/// <java-name>FINISH</java-name>
		[Register ("FINISH")]
		public static global::Net.Eldarel.Android.Vision.Tracking.OnboardingScreenEvent Finish {
			// Read through JNI on every access rather than stored in a field; TransferLocalRef
			// lets the wrapper own the local reference that the field read returns.
			get { return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Tracking.OnboardingScreenEvent> (_members.StaticFields.GetObjectValue ("FINISH.Lnet/eldarel/android/vision/tracking/OnboardingScreenEvent;").Handle, JniHandleOwnership.TransferLocalRef); }
		}

		/// <java-name>START</java-name>
		[Register ("START")]
		public static global::Net.Eldarel.Android.Vision.Tracking.OnboardingScreenEvent Start {
			get { return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Tracking.OnboardingScreenEvent> (_members.StaticFields.GetObjectValue ("START.Lnet/eldarel/android/vision/tracking/OnboardingScreenEvent;").Handle, JniHandleOwnership.TransferLocalRef); }
		}

		/// <summary>
		/// Declared after the constant properties, which is fine: property getters only run after
		/// static field initialization, so _members is set before any read.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/tracking/OnboardingScreenEvent", typeof (OnboardingScreenEvent));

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
		/// Internal, so new constants cannot be made from managed code; wrappers only come from
		/// references Java hands back.
		/// </summary>
		internal OnboardingScreenEvent (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <java-name>valueOf</java-name>
		[Register ("valueOf", "(Ljava/lang/String;)Lnet/eldarel/android/vision/tracking/OnboardingScreenEvent;", "")]
		public static unsafe global::Net.Eldarel.Android.Vision.Tracking.OnboardingScreenEvent ValueOf (string name)
		{
			// Example: ValueOf("FINISH") gives the same Java constant as Finish, while "finish"
			// matches nothing, because Java's valueOf compares names exactly and throws
			// IllegalArgumentException when none matches.
			global::System.IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lnet/eldarel/android/vision/tracking/OnboardingScreenEvent;", __args);
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Tracking.OnboardingScreenEvent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the Java string even when valueOf throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		/// <java-name>values</java-name>
		[Register ("values", "()[Lnet/eldarel/android/vision/tracking/OnboardingScreenEvent;", "")]
		public static unsafe global::Net.Eldarel.Android.Vision.Tracking.OnboardingScreenEvent[] Values ()
		{
			const string __id = "values.()[Lnet/eldarel/android/vision/tracking/OnboardingScreenEvent;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// GetArray copies the Java array into a new managed array in the Java declaration
			// order and takes over the returned reference, so the caller gets a plain C# array.
			return (global::Net.Eldarel.Android.Vision.Tracking.OnboardingScreenEvent[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Net.Eldarel.Android.Vision.Tracking.OnboardingScreenEvent));
		}
	}
}
