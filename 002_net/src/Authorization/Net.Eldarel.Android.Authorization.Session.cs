/*
 * Wraps the Java class net/eldarel/android/authorization/Session as a managed peer with no
 * callable members of its own. Both its class handle and its threshold values come from one static
 * peer-members table keyed by that Java class name.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Authorization {
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.authorization']/class[@name='Session']"
	[global::Android.Runtime.Register ("net/eldarel/android/authorization/Session", DoNotGenerateAcw=true)]
	public class Session : global::Java.Lang.Object {

		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/authorization/Session", typeof (Session));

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
		/// Used when an existing Java object is handed to .NET; transfer tells the base whether
		/// this wrapper takes over the JNI reference or only borrows it.
		/// </summary>
		protected Session (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
