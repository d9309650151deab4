/*
 * Makes an existing Java activity usable from C# as an AppCompatActivity subclass. It also
 * republishes one intent-extra key from that Java class as a constant string, which is marked
 * obsolete. All members resolve through the static JniPeerMembers table built for the Java class
 * path. The public constructor creates the Java object through JNI only when no handle is set yet.
 */
using Android.Runtime;
using Android.Views;
using System;

namespace Net.Eldarel.Android.Vision.Help {
	[global::Android.Runtime.RegisterAttribute ("net/eldarel/android/vision/help/HelpActivity", DoNotGenerateAcw = true)]
	public class HelpActivity : global::Android.Support.V7.App.AppCompatActivity {
		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision.help']/class[@name='HelpActivity']/field[@name='EXTRA_IN_ELDAREL_VISION_FEATURE_CONFIGURATION']"
		[Register ("EXTRA_IN_ELDAREL_VISION_FEATURE_CONFIGURATION")]
		[Obsolete ("deprecated")]
		public const string ExtraInEldarelVisionFeatureConfiguration = (string) "GV_EXTRA_IN_ELDAREL_VISION_FEATURE_CONFIGURATION";

		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/help/HelpActivity", typeof (HelpActivity));

		// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.help']/class[@name='HelpActivity']"
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// A <see cref="Java.Interop.JniPeerMembers"/> for <c>net/eldarel/android/vision/help/HelpActivity</c>.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected HelpActivity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public unsafe HelpActivity () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means the runtime has already bound this peer to a Java object, as
			// when construction started on the Java side, so a second Java instance must not be
			// made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The new object's local reference goes to SetHandle with TransferLocalRef, so
				// this peer takes it over and nothing is deleted here.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
	}
}
