/*
 * Lets managed code create the Java QRCodeMultiPageDocument from one QRCodeDocument or from a
 * DocumentSource and DocumentImportMethod pair, and wrap instances that already exist. Each public
 * constructor starts with no Java peer, asks the JNI runtime to allocate the Java object, attaches
 * the handle to this wrapper, and only then runs the Java constructor. Static and instance lookups
 * use this class's _members table.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Document
{
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='QRCodeMultiPageDocument']"
	[global::Android.Runtime.Register ("net/eldarel/android/vision/document/QRCodeMultiPageDocument", DoNotGenerateAcw=true)]
	public partial class QRCodeMultiPageDocument : global::Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument
	{
		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='QRCodeMultiPageDocument']/field[@name='CREATOR']"
		[Register ("CREATOR")]
		public static new global::Android.OS.IParcelableCreator Creator {
			get {
				// The new modifier hides the inherited Creator; this read returns
				// QRCodeMultiPageDocument's own CREATOR field.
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
		/// Wraps a Java object that already exists, without running any Java constructor.
		/// </summary>
		protected QRCodeMultiPageDocument (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/document/QRCodeMultiPageDocument", typeof (QRCodeMultiPageDocument));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='QRCodeMultiPageDocument']/constructor[@name='QRCodeMultiPageDocument' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.document.QRCodeDocument']]"
		[Register (".ctor", "(Lnet/eldarel/android/vision/document/QRCodeDocument;)V", "")]
		public unsafe QRCodeMultiPageDocument (global::Net.Eldarel.Android.Vision.Document.QRCodeDocument document) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java peer is already attached by the time the body runs, the constructor
			// returns without creating a second Java object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null document is sent to Java as a null reference; nothing here rejects it.
				__args [0] = new JniArgumentValue ((document == null) ? IntPtr.Zero : ((global::Java.Lang.Object) document).Handle);
				// Passing the runtime type means a managed subclass allocates the Java class that
				// matches it, not plain QRCodeMultiPageDocument.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lnet/eldarel/android/vision/document/QRCodeDocument;)V", ((object) this).GetType (), __args);
				// The wrapper takes over the local reference before the Java constructor runs, so
				// calls back into managed code during that constructor find this object.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lnet/eldarel/android/vision/document/QRCodeDocument;)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='QRCodeMultiPageDocument']/constructor[@name='QRCodeMultiPageDocument' and count(parameter)=2 and parameter[1][@type='net.eldarel.android.vision.Document.Source'] and parameter[2][@type='net.eldarel.android.vision.Document.ImportMethod']]"
		[Register (".ctor", "(Lnet/eldarel/android/vision/Document$Source;Lnet/eldarel/android/vision/Document$ImportMethod;)V", "")]
		public unsafe QRCodeMultiPageDocument (global::Net.Eldarel.Android.Vision.Document.DocumentSource source, global::Net.Eldarel.Android.Vision.Document.DocumentImportMethod importMethod) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((source == null) ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
				// The second slot follows the signature order, after the source; a null import
				// method is sent as a Java null reference.
				__args [1] = new JniArgumentValue ((importMethod == null) ? IntPtr.Zero : ((global::Java.Lang.Object) importMethod).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lnet/eldarel/android/vision/Document$Source;Lnet/eldarel/android/vision/Document$ImportMethod;)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lnet/eldarel/android/vision/Document$Source;Lnet/eldarel/android/vision/Document$ImportMethod;)V", this, __args);
			} finally {
			}
		}
	}
}
