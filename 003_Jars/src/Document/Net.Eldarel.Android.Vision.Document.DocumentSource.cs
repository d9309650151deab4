/*
 * Wraps the Java enum nested in Document under the name Source as a sealed managed peer with no
 * members of its own. Values arrive as return values, such as EldarelVisionDocument's Source
 * property.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Document {
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='Document.Source']"
	[global::Android.Runtime.Register ("net/eldarel/android/vision/Document$Source", DoNotGenerateAcw=true)]
	public sealed class DocumentSource : global::Java.Lang.Enum {

		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/Document$Source", typeof (DocumentSource));

		/// <summary>
		/// Hides Java.Lang.Enum's class_ref so lookups use the nested Source class.
		/// </summary>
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
		/// Internal: instances are only created when wrapping Java constants; transfer decides
		/// reference ownership.
		/// </summary>
		internal DocumentSource (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
