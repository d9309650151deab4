/*
 * Gives .NET code a typed handle on Java document-error objects. Instances are only built from an
 * existing JNI reference, and all class lookups go through one static peer-members table shared by
 * every instance.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Document {
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='EldarelVisionDocumentError']"
	[global::Android.Runtime.Register ("net/eldarel/android/vision/document/EldarelVisionDocumentError", DoNotGenerateAcw=true)]
	public class EldarelVisionDocumentError : global::Java.Lang.Object {

		/// <summary>
		/// Ties the JNI class name to this managed type once, for all instances, so the Java class
		/// is resolved in one place.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/document/EldarelVisionDocumentError", typeof (EldarelVisionDocumentError));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Returns the same class handle as class_ref; together with ThresholdType it describes
		/// which Java class and managed type this wrapper stands for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Adopts a Java object that already exists; transfer says whether the wrapper now owns and
		/// must release that reference.
		/// </summary>
		protected EldarelVisionDocumentError (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
