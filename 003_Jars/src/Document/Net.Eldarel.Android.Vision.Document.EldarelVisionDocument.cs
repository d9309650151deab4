/*
 * Wraps the abstract Java class EldarelVisionDocument, which implements Document and Parcelable,
 * so managed code can read a document's identity, origin, format, rotation and bytes. Every member
 * follows one pattern: a constant key of Java name and JNI signature is looked up in the static
 * _members table, and the method is called virtually on this object's peer. The Java result is
 * then turned into a managed value (string, peer wrapper, bool, int or byte array), and any
 * returned local reference is taken over by that conversion. Because the class is abstract,
 * objects coming from Java are wrapped as EldarelVisionDocumentInvoker.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Document {
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='EldarelVisionDocument']"
	[global::Android.Runtime.Register ("net/eldarel/android/vision/document/EldarelVisionDocument", DoNotGenerateAcw=true)]
	public abstract partial class EldarelVisionDocument : global::Java.Lang.Object, global::Net.Eldarel.Android.Vision.IDocument, global::Android.OS.IParcelable {

		/// <summary>
		/// One table for the class, shared by every instance; each member's key is resolved through
		/// it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/document/EldarelVisionDocument", typeof (EldarelVisionDocument));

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
		/// Wraps an existing Java object; managed subclasses pass the handle and its ownership up
		/// to the base peer.
		/// </summary>
		protected EldarelVisionDocument (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Read-only on the managed side; each read makes a fresh call into Java, so nothing is
		/// cached between reads.
		/// </summary>
		public unsafe string Id {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='EldarelVisionDocument']/method[@name='getId' and count(parameter)=0]"
			[Register ("getId", "()Ljava/lang/String;", "")]
			get {
				// Key is the Java method name and its JNI signature joined by a dot;
				// ()Ljava/lang/String; means no arguments and a string result.
				const string __id = "getId.()Ljava/lang/String;";
				try {
					// Called virtually with no arguments, so an override in the object's Java
					// subclass is the one that runs.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Copies the Java string into a managed string and frees the local reference;
					// a null Java string gives null.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Returns the import-method enum constant Java reports for this document.
		/// </summary>
		public unsafe global::Net.Eldarel.Android.Vision.DocumentImportMethod ImportMethod {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='EldarelVisionDocument']/method[@name='getImportMethod' and count(parameter)=0]"
			[Register ("getImportMethod", "()Lnet/eldarel/android/vision/Document$ImportMethod;", "")]
			get {
				const string __id = "getImportMethod.()Lnet/eldarel/android/vision/Document$ImportMethod;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Wraps the returned enum constant as a managed peer and takes over its local
					// reference.
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.DocumentImportMethod> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Exposes the Java Intent held by the document, wrapped as an Android Intent peer.
		/// </summary>
		public unsafe global::Android.Content.Intent Intent {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='EldarelVisionDocument']/method[@name='getIntent' and count(parameter)=0]"
			[Register ("getIntent", "()Landroid/content/Intent;", "")]
			get {
				const string __id = "getIntent.()Landroid/content/Intent;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The local reference passes to the wrapper, so nothing is freed here.
					return global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Java boolean result with signature ()Z.
		/// </summary>
		public unsafe bool IsImported {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='EldarelVisionDocument']/method[@name='isImported' and count(parameter)=0]"
			[Register ("isImported", "()Z", "")]
			get {
				const string __id = "isImported.()Z";
				try {
					// Primitive results come back as plain values, so there is no reference to
					// release.
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Signature ()Z: Java returns a boolean, passed through as is.
		/// </summary>
		public unsafe bool IsReviewable {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='EldarelVisionDocument']/method[@name='isReviewable' and count(parameter)=0]"
			[Register ("isReviewable", "()Z", "")]
			get {
				const string __id = "isReviewable.()Z";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// String result; a null from Java is returned as null.
		/// </summary>
		public unsafe string MimeType {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='EldarelVisionDocument']/method[@name='getMimeType' and count(parameter)=0]"
			[Register ("getMimeType", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getMimeType.()Ljava/lang/String;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Signature ()I: an int with no range check on this side; whatever Java returns is passed
		/// through.
		/// </summary>
		public unsafe int RotationForDisplay {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='EldarelVisionDocument']/method[@name='getRotationForDisplay' and count(parameter)=0]"
			[Register ("getRotationForDisplay", "()I", "")]
			get {
				const string __id = "getRotationForDisplay.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Enum constant describing where the document came from, wrapped as a managed peer.
		/// </summary>
		public unsafe global::Net.Eldarel.Android.Vision.DocumentSource Source {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='EldarelVisionDocument']/method[@name='getSource' and count(parameter)=0]"
			[Register ("getSource", "()Lnet/eldarel/android/vision/Document$Source;", "")]
			get {
				const string __id = "getSource.()Lnet/eldarel/android/vision/Document$Source;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The peer wrapper takes over the returned local reference.
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.DocumentSource> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Enum constant for the document's type, wrapped as a managed peer.
		/// </summary>
		public unsafe global::Net.Eldarel.Android.Vision.DocumentType Type {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='EldarelVisionDocument']/method[@name='getType' and count(parameter)=0]"
			[Register ("getType", "()Lnet/eldarel/android/vision/Document$Type;", "")]
			get {
				const string __id = "getType.()Lnet/eldarel/android/vision/Document$Type;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The peer wrapper takes over the returned local reference.
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.DocumentType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Returns the Java Uri wrapped as an Android Uri peer.
		/// </summary>
		public unsafe global::Android.Net.Uri Uri {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='EldarelVisionDocument']/method[@name='getUri' and count(parameter)=0]"
			[Register ("getUri", "()Landroid/net/Uri;", "")]
			get {
				const string __id = "getUri.()Landroid/net/Uri;";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// GetObject takes over the local reference; a zero handle gives no wrapper.
					return global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='EldarelVisionDocument']/method[@name='describeContents' and count(parameter)=0]"
		[Register ("describeContents", "()I", "")]
		public unsafe int DescribeContents ()
		{
			// Part of the Parcelable contract; the int comes straight from the Java
			// implementation.
			const string __id = "describeContents.()I";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='EldarelVisionDocument']/method[@name='getData' and count(parameter)=0]"
		[Register ("getData", "()[B", "")]
		public unsafe byte[] GetData ()
		{
			const string __id = "getData.()[B";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Copies the Java byte[] into a new managed byte array and frees the local
				// reference, so later writes to the result do not reach Java.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='EldarelVisionDocument']/method[@name='getJpeg' and count(parameter)=0]"
		[Register ("getJpeg", "()[B", "")]
		public unsafe byte[] GetJpeg ()
		{
			const string __id = "getJpeg.()[B";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Same conversion as GetData; the two differ only in which Java method supplies
				// the bytes.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='EldarelVisionDocument']/method[@name='writeToParcel' and count(parameter)=2 and parameter[1][@type='android.os.Parcel'] and parameter[2][@type='int']]"
		[Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "")]
		public unsafe void WriteToParcel (global::Android.OS.Parcel dest, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags flags)
		{
			const string __id = "writeToParcel.(Landroid/os/Parcel;I)V";
			try {
				// Two stack slots: the Parcel handle, or zero for null, then the flags as their
				// int value.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((dest == null) ? IntPtr.Zero : ((global::Java.Lang.Object) dest).Handle);
				__args [1] = new JniArgumentValue ((int) flags);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps dest reachable until the Java call has returned, so the Parcel's handle
				// stays valid while Java writes into it.
				global::System.GC.KeepAlive (dest);
			}
		}
	}

	[global::Android.Runtime.Register ("net/eldarel/android/vision/document/EldarelVisionDocument", DoNotGenerateAcw=true)]
	internal partial class EldarelVisionDocumentInvoker : EldarelVisionDocument {

		/// <summary>
		/// Wraps a Java object whose concrete class extends EldarelVisionDocument; every member is
		/// inherited from the base.
		/// </summary>
		public EldarelVisionDocumentInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// Same Java class name, but keyed to the invoker type, so ThresholdType here reports
		/// EldarelVisionDocumentInvoker.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/document/EldarelVisionDocument", typeof (EldarelVisionDocumentInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
	}
}
