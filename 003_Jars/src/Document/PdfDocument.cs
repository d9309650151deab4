/*
 * Wraps the Java PdfDocument so managed code can hold one and read its class's CREATOR field,
 * routing every lookup through this type's _members.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Document
{
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='PdfDocument']"
	[global::Android.Runtime.Register ("net/eldarel/android/vision/document/PdfDocument", DoNotGenerateAcw=true)]
	public partial class PdfDocument : global::Net.Eldarel.Android.Vision.Document.EldarelVisionDocument
	{
		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='PdfDocument']/field[@name='CREATOR']"
		[Register ("CREATOR")]
		public static new global::Android.OS.IParcelableCreator Creator {
			get {
				// Goes through this type's _members, so it reads PdfDocument's own CREATOR field
				// and not the base class's.
				return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (_members.StaticFields.GetObjectValue ("CREATOR.Landroid/os/Parcelable$Creator;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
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
		/// Being protected, managed code can't construct a PdfDocument directly here; it can only
		/// wrap a Java object that already exists.
		/// </summary>
		protected PdfDocument (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/document/PdfDocument", typeof (PdfDocument));
	}
}
