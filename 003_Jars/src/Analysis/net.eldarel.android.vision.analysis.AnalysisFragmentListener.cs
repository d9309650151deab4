/*
 * Wraps a Java object that implements the analysis fragment listener so managed code can invoke
 * its callbacks, and routes Java calls on that listener back to managed implementations.
 * Construction validates the handle against the listener interface and keeps a global reference to
 * the object's concrete class, which Dispose frees. Each outgoing callback looks up its method ID
 * once per instance and invokes it through JNI. Along the way it turns a document or error object
 * into its handle and a dictionary into a java.util.Map. The static n_ functions convert incoming
 * JNI references the other way before forwarding to the managed listener.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Analysis {
	/// <summary>
	/// Maps this type to the Java listener interface without producing a Java callable wrapper for
	/// it.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("net/eldarel/android/vision/analysis/AnalysisFragmentListener", DoNotGenerateAcw=true)]
	internal class IAnalysisFragmentListenerInvoker : global::Java.Lang.Object, IAnalysisFragmentListener {

		/// <summary>
		/// Describes the listener interface type; Validate checks incoming handles against the
		/// class taken from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/analysis/AnalysisFragmentListener", typeof (IAnalysisFragmentListenerInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the instance's concrete class from class_ref rather than the interface class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the wrapped object's class; method IDs are resolved against it, so
		/// it is valid only from the constructor until Dispose.
		/// </summary>
		IntPtr class_ref;

		public static new IAnalysisFragmentListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IAnalysisFragmentListener> (handle, transfer);
		}

		/// <summary>
		/// Called before the base constructor, so a handle that is not a listener fails with
		/// InvalidCastException naming its real Java class, and no peer is built.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "net.eldarel.android.vision.analysis.AnalysisFragmentListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Setting the field to zero after the delete makes a second Dispose skip the release.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IAnalysisFragmentListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The local class reference is promoted to a global one that outlives this JNI frame,
			// then deleted so local references do not pile up.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Delegate for onAnalyzeDocument, created once and held statically so the native side
		/// keeps a live target.
		/// </summary>
		static Delegate cb_onAnalyzeDocument_Lnet_eldarel_android_vision_Document_;
		[global::System.Obsolete]
		static Delegate GetOnAnalyzeDocument_Lnet_eldarel_android_vision_Document_Handler ()
		{
			if (cb_onAnalyzeDocument_Lnet_eldarel_android_vision_Document_ == null)
				cb_onAnalyzeDocument_Lnet_eldarel_android_vision_Document_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnAnalyzeDocument_Lnet_eldarel_android_vision_Document_);
			return cb_onAnalyzeDocument_Lnet_eldarel_android_vision_Document_;
		}

		[global::System.Obsolete]
		static void n_OnAnalyzeDocument_Lnet_eldarel_android_vision_Document_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentListener __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The document reference stays owned by the Java caller; a null reference gives a null
			// document.
			global::Net.Eldarel.Android.Vision.IDocument p0 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnAnalyzeDocument (p0);
		}

		IntPtr id_onAnalyzeDocument_Lnet_eldarel_android_vision_Document_;
		public unsafe void OnAnalyzeDocument (global::Net.Eldarel.Android.Vision.IDocument p0)
		{
			if (id_onAnalyzeDocument_Lnet_eldarel_android_vision_Document_ == IntPtr.Zero)
				id_onAnalyzeDocument_Lnet_eldarel_android_vision_Document_ = JNIEnv.GetMethodID (class_ref, "onAnalyzeDocument", "(Lnet/eldarel/android/vision/Document;)V");
			// The document is passed as its Java handle, or as a null reference when p0 is null.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_onAnalyzeDocument_Lnet_eldarel_android_vision_Document_, __args);
		}

		/// <summary>
		/// Same lazy delegate pattern, used for a callback that takes no arguments.
		/// </summary>
		static Delegate cb_onDefaultPDFAppAlertDialogCancelled;
		static Delegate GetOnDefaultPDFAppAlertDialogCancelledHandler ()
		{
			if (cb_onDefaultPDFAppAlertDialogCancelled == null)
				cb_onDefaultPDFAppAlertDialogCancelled = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnDefaultPDFAppAlertDialogCancelled);
			return cb_onDefaultPDFAppAlertDialogCancelled;
		}

		static void n_OnDefaultPDFAppAlertDialogCancelled (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentListener __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnDefaultPDFAppAlertDialogCancelled ();
		}

		IntPtr id_onDefaultPDFAppAlertDialogCancelled;
		/// <summary>
		/// Uses the "()V" signature, which takes no arguments and returns no result.
		/// </summary>
		public void OnDefaultPDFAppAlertDialogCancelled ()
		{
			if (id_onDefaultPDFAppAlertDialogCancelled == IntPtr.Zero)
				id_onDefaultPDFAppAlertDialogCancelled = JNIEnv.GetMethodID (class_ref, "onDefaultPDFAppAlertDialogCancelled", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onDefaultPDFAppAlertDialogCancelled);
		}

		static Delegate cb_onError_Lnet_eldarel_android_vision_EldarelVisionError_;
		static Delegate GetOnError_Lnet_eldarel_android_vision_EldarelVisionError_Handler ()
		{
			if (cb_onError_Lnet_eldarel_android_vision_EldarelVisionError_ == null)
				cb_onError_Lnet_eldarel_android_vision_EldarelVisionError_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnError_Lnet_eldarel_android_vision_EldarelVisionError_);
			return cb_onError_Lnet_eldarel_android_vision_EldarelVisionError_;
		}

		static void n_OnError_Lnet_eldarel_android_vision_EldarelVisionError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentListener __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The error object is wrapped as its managed peer without taking over the caller's
			// reference.
			global::Net.Eldarel.Android.Vision.EldarelVisionError p0 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVisionError> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnError (p0);
		}

		IntPtr id_onError_Lnet_eldarel_android_vision_EldarelVisionError_;
		/// <summary>
		/// Passes the error's Java handle, or a null reference when p0 is null.
		/// </summary>
		public unsafe void OnError (global::Net.Eldarel.Android.Vision.EldarelVisionError p0)
		{
			if (id_onError_Lnet_eldarel_android_vision_EldarelVisionError_ == IntPtr.Zero)
				id_onError_Lnet_eldarel_android_vision_EldarelVisionError_ = JNIEnv.GetMethodID (class_ref, "onError", "(Lnet/eldarel/android/vision/EldarelVisionError;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_onError_Lnet_eldarel_android_vision_EldarelVisionError_, __args);
		}

		static Delegate cb_onExtractionsAvailable_Ljava_util_Map_;
		static Delegate GetOnExtractionsAvailable_Ljava_util_Map_Handler ()
		{
			if (cb_onExtractionsAvailable_Ljava_util_Map_ == null)
				cb_onExtractionsAvailable_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnExtractionsAvailable_Ljava_util_Map_);
			return cb_onExtractionsAvailable_Ljava_util_Map_;
		}

		static void n_OnExtractionsAvailable_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentListener __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the incoming java.util.Map as a managed dictionary from string keys to
			// extractions; DoNotTransfer leaves ownership of the reference with the caller.
			global::System.Collections.Generic.IDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction> p0 = global::Android.Runtime.JavaDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnExtractionsAvailable (p0);
		}

		IntPtr id_onExtractionsAvailable_Ljava_util_Map_;
		public unsafe void OnExtractionsAvailable (global::System.Collections.Generic.IDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction> p0)
		{
			if (id_onExtractionsAvailable_Ljava_util_Map_ == IntPtr.Zero)
				id_onExtractionsAvailable_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "onExtractionsAvailable", "(Ljava/util/Map;)V");
			// ToLocalJniHandle yields a local reference to a Java map for p0, which the call below
			// reads, so it must stay alive until CallVoidMethod returns.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction>.ToLocalJniHandle (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			JNIEnv.CallVoidMethod (Handle, id_onExtractionsAvailable_Ljava_util_Map_, __args);
			// Releasing the map reference after the call keeps repeated callbacks from exhausting
			// the local reference table.
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Delegate for onProceedToNoExtractionsScreen, built on first request and reused after
		/// that.
		/// </summary>
		static Delegate cb_onProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_;
		static Delegate GetOnProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_Handler ()
		{
			if (cb_onProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_ == null)
				cb_onProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_);
			return cb_onProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_;
		}

		static void n_OnProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentListener __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.IAnalysisFragmentListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Same conversion as the analyze-document callback: the document reference is
			// borrowed, and a null reference passes through as null.
			global::Net.Eldarel.Android.Vision.IDocument p0 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnProceedToNoExtractionsScreen (p0);
		}

		IntPtr id_onProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_;
		/// <summary>
		/// Invokes onProceedToNoExtractionsScreen with the document's handle, or with a null
		/// reference for a null document.
		/// </summary>
		public unsafe void OnProceedToNoExtractionsScreen (global::Net.Eldarel.Android.Vision.IDocument p0)
		{
			if (id_onProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_ == IntPtr.Zero)
				id_onProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_ = JNIEnv.GetMethodID (class_ref, "onProceedToNoExtractionsScreen", "(Lnet/eldarel/android/vision/Document;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (Handle, id_onProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_, __args);
		}

	}
}
