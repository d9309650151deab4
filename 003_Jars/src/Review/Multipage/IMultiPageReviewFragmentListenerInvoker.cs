/*
 * Wraps a Java object that implements the multi-page review listener, so managed calls to its
 * three callbacks reach Java. In the other direction, the static n_ handlers map a Java call onto
 * the managed object behind the Java this reference. Construction validates the handle against the
 * listener interface and keeps a global reference to the object's runtime class. Each outgoing
 * call looks up its Java method ID against that class on first use and caches it in an instance
 * field. Dispose releases the class reference.
 */
using System;
using Android.Runtime;

namespace Net.Eldarel.Android.Vision.Review.Multipage {

#pragma warning disable 1591

		[global::Android.Runtime.Register ("net/eldarel/android/vision/review/multipage/MultiPageReviewFragmentListener", DoNotGenerateAcw=true)]
		internal class IMultiPageReviewFragmentListenerInvoker : global::Java.Lang.Object, IMultiPageReviewFragmentListener {

			/// <summary>
			/// Peer metadata for the Java listener interface; java_class_ref exposes its class
			/// handle for Validate.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("net/eldarel/android/vision/review/multipage/MultiPageReviewFragmentListener", typeof (IMultiPageReviewFragmentListenerInvoker));

			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Returns the concrete runtime class captured by the constructor, not the interface
			/// class held in _members.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			IntPtr class_ref;

			/// <summary>
			/// Returns a managed peer for the handle under the given ownership. The new modifier
			/// hides the inherited GetObject with a version typed to the listener interface.
			/// </summary>
			public static new IMultiPageReviewFragmentListener? GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IMultiPageReviewFragmentListener> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				// Checked before the base constructor stores the handle, so a mismatched object is
				// rejected and the message carries its actual Java class name.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "net.eldarel.android.vision.review.multipage.MultiPageReviewFragmentListener"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				// The reference is cleared after deletion, so repeated Dispose calls delete it at
				// most once.
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IMultiPageReviewFragmentListenerInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// The local class reference is promoted to a global one, which outlives the
				// current JNI frame, and then freed so local references do not pile up.
				IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate? cb_onImportedDocumentReviewCancelled;
#pragma warning disable 0169
			static Delegate GetOnImportedDocumentReviewCancelledHandler ()
			{
				// Built on the first request and kept in the static field; later requests return
				// the cached delegate.
				if (cb_onImportedDocumentReviewCancelled == null)
					cb_onImportedDocumentReviewCancelled = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnImportedDocumentReviewCancelled);
				return cb_onImportedDocumentReviewCancelled;
			}

			static void n_OnImportedDocumentReviewCancelled (IntPtr jnienv, IntPtr native__this)
			{
				// DoNotTransfer is used because Java still owns native__this, so the lookup must
				// not release it.
				IMultiPageReviewFragmentListener __this = global::Java.Lang.Object.GetObject<IMultiPageReviewFragmentListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				__this.OnImportedDocumentReviewCancelled ();
			}
#pragma warning restore 0169

			IntPtr id_onImportedDocumentReviewCancelled;
			public void OnImportedDocumentReviewCancelled ()
			{
				// The lookup runs on the first call only. With two calls on one invoker,
				// GetMethodID runs once and CallVoidMethod runs twice.
				if (id_onImportedDocumentReviewCancelled == IntPtr.Zero)
					id_onImportedDocumentReviewCancelled = JNIEnv.GetMethodID (class_ref, "onImportedDocumentReviewCancelled", "()V");
				JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onImportedDocumentReviewCancelled);
			}

			static Delegate? cb_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_;
#pragma warning disable 0169
			static Delegate GetOnProceedToAnalysisScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_Handler ()
			{
				if (cb_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_ == null)
					cb_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnProceedToAnalysisScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_);
				return cb_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_;
			}

			static void n_OnProceedToAnalysisScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				IMultiPageReviewFragmentListener __this = global::Java.Lang.Object.GetObject<IMultiPageReviewFragmentListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				// A null Java document yields null here despite the ! operator, and that null is
				// passed on to OnProceedToAnalysisScreen.
				global::Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument p0 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				__this.OnProceedToAnalysisScreen (p0);
			}
#pragma warning restore 0169

			IntPtr id_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_;
			public unsafe void OnProceedToAnalysisScreen (global::Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument p0)
			{
				if (id_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_ == IntPtr.Zero)
					id_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_ = JNIEnv.GetMethodID (class_ref, "onProceedToAnalysisScreen", "(Lnet/eldarel/android/vision/document/EldarelVisionMultiPageDocument;)V");
				JValue* __args = stackalloc JValue [1];
				// Although p0 is declared non-nullable, a null argument is still sent as a null
				// Java reference rather than dereferenced.
				__args [0] = new JValue (p0 == null ? IntPtr.Zero : p0.Handle);
				JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_document_EldarelVisionMultiPageDocument_, __args);
			}

			static Delegate? cb_onReturnToCameraScreen;
#pragma warning disable 0169
			/// <summary>
			/// Uses the same lazy caching as the other handler getters: the delegate is created
			/// once, and afterwards the cached one is returned.
			/// </summary>
			static Delegate GetOnReturnToCameraScreenHandler ()
			{
				if (cb_onReturnToCameraScreen == null)
					cb_onReturnToCameraScreen = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnReturnToCameraScreen);
				return cb_onReturnToCameraScreen;
			}

			static void n_OnReturnToCameraScreen (IntPtr jnienv, IntPtr native__this)
			{
				// The Java this is resolved to its managed peer without taking ownership, and the
				// call is dispatched through the listener interface.
				IMultiPageReviewFragmentListener __this = global::Java.Lang.Object.GetObject<IMultiPageReviewFragmentListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				__this.OnReturnToCameraScreen ();
			}
#pragma warning restore 0169

			IntPtr id_onReturnToCameraScreen;
			public void OnReturnToCameraScreen ()
			{
				// The method ID comes from the concrete class, so the Java object's own
				// implementation of onReturnToCameraScreen is the one called.
				if (id_onReturnToCameraScreen == IntPtr.Zero)
					id_onReturnToCameraScreen = JNIEnv.GetMethodID (class_ref, "onReturnToCameraScreen", "()V");
				JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onReturnToCameraScreen);
			}

#pragma warning restore 1591
		}
}
