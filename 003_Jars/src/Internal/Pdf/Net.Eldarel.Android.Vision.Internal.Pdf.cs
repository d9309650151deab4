/*
 * Wraps a Java Parcelable object that stands for a PDF source. Managed code can create one from a
 * document object or a Uri, ask for its page count (blocking or through a callback), ask whether
 * it is password protected, and write it into a Parcel. Every call goes through the shared static
 * _members table, which resolves the Java class and its methods by their JNI signatures. Java
 * references that come back are wrapped as managed peers, which take ownership of the returned
 * local reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Internal.Pdf
{
	[global::Android.Runtime.Register ("net/eldarel/android/vision/internal/pdf/Pdf", DoNotGenerateAcw=true)]
	public sealed class Pdf : global::Java.Lang.Object, global::Android.OS.IParcelable {

		/// <summary>
		/// One lookup table per type for the Java class. Each member below names its Java method as
		/// "name.signature", so that text must match the Java method exactly or the lookup fails
		/// when the call is made.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/internal/pdf/Pdf", typeof (Pdf));

		[global::Android.Runtime.Register ("CREATOR")]
		public static global::Android.OS.IParcelableCreator Creator {
			get {
				// Reads the Java static CREATOR field again on every access and wraps it.
				// TransferLocalRef hands the fresh local reference to the wrapper, so it does not
				// pile up.
				return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (_members.StaticFields.GetObjectValue ("CREATOR.Landroid/os/Parcelable$Creator;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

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
		/// Used when a Java reference to a Pdf is wrapped, as FromDocument and FromUri do through
		/// GetObject. The transfer argument says whether the wrapper takes over that reference.
		/// </summary>
		internal Pdf (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register ("describeContents", "()I", "")]
		public unsafe int DescribeContents ()
		{
			// Calls the Java method directly on this instance; it has no parameters, so null is
			// passed for the argument block.
			return _members.InstanceMethods.InvokeAbstractInt32Method ("describeContents.()I", this, null);
		}

		[global::Android.Runtime.Register ("fromDocument", "(Lnet/eldarel/android/vision/document/PdfDocument;)Lnet/eldarel/android/vision/internal/pdf/Pdf;", "")]
		public static unsafe global::Net.Eldarel.Android.Vision.Internal.Pdf.Pdf FromDocument (global::Net.Eldarel.Android.Vision.Document.PdfDocument document)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null document is not rejected here; it is sent as a zero JNI handle, and the Java
			// method decides what happens.
			__args [0] = new JniArgumentValue (document == null ? IntPtr.Zero : ((global::Java.Lang.Object) document).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod ("fromDocument.(Lnet/eldarel/android/vision/document/PdfDocument;)Lnet/eldarel/android/vision/internal/pdf/Pdf;", __args);
			// The static Java factory returns a new local reference, and TransferLocalRef makes
			// the managed Pdf its owner.
			return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.Pdf.Pdf> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[global::Android.Runtime.Register ("fromUri", "(Landroid/net/Uri;)Lnet/eldarel/android/vision/internal/pdf/Pdf;", "")]
		public static unsafe global::Net.Eldarel.Android.Vision.Internal.Pdf.Pdf FromUri (global::Android.Net.Uri uri)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Same flow as FromDocument, with the Uri's handle as the single argument.
			__args [0] = new JniArgumentValue (uri == null ? IntPtr.Zero : ((global::Java.Lang.Object) uri).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod ("fromUri.(Landroid/net/Uri;)Lnet/eldarel/android/vision/internal/pdf/Pdf;", __args);
			return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.Pdf.Pdf> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[global::Android.Runtime.Register ("getPageCount", "(Landroid/content/Context;)I", "")]
		public unsafe int GetPageCount (global::Android.Content.Context context)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			// Blocking form: the page count comes back directly as the Java int result. The
			// overload below returns nothing and leaves the count to its callback.
			return _members.InstanceMethods.InvokeAbstractInt32Method ("getPageCount.(Landroid/content/Context;)I", this, __args);
		}

		[global::Android.Runtime.Register ("getPageCount", "(Landroid/content/Context;Lnet/eldarel/android/vision/AsyncCallback;)V", "")]
		public unsafe void GetPageCount (global::Android.Content.Context context, global::Net.Eldarel.Android.Vision.IAsyncCallback asyncCallback)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			// The callback is passed by its Java handle, so it must be a Java-backed object or the
			// cast to Java.Lang.Object throws. A null callback becomes a zero handle.
			__args [1] = new JniArgumentValue (asyncCallback == null ? IntPtr.Zero : ((global::Java.Lang.Object) asyncCallback).Handle);
			_members.InstanceMethods.InvokeAbstractVoidMethod ("getPageCount.(Landroid/content/Context;Lnet/eldarel/android/vision/AsyncCallback;)V", this, __args);
		}

		[global::Android.Runtime.Register ("isPasswordProtected", "(Landroid/content/Context;)Z", "")]
		public unsafe bool IsPasswordProtected (global::Android.Content.Context context)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			return _members.InstanceMethods.InvokeAbstractBooleanMethod ("isPasswordProtected.(Landroid/content/Context;)Z", this, __args);
		}

		[global::Android.Runtime.Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "")]
		public unsafe void WriteToParcel (global::Android.OS.Parcel dest, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags flags)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (dest == null ? IntPtr.Zero : ((global::Java.Lang.Object) dest).Handle);
			__args [1] = new JniArgumentValue ((int) flags);
			_members.InstanceMethods.InvokeAbstractVoidMethod ("writeToParcel.(Landroid/os/Parcel;I)V", this, __args);
		}
	}
}
