/*
 * Exposes an existing Java activity class to C# as an AppCompatActivity subclass, so managed code
 * can subclass it or wrap instances created in Java. Every member reads one static JniPeerMembers
 * table keyed by the Java class path. The parameterless constructor asks JNI for a new Java object
 * unless a handle is already bound.
 */
using Android.Runtime;
using Android.Views;
using System;

namespace Net.Eldarel.Android.Vision.Help {
	[global::Android.Runtime.RegisterAttribute ("net/eldarel/android/vision/help/FileImportActivity", DoNotGenerateAcw = true)]
	public class FileImportActivity : global::Android.Support.V7.App.AppCompatActivity {
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/help/FileImportActivity", typeof (FileImportActivity));

		// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.help']/class[@name='FileImportActivity']"
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// A <see cref="Java.Interop.JniPeerMembers"/> for <c>net/eldarel/android/vision/help/FileImportActivity</c>.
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

		protected FileImportActivity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.RegisterAttribute (".ctor", "()V", "")]
		public unsafe FileImportActivity () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				// StartCreateInstance creates the Java object for GetType(), and SetHandle binds
				// it to this peer. FinishCreateInstance must come after SetHandle because it is
				// passed this peer, whose handle is only set at that point.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
	}
}
