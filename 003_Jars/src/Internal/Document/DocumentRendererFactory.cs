/*
 * Presents a sealed Java class to C# as a managed peer with no callable members beyond the type
 * plumbing. The class_ref property, the JniPeerMembers property and the threshold overrides all
 * point at the same static JniPeerMembers table. There is no public constructor, so instances only
 * appear when existing Java references are wrapped.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Net.Eldarel.Android.Vision.Internal.Document {
	[global::Android.Runtime.RegisterAttribute ("net/eldarel/android/vision/internal/document/DocumentRendererFactory", DoNotGenerateAcw=true)]
	public sealed class DocumentRendererFactory : global::Java.Lang.Object {
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/internal/document/DocumentRendererFactory", typeof (DocumentRendererFactory));

		// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.internal.document']/class[@name='DocumentRendererFactory']"
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// A <see cref="JniPeerMembers"/> for <c>net/eldarel/android/vision/internal/document/DocumentRendererFactory</c>.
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

		/// <summary>
		/// Internal and handle-only, so managed code cannot create the Java object and can only
		/// wrap one obtained elsewhere.
		/// </summary>
		internal DocumentRendererFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

	}
}
