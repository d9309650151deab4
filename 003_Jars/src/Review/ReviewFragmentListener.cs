/*
 * Lets managed code call a Java object that implements the review-fragment listener, and routes
 * the listener's Java callbacks into managed implementations. Outgoing calls use the same pattern
 * for each of the eight methods: a per-instance cached method ID looked up on the object's
 * concrete class, a stack array of JNI arguments, then CallVoidMethod. Arguments that need a fresh
 * Java object, the extraction map and the string, are created as local references and deleted
 * right after the call. The static n_ methods work the other way: each one wraps the incoming
 * handles with DoNotTransfer, converting the map and string to managed types, and calls the
 * matching interface method. The Register attributes on the interface name the Get…Handler methods
 * that supply these as delegates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Runtime;

namespace Net.Eldarel.Android.Vision.Review
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='net.eldarel.android.vision.review']/interface[@name='ReviewFragmentListener']"
	[Register ("net/eldarel/android/vision/review/ReviewFragmentListener", DoNotGenerateAcw=true)]
	internal class IReviewFragmentListenerInvoker : global::Java.Lang.Object, IReviewFragmentListener {
		/// <summary>
		/// Static table bound to the Java listener interface name. All invoker instances share it,
		/// and java_class_ref and ThresholdType are read from it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/review/ReviewFragmentListener", typeof (IReviewFragmentListenerInvoker));

		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Global reference to the wrapped object's runtime class. It is created in the constructor
		/// and is the class every GetMethodID call below searches, so it must stay non-zero while
		/// calls are made.
		/// </summary>
		IntPtr class_ref;

		public static new IReviewFragmentListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IReviewFragmentListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// The check runs before the base constructor, so a handle to an object that does not
			// implement the listener raises InvalidCastException naming its real class instead of
			// producing an invoker.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "net.eldarel.android.vision.review.ReviewFragmentListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			// Cleared after deletion so that a repeated Dispose does not delete the same global
			// reference twice.
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IReviewFragmentListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The class reference from GetObjectClass is local to the current native frame. It is
			// turned into a global one that lasts as long as the invoker, and the local one is
			// released immediately.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_onDocumentReviewedAndAnalyzed_Lnet_eldarel_android_vision_Document_;
		[Obsolete ("Please use IJavaPeerable.JniManagedPeerState instead.")]

#pragma warning disable 0169
		static Delegate GetOnDocumentReviewedAndAnalyzed_Lnet_eldarel_android_vision_Document_Handler ()
		{
			// The callback delegate takes the JNI environment, the Java listener and the document
			// handle. It is built once and cached statically, so every request returns the same
			// delegate.
			if (cb_onDocumentReviewedAndAnalyzed_Lnet_eldarel_android_vision_Document_ == null)
				cb_onDocumentReviewedAndAnalyzed_Lnet_eldarel_android_vision_Document_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnDocumentReviewedAndAnalyzed_Lnet_eldarel_android_vision_Document_);
			return cb_onDocumentReviewedAndAnalyzed_Lnet_eldarel_android_vision_Document_;
		}

		[Obsolete ("Please use IJavaPeerable.JniManagedPeerState instead.")]
		static void n_OnDocumentReviewedAndAnalyzed_Lnet_eldarel_android_vision_Document_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.IReviewFragmentListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Both handles belong to the Java caller for the duration of the call, so
			// DoNotTransfer wraps them without taking ownership.
			var p0 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnDocumentReviewedAndAnalyzed (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance cache of the Java method ID. Zero means it has not been looked up yet, so
		/// only the first call runs GetMethodID.
		/// </summary>
		IntPtr id_onDocumentReviewedAndAnalyzed_Lnet_eldarel_android_vision_Document_;
		public unsafe void OnDocumentReviewedAndAnalyzed (global::Net.Eldarel.Android.Vision.IDocument p0)
		{
			if (id_onDocumentReviewedAndAnalyzed_Lnet_eldarel_android_vision_Document_ == IntPtr.Zero)
				id_onDocumentReviewedAndAnalyzed_Lnet_eldarel_android_vision_Document_ = JNIEnv.GetMethodID (class_ref, "onDocumentReviewedAndAnalyzed", "(Lnet/eldarel/android/vision/Document;)V");
			// One-slot stack buffer, freed when the method returns. A null document is passed as a
			// zero handle, which Java receives as null.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onDocumentReviewedAndAnalyzed_Lnet_eldarel_android_vision_Document_, __args);
		}

		static Delegate cb_onDocumentWasRotated_Lnet_eldarel_android_vision_Document_II;
		[Obsolete ("Please use IJavaPeerable.JniManagedPeerState instead.")]

#pragma warning disable 0169
		static Delegate GetOnDocumentWasRotated_Lnet_eldarel_android_vision_Document_IIHandler ()
		{
			// Five parameters: the JNI environment, the listener, the document handle and the two
			// Java ints.
			if (cb_onDocumentWasRotated_Lnet_eldarel_android_vision_Document_II == null)
				cb_onDocumentWasRotated_Lnet_eldarel_android_vision_Document_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, int>) n_OnDocumentWasRotated_Lnet_eldarel_android_vision_Document_II);
			return cb_onDocumentWasRotated_Lnet_eldarel_android_vision_Document_II;
		}

		[Obsolete ("Please use IJavaPeerable.JniManagedPeerState instead.")]
		static void n_OnDocumentWasRotated_Lnet_eldarel_android_vision_Document_II (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.IReviewFragmentListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Java int and C# int are both 32-bit, so p1 and p2 reach the managed listener
			// unchanged.
			__this.OnDocumentWasRotated (p0, p1, p2);
		}
#pragma warning restore 0169

		IntPtr id_onDocumentWasRotated_Lnet_eldarel_android_vision_Document_II;
		public unsafe void OnDocumentWasRotated (global::Net.Eldarel.Android.Vision.IDocument p0, int p1, int p2)
		{
			if (id_onDocumentWasRotated_Lnet_eldarel_android_vision_Document_II == IntPtr.Zero)
				id_onDocumentWasRotated_Lnet_eldarel_android_vision_Document_II = JNIEnv.GetMethodID (class_ref, "onDocumentWasRotated", "(Lnet/eldarel/android/vision/Document;II)V");
			// Slots follow the Java signature order (object, int, int). For example, p1 = 3 and p2
			// = 7 arrive in Java as 3 and 7, with no conversion.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onDocumentWasRotated_Lnet_eldarel_android_vision_Document_II, __args);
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
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.IReviewFragmentListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The error handle is wrapped as a managed error object without taking over the
			// reference Java passed in.
			var p0 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVisionError> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnError (p0);
		}
#pragma warning restore 0169

		IntPtr id_onError_Lnet_eldarel_android_vision_EldarelVisionError_;
		public unsafe void OnError (global::Net.Eldarel.Android.Vision.EldarelVisionError p0)
		{
			if (id_onError_Lnet_eldarel_android_vision_EldarelVisionError_ == IntPtr.Zero)
				id_onError_Lnet_eldarel_android_vision_EldarelVisionError_ = JNIEnv.GetMethodID (class_ref, "onError", "(Lnet/eldarel/android/vision/EldarelVisionError;)V");
			JValue* __args = stackalloc JValue [1];
			// Casting to object makes this a reference comparison, so any equality operator the
			// error type defines is not used in the null test.
			__args [0] = new JValue ((object) p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onError_Lnet_eldarel_android_vision_EldarelVisionError_, __args);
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
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.IReviewFragmentListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// FromJniHandle turns the Java map handle into an IDictionary keyed by string.
			// DoNotTransfer leaves ownership of the map reference with Java.
			var p0 = JavaDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnExtractionsAvailable (p0);
		}
#pragma warning restore 0169

		IntPtr id_onExtractionsAvailable_Ljava_util_Map_;
		public unsafe void OnExtractionsAvailable (global::System.Collections.Generic.IDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction> p0)
		{
			if (id_onExtractionsAvailable_Ljava_util_Map_ == IntPtr.Zero)
				id_onExtractionsAvailable_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "onExtractionsAvailable", "(Ljava/util/Map;)V");
			// ToLocalJniHandle produces a local JNI reference for the managed dictionary. It is
			// not owned by any wrapper object, so this method must delete it itself once the call
			// is done.
			IntPtr native_p0 = JavaDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction>.ToLocalJniHandle (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onExtractionsAvailable_Ljava_util_Map_, __args);
			// Deleted only after CallVoidMethod returns. Deleting it earlier would hand Java an
			// invalid reference, and skipping the delete would leave a local reference behind for
			// every call.
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static Delegate cb_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_;
		[Obsolete ("Please use IJavaPeerable.JniManagedPeerState instead.")]

#pragma warning disable 0169
		static Delegate GetOnProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_Handler ()
		{
			if (cb_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_ == null)
				cb_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_);
			return cb_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_;
		}

		[Obsolete ("Please use IJavaPeerable.JniManagedPeerState instead.")]
		static void n_OnProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.IReviewFragmentListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnProceedToAnalysisScreen (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// The one-argument overload has its own cache field because its JNI signature differs from
		/// the two-argument overload. Each signature resolves to a different method ID.
		/// </summary>
		IntPtr id_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_;
		public unsafe void OnProceedToAnalysisScreen (global::Net.Eldarel.Android.Vision.IDocument p0)
		{
			if (id_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_ == IntPtr.Zero)
				id_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_ = JNIEnv.GetMethodID (class_ref, "onProceedToAnalysisScreen", "(Lnet/eldarel/android/vision/Document;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_, __args);
		}

		static Delegate cb_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetOnProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_Ljava_lang_String_Handler ()
		{
			// Four parameters: the JNI environment, the listener, the document handle and the Java
			// string handle.
			if (cb_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_Ljava_lang_String_ == null)
				cb_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_OnProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_Ljava_lang_String_);
			return cb_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_Ljava_lang_String_;
		}

		static void n_OnProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p00, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.IReviewFragmentListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p00 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (native_p00, JniHandleOwnership.DoNotTransfer);
			// GetString copies the Java string into a managed string without taking ownership of
			// the handle.
			var p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnProceedToAnalysisScreen (p00, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the (Document, String) overload, kept apart from the one-argument overload's
		/// ID because both share the Java name onProceedToAnalysisScreen.
		/// </summary>
		IntPtr id_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_Ljava_lang_String_;
		public unsafe void OnProceedToAnalysisScreen (global::Net.Eldarel.Android.Vision.IDocument p00, string p1)
		{
			if (id_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_Ljava_lang_String_ == IntPtr.Zero)
				id_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onProceedToAnalysisScreen", "(Lnet/eldarel/android/vision/Document;Ljava/lang/String;)V");
			// NewString creates a local Java string reference from p1. It is passed in slot 1 and
			// freed after the call returns.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p00 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p00).Handle);
			__args [1] = new JValue (native_p1);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onProceedToAnalysisScreen_Lnet_eldarel_android_vision_Document_Ljava_lang_String_, __args);
			// Releases the string reference only once Java has finished with it.
			JNIEnv.DeleteLocalRef (native_p1);
		}

		static Delegate cb_onProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_;
#pragma warning disable 0169
		static Delegate GetOnProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_Handler ()
		{
			if (cb_onProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_ == null)
				cb_onProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_);
			return cb_onProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_;
		}

		static void n_OnProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// The listener and document handles are borrowed for this call only, hence
			// DoNotTransfer.
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.IReviewFragmentListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnProceedToNoExtractionsScreen (p0);
		}
#pragma warning restore 0169

		IntPtr id_onProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_;
		public unsafe void OnProceedToNoExtractionsScreen (global::Net.Eldarel.Android.Vision.IDocument p0)
		{
			// Looked up once per invoker, on the object's concrete class, by name and signature.
			if (id_onProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_ == IntPtr.Zero)
				id_onProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_ = JNIEnv.GetMethodID (class_ref, "onProceedToNoExtractionsScreen", "(Lnet/eldarel/android/vision/Document;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onProceedToNoExtractionsScreen_Lnet_eldarel_android_vision_Document_, __args);
		}

		static Delegate cb_onShouldAnalyzeDocument_Lnet_eldarel_android_vision_Document_;
		[Obsolete ("Please use IJavaPeerable.JniManagedPeerState instead.")]

#pragma warning disable 0169
		static Delegate GetOnShouldAnalyzeDocument_Lnet_eldarel_android_vision_Document_Handler ()
		{
			// Lazily builds the three-handle callback delegate and reuses it for every later
			// request.
			if (cb_onShouldAnalyzeDocument_Lnet_eldarel_android_vision_Document_ == null)
				cb_onShouldAnalyzeDocument_Lnet_eldarel_android_vision_Document_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnShouldAnalyzeDocument_Lnet_eldarel_android_vision_Document_);
			return cb_onShouldAnalyzeDocument_Lnet_eldarel_android_vision_Document_;
		}

		[Obsolete ("Please use IJavaPeerable.JniManagedPeerState instead.")]
		static void n_OnShouldAnalyzeDocument_Lnet_eldarel_android_vision_Document_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.IReviewFragmentListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnShouldAnalyzeDocument (p0);
		}
#pragma warning restore 0169

		IntPtr id_onShouldAnalyzeDocument_Lnet_eldarel_android_vision_Document_;
		public unsafe void OnShouldAnalyzeDocument (global::Net.Eldarel.Android.Vision.IDocument p0)
		{
			// Same cached-ID pattern. The document is passed as its handle, or as zero when it is
			// null.
			if (id_onShouldAnalyzeDocument_Lnet_eldarel_android_vision_Document_ == IntPtr.Zero)
				id_onShouldAnalyzeDocument_Lnet_eldarel_android_vision_Document_ = JNIEnv.GetMethodID (class_ref, "onShouldAnalyzeDocument", "(Lnet/eldarel/android/vision/Document;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onShouldAnalyzeDocument_Lnet_eldarel_android_vision_Document_, __args);
		}

	}

}
