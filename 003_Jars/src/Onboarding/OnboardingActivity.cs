/*
 * Exposes a Java activity class to .NET and lets .NET subclasses override its callbacks. Every
 * Java lookup goes through the static _members table, keyed by the registered class name.
 * Construction either adopts an existing Java handle or creates a new Java instance for the
 * runtime type. OnCloseOnboarding and OnError call into Java, while the paired static n_ methods
 * receive calls from Java and route them to the managed virtual methods. Each of those handler
 * delegates is built once and cached in a static field.
 */
using System;
using Android.Runtime;

namespace Net.Eldarel.Android.Vision.Onboarding
{
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.onboarding']/class[@name='OnboardingActivity']"
	[global::Android.Runtime.Register ("net/eldarel/android/vision/onboarding/OnboardingActivity", DoNotGenerateAcw=true)]
	public class OnboardingActivity : global::Android.Support.V7.App.AppCompatActivity, global::Net.Eldarel.Android.Vision.Onboarding.IOnboardingFragmentListener
	{
		/// <summary>
		/// Constant bound to the Java field named in Register; callers get the literal value held
		/// here, and Obsolete flags every use of it.
		/// </summary>
		[Register ("EXTRA_ONBOARDING_PAGES")]
		[Obsolete ("deprecated")]
		public const string ExtraOnboardingPages = (string) "GV_EXTRA_PAGES";

		/// <summary>
		/// One table per type holds the JNI class and method lookups; every call below names its
		/// target in it as 'method.signature'.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/onboarding/OnboardingActivity", typeof (OnboardingActivity));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the runtime which Java class and managed type this
		/// binding belongs to, so a call made on a managed subclass can be told apart from one on
		/// this exact type.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer states whether this wrapper takes over the JNI
		/// reference it is given.
		/// </summary>
		protected OnboardingActivity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe OnboardingActivity ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// A handle that is already set means the peer is being made for an existing Java
			// object, so no second Java instance is created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// StartCreateInstance gets a Java object for the actual runtime type, which may be a
			// managed subclass. SetHandle adopts that local reference, and only then does
			// FinishCreateInstance run the Java constructor, so this peer is already linked if the
			// constructor calls back into managed code.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Cached callback delegate; the Register attribute on OnCloseOnboarding names the getter
		/// below, which builds it on first request.
		/// </summary>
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
			// Maps Java's this-handle back to the managed peer without taking ownership, then
			// calls the virtual method so a managed override runs.
			global::Net.Eldarel.Android.Vision.Onboarding.OnboardingActivity __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Onboarding.OnboardingActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnCloseOnboarding ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.onboarding']/class[@name='OnboardingActivity']/method[@name='onCloseOnboarding' and count(parameter)=0]"
		[Register ("onCloseOnboarding", "()V", "GetOnCloseOnboardingHandler")]
		public virtual unsafe void OnCloseOnboarding ()
		{
			const string __id = "onCloseOnboarding.()V";
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		static Delegate cb_onError_Lnet_eldarel_android_vision_EldarelVisionError_;
#pragma warning disable 0169
		static Delegate GetOnError_Lnet_eldarel_android_vision_EldarelVisionError_Handler ()
		{
			if (cb_onError_Lnet_eldarel_android_vision_EldarelVisionError_ == null)
				cb_onError_Lnet_eldarel_android_vision_EldarelVisionError_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnError_Lnet_eldarel_android_vision_EldarelVisionError_);
			return cb_onError_Lnet_eldarel_android_vision_EldarelVisionError_;
		}

		static void n_OnError_Lnet_eldarel_android_vision_EldarelVisionError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_eldarelVisionError)
		{
			global::Net.Eldarel.Android.Vision.Onboarding.OnboardingActivity __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Onboarding.OnboardingActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A null Java error handle arrives here as a null managed argument.
			global::Net.Eldarel.Android.Vision.EldarelVisionError eldarelVisionError = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVisionError> (native_eldarelVisionError, JniHandleOwnership.DoNotTransfer);
			__this.OnError (eldarelVisionError);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.onboarding']/class[@name='OnboardingActivity']/method[@name='onError' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.EldarelVisionError']]"
		[Register ("onError", "(Lnet/eldarel/android/vision/EldarelVisionError;)V", "GetOnError_Lnet_eldarel_android_vision_EldarelVisionError_Handler")]
		public virtual unsafe void OnError (global::Net.Eldarel.Android.Vision.EldarelVisionError eldarelVisionError)
		{
			const string __id = "onError.(Lnet/eldarel/android/vision/EldarelVisionError;)V";
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			// A null error is sent to Java as a null reference.
			__args [0] = new global::Java.Interop.JniArgumentValue ((eldarelVisionError == null) ? IntPtr.Zero : ((global::Java.Lang.Object) eldarelVisionError).Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}
	}
}
