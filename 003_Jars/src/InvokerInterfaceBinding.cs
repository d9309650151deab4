/*
 * Wraps Java objects that implement the CancellationToken and Document interfaces so managed code
 * can use them through ICancellationToken and IDocument. Each invoker checks the handle's class in
 * Validate before the base constructor runs. It then keeps a global reference to the object's
 * runtime class, which serves as ThresholdClass and as the class for lazy GetMethodID lookups
 * cached per instance in id_ fields. Each member pairs a wrapper that calls into Java with a
 * static n_ callback, reached through a cached delegate, that lets Java call the managed
 * implementation instead.
 */
namespace Net.Eldarel.Android.Vision.Util{
	[global::Android.Runtime.RegisterAttribute ("net/eldarel/android/vision/util/CancellationToken", DoNotGenerateAcw=true)]
	internal class ICancellationTokenInvoker : global::Java.Lang.Object, global::Net.Eldarel.Android.Vision.Util.ICancellationToken {

		/// <summary>
		/// Static JNI member table keyed to the interface's Java name. The java_class_ref property
		/// below comes from it and is used only for the instance check in Validate.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("net/eldarel/android/vision/util/CancellationToken", typeof (ICancellationTokenInvoker));

		static global::System.IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Returns the wrapped object's concrete Java class captured in the constructor, not the
		/// interface class held in _members.
		/// </summary>
		protected override global::System.IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference owned by this instance. It is set in the constructor and released in
		/// Dispose.
		/// </summary>
		global::System.IntPtr class_ref;

		/// <summary>
		/// Resolves handle to an ICancellationToken through Java.Lang.Object.GetObject, and
		/// transfer states whether the caller's reference is handed over.
		/// </summary>
		public static global::Net.Eldarel.Android.Vision.Util.ICancellationToken GetObject (global::System.IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Util.ICancellationToken> (handle, transfer);
		}

		/// <summary>
		/// Runs from the constructor initializer, so a handle whose object does not implement the
		/// interface throws before the base class takes it. For a java.lang.String instance, for
		/// example, the message names java.lang.String and
		/// net.eldarel.android.vision.util.CancellationToken.
		/// </summary>
		static global::System.IntPtr Validate (global::System.IntPtr handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new global::System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "net.eldarel.android.vision.util.CancellationToken"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The zero check and the reset below mean a repeated Dispose deletes the global class
			// reference only once, before the base releases the object.
			if (this.class_ref != global::System.IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = global::System.IntPtr.Zero;
			base.Dispose (disposing);
		}

		public ICancellationTokenInvoker (global::System.IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass yields a local reference that is valid only in the current JNI frame.
			// It is promoted to a global reference for the invoker's lifetime, and the local one
			// is deleted at once so the local reference table does not fill up.
			global::System.IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (Handle);
			this.class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}

		static global::System.Delegate cb_cancel;
		/// <summary>
		/// The first call wraps n_Cancel in a delegate and stores it in cb_cancel, and later calls
		/// return that same delegate.
		/// </summary>
		static global::System.Delegate GetCancelHandler ()
		{
			if (cb_cancel == null)
				cb_cancel = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new global::System.Action<global::System.IntPtr, global::System.IntPtr> (n_Cancel));
			return cb_cancel;
		}

		/// <summary>
		/// Java-to-managed path: native__this is resolved to its managed ICancellationToken without
		/// taking ownership, then Cancel runs on that object.
		/// </summary>
		static void n_Cancel (global::System.IntPtr jnienv, global::System.IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Util.ICancellationToken> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.Cancel ();
		}

		/// <summary>
		/// Per-instance cache of the cancel method ID. It stays zero until the first call, which
		/// resolves it against class_ref.
		/// </summary>
		global::System.IntPtr id_cancel;
		public void Cancel ()
		{
			if (id_cancel == global::System.IntPtr.Zero)
				id_cancel = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "cancel", "()V");
			// No argument array is passed, matching the ()V signature looked up above.
			global::Android.Runtime.JNIEnv.CallVoidMethod (Handle, id_cancel);
		}
	}
}

