/*
 * Exposes a Java activity class to C#, so it can be created or subclassed from managed code, and
 * defines one intent extra key.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Help
{
	[global::Android.Runtime.Register("net/eldarel/android/vision/help/SupportedFormatsActivity", DoNotGenerateAcw=true)]
	public class SupportedFormatsActivity : global::Android.Support.V7.App.AppCompatActivity
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/help/SupportedFormatsActivity", typeof (SupportedFormatsActivity));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when wrapping an activity instance that Java already created.
		/// </summary>
		protected SupportedFormatsActivity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.RegisterAttribute(".ctor", "()V", "")]
		public unsafe SupportedFormatsActivity()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// JNI signature of the Java no-argument constructor.
			const string __id = "()V";

			// A non-zero handle means the Java side already exists, for example when construction
			// started from Java. In that case a second Java instance must not be made.
			if (Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			// Takes ownership of the new Java instance's local reference before
			// FinishCreateInstance completes construction.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Fields containing the keys used for the intent extras.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("EXTRA_IN_ELDAREL_VISION_FEATURE_CONFIGURATION")]
		[System.Obsolete ("deprecated")]
		public const string ExtraInEldarelVisionFeatureConfiguration = @"GV_EXTRA_IN_ELDAREL_VISION_FEATURE_CONFIGURATION";
	}
}
