/*
 * Wraps a Java object that implements the camera fragment listener interface, so managed code can
 * use it as an ICameraFragmentListener. Outgoing calls use JNI: each interface method looks up its
 * Java method ID once on the wrapped object's runtime class, packs the arguments into a JValue
 * array and calls CallVoidMethod on the wrapped handle. Incoming calls run the other way: each
 * static n_ method resolves managed objects for the receiver and arguments and forwards them to
 * the interface method. Each Get...Handler method builds and caches a delegate around its n_
 * method. The constructor's global class reference serves every lookup and is released in Dispose.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Camera {

[global::Android.Runtime.Register ("net/eldarel/android/vision/camera/CameraFragmentListener", DoNotGenerateAcw=true)]
internal class ICameraFragmentListenerInvoker : Java.Lang.Object, ICameraFragmentListener {
	/// <summary>
	/// The Java class of the listener interface itself, taken from _members; Validate uses it for
	/// the type check. It differs from class_ref, which is the wrapped object's own class.
	/// </summary>
	static IntPtr java_class_ref {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get {return _members;}
	}

	/// <summary>
	/// Returns the class_ref captured in the constructor, which is IntPtr.Zero once Dispose has
	/// run.
	/// </summary>
	protected override IntPtr ThresholdClass {
		get { return class_ref; }
	}

	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Static and shared by all instances; it pairs the Java interface name with this managed type,
	/// and java_class_ref, JniPeerMembers and ThresholdType all read from it.
	/// </summary>
	static readonly JniPeerMembers _members =  new XAPeerMembers ("net/eldarel/android/vision/camera/CameraFragmentListener", typeof (ICameraFragmentListenerInvoker));

	/// <summary>
	/// Global reference to the wrapped object's runtime class, owned by this instance: created in
	/// the constructor, used for every GetMethodID lookup and deleted in Dispose.
	/// </summary>
	IntPtr class_ref;

	/// <summary>
	/// Resolves or creates a managed wrapper for a Java handle through the runtime's peer lookup;
	/// transfer says whether ownership of the handle reference passes to the result.
	/// </summary>
	public static ICameraFragmentListener GetObject (IntPtr handle, JniHandleOwnership transfer)
	{
		return global::Java.Lang.Object.GetObject<ICameraFragmentListener> (handle, transfer);
	}

	/// <summary>
	/// Runs before the base constructor takes the handle. A Java object that does not implement the
	/// interface is therefore rejected with an InvalidCastException naming its actual class instead
	/// of being wrapped.
	/// </summary>
	static IntPtr Validate (IntPtr handle)
	{
		if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
			throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
					JNIEnv.GetClassNameFromInstance (handle), "net.eldarel.android.vision.camera.CameraFragmentListener"));
		return handle;
	}

	protected override void Dispose (bool disposing)
	{
		// Deletes the global class reference at most once: the field is zeroed afterwards, so a
		// repeated Dispose skips the delete.
		if (this.class_ref != IntPtr.Zero)
			JNIEnv.DeleteGlobalRef (this.class_ref);
		this.class_ref = IntPtr.Zero;
		base.Dispose (disposing);
	}

	public ICameraFragmentListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
	{
		// GetObjectClass returns a local reference that is valid only during the current native
		// frame. It is promoted to a global reference kept in class_ref, and the local one is
		// released at once to free its slot in the local reference table.
		IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
		class_ref = JNIEnv.NewGlobalRef (local_ref);
		JNIEnv.DeleteLocalRef (local_ref);
	}
	/// <summary>
	/// Cached delegate for the Java-to-managed path of this callback. Because it is held in a
	/// static field, one instance is made per process and stays reachable for as long as the type
	/// is loaded.
	/// </summary>
	static Delegate cb_onCheckImportedDocument_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_camera_CameraFragmentListener_DocumentCheckResultCallback_;
#pragma warning disable 0169
	static Delegate GetOnCheckImportedDocument_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_camera_CameraFragmentListener_DocumentCheckResultCallback_Handler ()
	{
		// Created on first request only; JNINativeWrapper.CreateDelegate wraps the n_ method,
		// whose Action signature takes the JNI environment, the receiver and the two object
		// arguments, all as raw IntPtr handles.
		if (cb_onCheckImportedDocument_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_camera_CameraFragmentListener_DocumentCheckResultCallback_ == null)
			cb_onCheckImportedDocument_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_camera_CameraFragmentListener_DocumentCheckResultCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnCheckImportedDocument_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_camera_CameraFragmentListener_DocumentCheckResultCallback_);
		return cb_onCheckImportedDocument_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_camera_CameraFragmentListener_DocumentCheckResultCallback_;
	}

	static void n_OnCheckImportedDocument_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_camera_CameraFragmentListener_DocumentCheckResultCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
	{
		// DoNotTransfer is used for the receiver and both arguments because these are local
		// references owned by the calling JNI frame, so the wrappers must not delete them.
		ICameraFragmentListener __this = global::Java.Lang.Object.GetObject<ICameraFragmentListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		global::Net.Eldarel.Android.Vision.IDocument p0 = (global::Net.Eldarel.Android.Vision.IDocument)global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (native_p0, JniHandleOwnership.DoNotTransfer);
		global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentListenerDocumentCheckResultCallback p1 = (global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentListenerDocumentCheckResultCallback)global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentListenerDocumentCheckResultCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
		__this.OnCheckImportedDocument (p0, p1);
	}
#pragma warning restore 0169

	IntPtr id_onCheckImportedDocument_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_camera_CameraFragmentListener_DocumentCheckResultCallback_;
	public unsafe void OnCheckImportedDocument (global::Net.Eldarel.Android.Vision.IDocument p0, global::Net.Eldarel.Android.Vision.Camera.ICameraFragmentListenerDocumentCheckResultCallback p1)
	{
		// The method ID is looked up on the first call only and then reused. The descriptor names
		// two object parameters, the document and the nested callback type (the $ marks a nested
		// class), and a void return.
		if (id_onCheckImportedDocument_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_camera_CameraFragmentListener_DocumentCheckResultCallback_ == IntPtr.Zero)
			id_onCheckImportedDocument_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_camera_CameraFragmentListener_DocumentCheckResultCallback_ = JNIEnv.GetMethodID (class_ref, "onCheckImportedDocument", "(Lnet/eldarel/android/vision/Document;Lnet/eldarel/android/vision/camera/CameraFragmentListener$DocumentCheckResultCallback;)V");
		// stackalloc keeps the argument array on the stack for the duration of this call, which is
		// why the method is marked unsafe.
		JValue* __args = stackalloc JValue [2];
		// A null argument becomes IntPtr.Zero, which Java receives as null. Otherwise the
		// interface value is cast to Java.Lang.Object to reach its JNI handle, so the cast throws
		// if the argument is a managed type that is not a Java object.
		__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
		__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
		JNIEnv.CallVoidMethod  (Handle, id_onCheckImportedDocument_Lnet_eldarel_android_vision_Document_Lnet_eldarel_android_vision_camera_CameraFragmentListener_DocumentCheckResultCallback_, __args);
	}

	static Delegate cb_onDocumentAvailable_Lnet_eldarel_android_vision_Document_;
#pragma warning disable 0169
	static Delegate GetOnDocumentAvailable_Lnet_eldarel_android_vision_Document_Handler ()
	{
		// Same once-only caching as the other Get...Handler methods; here the Action has one
		// object argument after the JNI environment and the receiver.
		if (cb_onDocumentAvailable_Lnet_eldarel_android_vision_Document_ == null)
			cb_onDocumentAvailable_Lnet_eldarel_android_vision_Document_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnDocumentAvailable_Lnet_eldarel_android_vision_Document_);
		return cb_onDocumentAvailable_Lnet_eldarel_android_vision_Document_;
	}

	static void n_OnDocumentAvailable_Lnet_eldarel_android_vision_Document_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		ICameraFragmentListener __this = global::Java.Lang.Object.GetObject<ICameraFragmentListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		global::Net.Eldarel.Android.Vision.IDocument p0 = (global::Net.Eldarel.Android.Vision.IDocument)global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (native_p0, JniHandleOwnership.DoNotTransfer);
		__this.OnDocumentAvailable (p0);
	}
#pragma warning restore 0169

	IntPtr id_onDocumentAvailable_Lnet_eldarel_android_vision_Document_;
	public unsafe void OnDocumentAvailable (global::Net.Eldarel.Android.Vision.IDocument p0)
	{
		if (id_onDocumentAvailable_Lnet_eldarel_android_vision_Document_ == IntPtr.Zero)
			id_onDocumentAvailable_Lnet_eldarel_android_vision_Document_ = JNIEnv.GetMethodID (class_ref, "onDocumentAvailable", "(Lnet/eldarel/android/vision/Document;)V");
		JValue* __args = stackalloc JValue [1];
		__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
		JNIEnv.CallVoidMethod  (Handle, id_onDocumentAvailable_Lnet_eldarel_android_vision_Document_, __args);
	}

	static Delegate cb_onError_Lnet_eldarel_android_vision_EldarelVisionError_;
#pragma warning disable 0169
	static Delegate GetOnError_Lnet_eldarel_android_vision_EldarelVisionError_Handler ()
	{
		if (cb_onError_Lnet_eldarel_android_vision_EldarelVisionError_ == null)
			cb_onError_Lnet_eldarel_android_vision_EldarelVisionError_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnError_Lnet_eldarel_android_vision_EldarelVisionError_);
		return cb_onError_Lnet_eldarel_android_vision_EldarelVisionError_;
	}

	static void n_OnError_Lnet_eldarel_android_vision_EldarelVisionError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		ICameraFragmentListener __this = global::Java.Lang.Object.GetObject<ICameraFragmentListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		global::Net.Eldarel.Android.Vision.EldarelVisionError p0 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVisionError> (native_p0, JniHandleOwnership.DoNotTransfer);
		__this.OnError (p0);
	}
#pragma warning restore 0169

	IntPtr id_onError_Lnet_eldarel_android_vision_EldarelVisionError_;
	public unsafe void OnError (global::Net.Eldarel.Android.Vision.EldarelVisionError p0)
	{
		if (id_onError_Lnet_eldarel_android_vision_EldarelVisionError_ == IntPtr.Zero)
			id_onError_Lnet_eldarel_android_vision_EldarelVisionError_ = JNIEnv.GetMethodID (class_ref, "onError", "(Lnet/eldarel/android/vision/EldarelVisionError;)V");
		JValue* __args = stackalloc JValue [1];
		// The error parameter is a class type with its own Handle, so no cast is needed here,
		// unlike the interface-typed document arguments.
		__args [0] = new JValue (p0 == null ? IntPtr.Zero : p0.Handle);
		JNIEnv.CallVoidMethod  (Handle, id_onError_Lnet_eldarel_android_vision_EldarelVisionError_, __args);
	}

	static Delegate cb_onExtractionsAvailable_Ljava_util_Map_;
#pragma warning disable 0169
	static Delegate GetOnExtractionsAvailable_Ljava_util_Map_Handler ()
	{
		if (cb_onExtractionsAvailable_Ljava_util_Map_ == null)
			cb_onExtractionsAvailable_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnExtractionsAvailable_Ljava_util_Map_);
		return cb_onExtractionsAvailable_Ljava_util_Map_;
	}

	static void n_OnExtractionsAvailable_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		ICameraFragmentListener __this = global::Java.Lang.Object.GetObject<ICameraFragmentListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		// JavaDictionary.FromJniHandle wraps the incoming map handle as an IDictionary without
		// taking ownership of the reference.
		global::System.Collections.Generic.IDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction> p0 = global::Android.Runtime.JavaDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
		__this.OnExtractionsAvailable (p0);
	}
#pragma warning restore 0169

	IntPtr id_onExtractionsAvailable_Ljava_util_Map_;
	public unsafe void OnExtractionsAvailable (global::System.Collections.Generic.IDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction> p0)
	{
		if (id_onExtractionsAvailable_Ljava_util_Map_ == IntPtr.Zero)
			id_onExtractionsAvailable_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "onExtractionsAvailable", "(Ljava/util/Map;)V");
		// ToLocalJniHandle turns the managed dictionary into a Java map handle held as a new local
		// reference. That reference stays valid only until it is deleted after the call.
		IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction>.ToLocalJniHandle (p0);
		JValue* __args = stackalloc JValue [1];
		__args [0] = new JValue (native_p0);
		JNIEnv.CallVoidMethod  (Handle, id_onExtractionsAvailable_Ljava_util_Map_, __args);
		// Releases the local reference created for the map. Without this, each call would hold a
		// slot in the JNI local reference table, which has a limited size, until the native frame
		// returns.
		JNIEnv.DeleteLocalRef (native_p0);
	}

	static Delegate cb_onProceedToMultiPageReviewScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_;
#pragma warning disable 0169
	static Delegate GetOnProceedToMultiPageReviewScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_Handler ()
	{
		if (cb_onProceedToMultiPageReviewScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_ == null)
			cb_onProceedToMultiPageReviewScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnProceedToMultiPageReviewScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_);
		return cb_onProceedToMultiPageReviewScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_;
	}

	static void n_OnProceedToMultiPageReviewScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		ICameraFragmentListener __this = global::Java.Lang.Object.GetObject<ICameraFragmentListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		global::Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument p0 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument> (native_p0, JniHandleOwnership.DoNotTransfer);
		__this.OnProceedToMultiPageReviewScreen (p0);
	}
#pragma warning restore 0169

	IntPtr id_onProceedToMultiPageReviewScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_;
	public unsafe void OnProceedToMultiPageReviewScreen (global::Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument p0)
	{
		if (id_onProceedToMultiPageReviewScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_ == IntPtr.Zero)
			id_onProceedToMultiPageReviewScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_ = JNIEnv.GetMethodID (class_ref, "onProceedToMultiPageReviewScreen", "(Lnet/eldarel/android/vision/document/EldarelVisionMultiPageDocument;)V");
		JValue* __args = stackalloc JValue [1];
		__args [0] = new JValue (p0 == null ? IntPtr.Zero : p0.Handle);
		JNIEnv.CallVoidMethod  (Handle, id_onProceedToMultiPageReviewScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_, __args);
	}

	static Delegate cb_onQRCodeAvailable_Lnet_eldarel_android_vision_document_QRCodeDocument_;
#pragma warning disable 0169
	/// <summary>
	/// Marked obsolete along with its n_ method; both still cache and forward QR-code callbacks the
	/// same way as the other handlers.
	/// </summary>
	[System.Obsolete]
	static Delegate GetOnQRCodeAvailable_Lnet_eldarel_android_vision_document_QRCodeDocument_Handler ()
	{
		if (cb_onQRCodeAvailable_Lnet_eldarel_android_vision_document_QRCodeDocument_ == null)
			cb_onQRCodeAvailable_Lnet_eldarel_android_vision_document_QRCodeDocument_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnQRCodeAvailable_Lnet_eldarel_android_vision_document_QRCodeDocument_);
		return cb_onQRCodeAvailable_Lnet_eldarel_android_vision_document_QRCodeDocument_;
	}

	[System.Obsolete]
	static void n_OnQRCodeAvailable_Lnet_eldarel_android_vision_document_QRCodeDocument_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		ICameraFragmentListener __this = global::Java.Lang.Object.GetObject<ICameraFragmentListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		global::Net.Eldarel.Android.Vision.Document.QRCodeDocument p0 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Document.QRCodeDocument> (native_p0, JniHandleOwnership.DoNotTransfer);
		__this.OnQRCodeAvailable (p0);
	}
#pragma warning restore 0169

	IntPtr id_onQRCodeAvailable_Lnet_eldarel_android_vision_document_QRCodeDocument_;
	public unsafe void OnQRCodeAvailable (global::Net.Eldarel.Android.Vision.Document.QRCodeDocument p0)
	{
		// Same pattern as the other outgoing calls: one cached method ID, a one-slot argument
		// array, and IntPtr.Zero for a null document.
		if (id_onQRCodeAvailable_Lnet_eldarel_android_vision_document_QRCodeDocument_ == IntPtr.Zero)
			id_onQRCodeAvailable_Lnet_eldarel_android_vision_document_QRCodeDocument_ = JNIEnv.GetMethodID (class_ref, "onQRCodeAvailable", "(Lnet/eldarel/android/vision/document/QRCodeDocument;)V");
		JValue* __args = stackalloc JValue [1];
		__args [0] = new JValue (p0 == null ? IntPtr.Zero : p0.Handle);
		JNIEnv.CallVoidMethod  (Handle, id_onQRCodeAvailable_Lnet_eldarel_android_vision_document_QRCodeDocument_, __args);
	}

}
}