namespace Net.Eldarel.Android.Vision {
	/// <summary>
	/// Same pattern as ICancellationTokenInvoker, applied to the Document interface. Each getter
	/// fetches its method ID lazily and converts the Java result, and each n_ callback converts a
	/// managed result back to JNI.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("net/eldarel/android/vision/Document", DoNotGenerateAcw=true)]
	internal class IDocumentInvoker : global::Java.Lang.Object, global::Net.Eldarel.Android.Vision.IDocument {

		/// <summary>
		/// Static member table for the Document interface. It supplies java_class_ref for Validate
		/// and the managed type for ThresholdType.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("net/eldarel/android/vision/Document", typeof (IDocumentInvoker));

		static global::System.IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the document object's runtime Java class held in class_ref, not the interface
		/// class from _members.
		/// </summary>
		protected override global::System.IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the object's runtime class, owned by this instance until Dispose.
		/// Every id_ field below is resolved against it.
		/// </summary>
		global::System.IntPtr class_ref;

		public static global::Net.Eldarel.Android.Vision.IDocument GetObject (global::System.IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (handle, transfer);
		}

		/// <summary>
		/// Rejects any handle whose object is not a net.eldarel.android.vision.Document, throwing
		/// an InvalidCastException that names the actual class, before the base constructor runs.
		/// </summary>
		static global::System.IntPtr Validate (global::System.IntPtr handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new global::System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "net.eldarel.android.vision.Document"));
			return handle;
		}

		/// <summary>
		/// Deletes the class global reference once and zeroes the field so a later Dispose skips
		/// it, then lets the base dispose of the object itself.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != global::System.IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = global::System.IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Validate runs inside the base initializer. Only after it passes is the class reference
		/// taken, first as a local reference and then promoted to a global one.
		/// </summary>
		public IDocumentInvoker (global::System.IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			global::System.IntPtr local_ref = global::Android.Runtime.JNIEnv.GetObjectClass (Handle);
			this.class_ref = global::Android.Runtime.JNIEnv.NewGlobalRef (local_ref);
			global::Android.Runtime.JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Lazily created delegate for the getId callback. This field and the other cb_ fields are
		/// static, so a single delegate per member is shared by all instances.
		/// </summary>
		static global::System.Delegate cb_getId;
		static global::System.Delegate GetGetIdHandler ()
		{
			if (cb_getId == null)
				cb_getId = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new global::System.Func<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr> (n_GetId));
			return cb_getId;
		}

		/// <summary>
		/// Called from Java. The managed Id string is turned into a new Java string, and its local
		/// reference is the return value.
		/// </summary>
		static global::System.IntPtr n_GetId (global::System.IntPtr jnienv, global::System.IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JNIEnv.NewString (__this.Id);
		}

		global::System.IntPtr id_getId;
		public string Id {
			get {
				if (id_getId == global::System.IntPtr.Zero)
					id_getId = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "getId", "()Ljava/lang/String;");
				// getId returns a local reference that GetString takes over through
				// TransferLocalRef, so the Java string is released after conversion.
				return global::Android.Runtime.JNIEnv.GetString (global::Android.Runtime.JNIEnv.CallObjectMethod (Handle, id_getId), global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

		static global::System.Delegate cb_getImportMethod;
		static global::System.Delegate GetGetImportMethodHandler ()
		{
			if (cb_getImportMethod == null)
				cb_getImportMethod = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new global::System.Func<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr> (n_GetImportMethod));
			return cb_getImportMethod;
		}

		static global::System.IntPtr n_GetImportMethod (global::System.IntPtr jnienv, global::System.IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle returns a fresh local reference to the Java object behind the
			// managed ImportMethod, and that reference is what the JNI caller receives.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.ImportMethod);
		}

		global::System.IntPtr id_getImportMethod;
		public global::Net.Eldarel.Android.Vision.DocumentImportMethod ImportMethod {
			get {
				if (id_getImportMethod == global::System.IntPtr.Zero)
					id_getImportMethod = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "getImportMethod", "()Lnet/eldarel/android/vision/Document$ImportMethod;");
				// The method ID is looked up with the Document$ImportMethod return type. GetObject
				// owns the local reference from the call and returns the DocumentImportMethod
				// wrapper.
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.DocumentImportMethod> (global::Android.Runtime.JNIEnv.CallObjectMethod (Handle, id_getImportMethod), global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

		static global::System.Delegate cb_getIntent;
		static global::System.Delegate GetGetIntentHandler ()
		{
			if (cb_getIntent == null)
				cb_getIntent = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new global::System.Func<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr> (n_GetIntent));
			return cb_getIntent;
		}

		static global::System.IntPtr n_GetIntent (global::System.IntPtr jnienv, global::System.IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The Intent goes back to Java the same way as ImportMethod, as a new local reference.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Intent);
		}

		global::System.IntPtr id_getIntent;
		public global::Android.Content.Intent Intent {
			get {
				if (id_getIntent == global::System.IntPtr.Zero)
					id_getIntent = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "getIntent", "()Landroid/content/Intent;");
				// Wraps the returned android.content.Intent reference, taking ownership of the
				// local reference.
				return global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (global::Android.Runtime.JNIEnv.CallObjectMethod (Handle, id_getIntent), global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

		static global::System.Delegate cb_isImported;
		static global::System.Delegate GetIsImportedHandler ()
		{
			if (cb_isImported == null)
				cb_isImported = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new global::System.Func<global::System.IntPtr, global::System.IntPtr, bool> (n_IsImported));
			return cb_isImported;
		}

		static bool n_IsImported (global::System.IntPtr jnienv, global::System.IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Booleans cross JNI by value, so no reference handling is needed in either direction.
			return __this.IsImported;
		}

		global::System.IntPtr id_isImported;
		public bool IsImported {
			get {
				if (id_isImported == global::System.IntPtr.Zero)
					id_isImported = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "isImported", "()Z");
				// The JNI boolean comes back directly as a managed bool, using the ID found
				// through the ()Z signature.
				return global::Android.Runtime.JNIEnv.CallBooleanMethod (Handle, id_isImported);
			}
		}

		static global::System.Delegate cb_isReviewable;
		static global::System.Delegate GetIsReviewableHandler ()
		{
			if (cb_isReviewable == null)
				cb_isReviewable = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new global::System.Func<global::System.IntPtr, global::System.IntPtr, bool> (n_IsReviewable));
			return cb_isReviewable;
		}

		static bool n_IsReviewable (global::System.IntPtr jnienv, global::System.IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Same by-value path as IsImported.
			return __this.IsReviewable;
		}

		global::System.IntPtr id_isReviewable;
		public bool IsReviewable {
			get {
				if (id_isReviewable == global::System.IntPtr.Zero)
					id_isReviewable = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "isReviewable", "()Z");
				return global::Android.Runtime.JNIEnv.CallBooleanMethod (Handle, id_isReviewable);
			}
		}

		static global::System.Delegate cb_getMimeType;
		static global::System.Delegate GetGetMimeTypeHandler ()
		{
			if (cb_getMimeType == null)
				cb_getMimeType = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new global::System.Func<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr> (n_GetMimeType));
			return cb_getMimeType;
		}

		static global::System.IntPtr n_GetMimeType (global::System.IntPtr jnienv, global::System.IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Like n_GetId, this builds a new Java string from the managed MimeType.
			return global::Android.Runtime.JNIEnv.NewString (__this.MimeType);
		}

		global::System.IntPtr id_getMimeType;
		public string MimeType {
			get {
				if (id_getMimeType == global::System.IntPtr.Zero)
					id_getMimeType = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "getMimeType", "()Ljava/lang/String;");
				// Same conversion as Id: the local string reference is released once GetString has
				// read it.
				return global::Android.Runtime.JNIEnv.GetString (global::Android.Runtime.JNIEnv.CallObjectMethod (Handle, id_getMimeType), global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

		static global::System.Delegate cb_getRotationForDisplay;
#pragma warning disable 0169
		/// <summary>
		/// This handler and n_GetRotationForDisplay are marked Obsolete and sit inside a block that
		/// silences warning 0169. Their lookup-and-cache logic matches the other handlers.
		/// </summary>
		[global::System.Obsolete]
		static global::System.Delegate GetGetRotationForDisplayHandler ()
		{
			if (cb_getRotationForDisplay == null)
				cb_getRotationForDisplay = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new global::System.Func<global::System.IntPtr, global::System.IntPtr, int> (n_GetRotationForDisplay));
			return cb_getRotationForDisplay;
		}

		[global::System.Obsolete]
		static int n_GetRotationForDisplay (global::System.IntPtr jnienv, global::System.IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return __this.RotationForDisplay;
		}
#pragma warning restore 0169

		global::System.IntPtr id_getRotationForDisplay;
		public int RotationForDisplay {
			get {
				if (id_getRotationForDisplay == global::System.IntPtr.Zero)
					id_getRotationForDisplay = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "getRotationForDisplay", "()I");
				// The int result comes back by value through CallIntMethod, so no reference needs
				// releasing.
				return global::Android.Runtime.JNIEnv.CallIntMethod (Handle, id_getRotationForDisplay);
			}
		}

		static global::System.Delegate cb_getSource;
		static global::System.Delegate GetGetSourceHandler ()
		{
			if (cb_getSource == null)
				cb_getSource = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new global::System.Func<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr> (n_GetSource));
			return cb_getSource;
		}

		static global::System.IntPtr n_GetSource (global::System.IntPtr jnienv, global::System.IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Source is returned to Java as a new local reference to its underlying object.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Source);
		}

		global::System.IntPtr id_getSource;
		public global::Net.Eldarel.Android.Vision.DocumentSource Source {
			get {
				if (id_getSource == global::System.IntPtr.Zero)
					id_getSource = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "getSource", "()Lnet/eldarel/android/vision/Document$Source;");
				// Looked up with the Document$Source signature, and the wrapper takes over the
				// returned local reference.
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.DocumentSource> (global::Android.Runtime.JNIEnv.CallObjectMethod (Handle, id_getSource), global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

		static global::System.Delegate cb_getType;
		static global::System.Delegate GetGetTypeHandler ()
		{
			if (cb_getType == null)
				cb_getType = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new global::System.Func<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr> (n_GetType));
			return cb_getType;
		}

		static global::System.IntPtr n_GetType (global::System.IntPtr jnienv, global::System.IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Type follows the same conversion as Source, using the Document$Type class.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Type);
		}

		global::System.IntPtr id_getType;
		public global::Net.Eldarel.Android.Vision.DocumentType Type {
			get {
				if (id_getType == global::System.IntPtr.Zero)
					id_getType = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "getType", "()Lnet/eldarel/android/vision/Document$Type;");
				// Looked up with the Document$Type signature, and ownership of the local reference
				// passes to the DocumentType wrapper.
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.DocumentType> (global::Android.Runtime.JNIEnv.CallObjectMethod (Handle, id_getType), global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

		static global::System.Delegate cb_getUri;
		static global::System.Delegate GetGetUriHandler ()
		{
			if (cb_getUri == null)
				cb_getUri = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new global::System.Func<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr> (n_GetUri));
			return cb_getUri;
		}

		static global::System.IntPtr n_GetUri (global::System.IntPtr jnienv, global::System.IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The managed Uri goes back to Java as a local JNI reference.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Uri);
		}

		global::System.IntPtr id_getUri;
		public global::Android.Net.Uri Uri {
			get {
				if (id_getUri == global::System.IntPtr.Zero)
					id_getUri = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "getUri", "()Landroid/net/Uri;");
				// Wraps the returned android.net.Uri, taking ownership of its local reference.
				return global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (global::Android.Runtime.JNIEnv.CallObjectMethod (Handle, id_getUri), global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

		static global::System.Delegate cb_getData;
		static global::System.Delegate GetGetDataHandler ()
		{
			if (cb_getData == null)
				cb_getData = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new global::System.Func<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr> (n_GetData));
			return cb_getData;
		}

		static global::System.IntPtr n_GetData (global::System.IntPtr jnienv, global::System.IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// NewArray turns the managed bytes into a Java byte[] and returns it as a local
			// reference.
			return global::Android.Runtime.JNIEnv.NewArray (__this.GetData ());
		}

		global::System.IntPtr id_getData;
		public byte[] GetData ()
		{
			if (id_getData == global::System.IntPtr.Zero)
				id_getData = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "getData", "()[B");
			// GetArray takes over the local reference to the Java byte[] and builds a managed byte
			// array from it. The typeof(byte) argument selects the element conversion, and the
			// cast then restores the static type.
			return (byte[]) global::Android.Runtime.JNIEnv.GetArray (global::Android.Runtime.JNIEnv.CallObjectMethod (Handle, id_getData), global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		static global::System.Delegate cb_getJpeg;
#pragma warning disable 0169
		/// <summary>
		/// Marked Obsolete like the rotation handler, and it follows the same byte-array path as
		/// GetData.
		/// </summary>
		[global::System.Obsolete]
		static global::System.Delegate GetGetJpegHandler ()
		{
			if (cb_getJpeg == null)
				cb_getJpeg = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new global::System.Func<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr> (n_GetJpeg));
			return cb_getJpeg;
		}

		[global::System.Obsolete]
		static global::System.IntPtr n_GetJpeg (global::System.IntPtr jnienv, global::System.IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JNIEnv.NewArray (__this.GetJpeg ());
		}
#pragma warning restore 0169

		global::System.IntPtr id_getJpeg;
		public byte[] GetJpeg ()
		{
			if (id_getJpeg == global::System.IntPtr.Zero)
				id_getJpeg = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "getJpeg", "()[B");
			// Same conversion as GetData, but called against getJpeg.
			return (byte[]) global::Android.Runtime.JNIEnv.GetArray (global::Android.Runtime.JNIEnv.CallObjectMethod (Handle, id_getJpeg), global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		static global::System.Delegate cb_describeContents;
		static global::System.Delegate GetDescribeContentsHandler ()
		{
			if (cb_describeContents == null)
				cb_describeContents = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new global::System.Func<global::System.IntPtr, global::System.IntPtr, int> (n_DescribeContents));
			return cb_describeContents;
		}

		static int n_DescribeContents (global::System.IntPtr jnienv, global::System.IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The int result is passed through unchanged.
			return __this.DescribeContents ();
		}

		global::System.IntPtr id_describeContents;
		public int DescribeContents ()
		{
			if (id_describeContents == global::System.IntPtr.Zero)
				id_describeContents = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "describeContents", "()I");
			// Calls describeContents on the wrapped object and returns its int as is.
			return global::Android.Runtime.JNIEnv.CallIntMethod (Handle, id_describeContents);
		}

		static global::System.Delegate cb_writeToParcel_Landroid_os_Parcel_I;
		static global::System.Delegate GetWriteToParcel_Landroid_os_Parcel_IHandler ()
		{
			if (cb_writeToParcel_Landroid_os_Parcel_I == null)
				cb_writeToParcel_Landroid_os_Parcel_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr, int> (n_WriteToParcel_Landroid_os_Parcel_I));
			return cb_writeToParcel_Landroid_os_Parcel_I;
		}

		/// <summary>
		/// Java calls this with a Parcel reference and flag bits. The Parcel is wrapped without
		/// taking ownership because the caller still holds it, and the int flags are cast to
		/// ParcelableWriteFlags before WriteToParcel runs.
		/// </summary>
		static void n_WriteToParcel_Landroid_os_Parcel_I (global::System.IntPtr jnienv, global::System.IntPtr native__this, global::System.IntPtr native_dest, int native_flags)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var dest = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_dest, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var flags = (global::Android.OS.ParcelableWriteFlags) native_flags;
			__this.WriteToParcel (dest, flags);
		}

		global::System.IntPtr id_writeToParcel_Landroid_os_Parcel_I;
		public unsafe void WriteToParcel (global::Android.OS.Parcel dest, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags flags)
		{
			if (id_writeToParcel_Landroid_os_Parcel_I == global::System.IntPtr.Zero)
				id_writeToParcel_Landroid_os_Parcel_I = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "writeToParcel", "(Landroid/os/Parcel;I)V");
			// Two stack-allocated JNI argument slots: the Parcel handle (a Java null when dest is
			// null), then the flags as a plain int.
			global::Android.Runtime.JValue* __args = stackalloc global::Android.Runtime.JValue [2];
			__args [0] = new global::Android.Runtime.JValue ((dest == null) ? global::System.IntPtr.Zero : dest.Handle);
			__args [1] = new global::Android.Runtime.JValue ((int) flags);
			// Invokes writeToParcel with those two arguments, matching the (Landroid/os/Parcel;I)V
			// signature; the call returns nothing.
			global::Android.Runtime.JNIEnv.CallVoidMethod (Handle, id_writeToParcel_Landroid_os_Parcel_I, __args);
		}
	}
}
