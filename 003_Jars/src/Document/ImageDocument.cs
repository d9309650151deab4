/*
 * Exposes the Java ImageDocument's orientation, device type, format and rotation members to
 * managed code and lets a managed subclass override them. Each getter or method sends its call
 * through _members using a "name.signature" key. InvokeVirtual* can fall back to a non-virtual
 * call for managed subclasses, so an override that calls the base member reaches the Java code and
 * does not loop back into itself. For calls that start in Java, each member's Register attribute
 * names a Get…Handler that builds a native delegate once and caches it in a cb_ field. That
 * delegate points at an n_ method, which finds the managed object and calls the virtual member.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Document
{
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='ImageDocument']"
	[global::Android.Runtime.Register ("net/eldarel/android/vision/document/ImageDocument", DoNotGenerateAcw=true)]
	public partial class ImageDocument : global::Net.Eldarel.Android.Vision.Document.EldarelVisionDocument
	{
		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='ImageDocument']/field[@name='CREATOR']"
		[Register ("CREATOR")]
		public static new global::Android.OS.IParcelableCreator Creator {
			get {
				// The new modifier hides the inherited Creator; because the read goes through this
				// type's _members, it returns the CREATOR field of ImageDocument's own Java class.
				return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (_members.StaticFields.GetObjectValue ("CREATOR.Landroid/os/Parcelable$Creator;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType give this type's Java class and managed type, so the
		/// base class can tell calls on exactly ImageDocument from calls on a subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists, with transfer deciding whether the wrapper
		/// takes over javaReference; being protected, it can't be called directly from outside the
		/// type hierarchy.
		/// </summary>
		protected ImageDocument (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Native delegate cache; GetGetDeviceOrientationHandler fills it on first request and
		/// reuses it afterwards.
		/// </summary>
		static Delegate cb_getDeviceOrientation;
		public virtual unsafe string DeviceOrientation {
			[global::Android.Runtime.Register ("getDeviceOrientation", "()Ljava/lang/String;", "GetGetDeviceOrientationHandler")]
			get {
				// The Java getter returns a local string reference; GetString copies it into a
				// managed string and, because of TransferLocalRef, deletes the reference.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getDeviceOrientation.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Converted code")]
		static Delegate GetGetDeviceOrientationHandler ()
		{
			// CreateDelegate wraps n_GetDeviceOrientation so the runtime can register it as the
			// native body of Java's getDeviceOrientation.
			if (cb_getDeviceOrientation == null)
				cb_getDeviceOrientation = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDeviceOrientation);
			return cb_getDeviceOrientation;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Converted code")]
		static IntPtr n_GetDeviceOrientation (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because native__this belongs to the Java caller, so the wrapper must
			// not delete it.
			global::Net.Eldarel.Android.Vision.Document.ImageDocument __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Document.ImageDocument> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads the property virtually, so a managed override supplies the value; NewString
			// makes a new local reference that becomes the native method's return value.
			return JNIEnv.NewString (__this.DeviceOrientation);
		}

		static Delegate cb_getDeviceType;
		public virtual unsafe string DeviceType {
			[global::Android.Runtime.Register ("getDeviceType", "()Ljava/lang/String;", "GetGetDeviceTypeHandler")]
			get {
				// Same string round trip as DeviceOrientation, but calls getDeviceType.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getDeviceType.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Converted code")]
		static Delegate GetGetDeviceTypeHandler ()
		{
			if (cb_getDeviceType == null)
				cb_getDeviceType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDeviceType);
			return cb_getDeviceType;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Converted code")]
		static IntPtr n_GetDeviceType (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Vision.Document.ImageDocument __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Document.ImageDocument> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.DeviceType);
		}

		static Delegate cb_getFormat;
		public virtual unsafe global::Net.Eldarel.Android.Vision.Document.ImageDocument.ImageFormat Format {
			[global::Android.Runtime.Register ("getFormat", "()Lnet/eldarel/android/vision/document/ImageDocument$ImageFormat;", "GetGetFormatHandler")]
			get {
				// Returns the ImageFormat wrapper for the enum constant the Java object reports;
				// GetObject takes over the returned local reference.
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Document.ImageDocument.ImageFormat> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getFormat.()Lnet/eldarel/android/vision/document/ImageDocument$ImageFormat;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Converted code")]
		static Delegate GetGetFormatHandler ()
		{
			if (cb_getFormat == null)
				cb_getFormat = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetFormat);
			return cb_getFormat;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Converted code")]
		static IntPtr n_GetFormat (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Vision.Document.ImageDocument __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Document.ImageDocument> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle converts the managed ImageFormat back into a local reference that
			// Java receives as the return value.
			return JNIEnv.ToLocalJniHandle (__this.Format);
		}

		static Delegate cb_getRotationDelta;
		public virtual unsafe int RotationDelta {
			[global::Android.Runtime.Register ("getRotationDelta", "()I", "GetGetRotationDeltaHandler")]
			get {
				// An int comes back by value, so there is no reference to release.
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getRotationDelta.()I", this, null);
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Converted code")]
		static Delegate GetGetRotationDeltaHandler ()
		{
			if (cb_getRotationDelta == null)
				cb_getRotationDelta = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetRotationDelta);
			return cb_getRotationDelta;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Converted code")]
		static int n_GetRotationDelta (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Vision.Document.ImageDocument __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Document.ImageDocument> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returned as a plain int; no JNI conversion is needed in this direction.
			return __this.RotationDelta;
		}

		static Delegate cb_setRotationForDisplay_I;
		[global::Android.Runtime.Register ("setRotationForDisplay", "(I)V", "GetSetRotationForDisplay_IHandler")]
		public virtual unsafe void SetRotationForDisplay (int degrees)
		{
			// The one-slot argument array lives on the stack and is valid only for this call.
			// Managed code passes degrees through unchanged, with no range check.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (degrees);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setRotationForDisplay.(I)V", this, __args);
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Converted code")]
		static Delegate GetSetRotationForDisplay_IHandler ()
		{
			if (cb_setRotationForDisplay_I == null)
				cb_setRotationForDisplay_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetRotationForDisplay_I);
			return cb_setRotationForDisplay_I;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Converted code")]
		static void n_SetRotationForDisplay_I (IntPtr jnienv, IntPtr native__this, int degrees)
		{
			global::Net.Eldarel.Android.Vision.Document.ImageDocument __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Document.ImageDocument> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method, so a managed override handles calls that start on the Java
			// side.
			__this.SetRotationForDisplay (degrees);
		}

		static Delegate cb_updateRotationDeltaBy_I;
		[global::Android.Runtime.Register ("updateRotationDeltaBy", "(I)V", "GetUpdateRotationDeltaBy_IHandler")]
		public virtual unsafe void UpdateRotationDeltaBy (int degrees)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (degrees);
			// Same one-int argument pattern as SetRotationForDisplay, but calls
			// updateRotationDeltaBy; how the value changes RotationDelta is decided by the Java
			// implementation.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("updateRotationDeltaBy.(I)V", this, __args);
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Converted code")]
		static Delegate GetUpdateRotationDeltaBy_IHandler ()
		{
			if (cb_updateRotationDeltaBy_I == null)
				cb_updateRotationDeltaBy_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_UpdateRotationDeltaBy_I);
			return cb_updateRotationDeltaBy_I;
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Style", "IDE1006:Naming Styles", Justification = "Converted code")]
		static void n_UpdateRotationDeltaBy_I (IntPtr jnienv, IntPtr native__this, int degrees)
		{
			global::Net.Eldarel.Android.Vision.Document.ImageDocument __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Document.ImageDocument> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.UpdateRotationDeltaBy (degrees);
		}

		/// <summary>
		/// Every member above uses this table. It is set up before its first use, wherever it sits
		/// in the class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/document/ImageDocument", typeof (ImageDocument));
	}
}
