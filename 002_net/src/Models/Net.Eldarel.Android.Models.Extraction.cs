/*
 * Wraps the Java class net/eldarel/android/models/Extraction as a managed peer with no callable
 * members. Its class handle and threshold values all come from one static peer-members table keyed
 * by that Java class name.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Models {
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.models']/class[@name='Extraction']"
	[global::Android.Runtime.Register ("net/eldarel/android/models/Extraction", DoNotGenerateAcw=true)]
	public class Extraction : global::Java.Lang.Object {

		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/models/Extraction", typeof (Extraction));

		internal static IntPtr class_ref {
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
		/// Wraps an existing Java object; transfer decides whether the wrapper takes ownership of
		/// the reference.
		/// </summary>
		protected Extraction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
