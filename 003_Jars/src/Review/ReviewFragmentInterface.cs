/*
 * Lets managed code call a Java object that implements the review-fragment interface, and carries
 * calls from Java back into managed code. The constructor checks the handle against the
 * interface's Java class and keeps a global reference to the object's own class. Each outgoing
 * method looks up its Java method ID on that class once, caches it in a field of its own, and
 * calls it through JNI. In the other direction, the Get…Handler methods named in the interface's
 * Register attributes wrap the static n_ methods in delegates, and those methods turn the JNI
 * handles back into managed objects.
 */
using System;
using Android.Runtime;

namespace Net.Eldarel.Android.Vision.Review
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='net.eldarel.android.vision.review']/interface[@name='ReviewFragmentInterface']"
	[Register ("net/eldarel/android/vision/review/ReviewFragmentInterface", DoNotGenerateAcw=true)]
	internal class IReviewFragmentInterfaceInvoker : global::Java.Lang.Object, IReviewFragmentInterface {
		/// <summary>
		/// Static peer-member table tied to the Java interface name. Every invoker instance shares
		/// it, and java_class_ref, JniPeerMembers and ThresholdType all read from it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/review/ReviewFragmentInterface", typeof (IReviewFragmentInterfaceInvoker));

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
		/// Global reference to the concrete Java class of the wrapped object. The constructor sets
		/// it and Dispose releases it, and every method-ID lookup below runs against it.
		/// </summary>
		IntPtr class_ref;

		public static new IReviewFragmentInterface GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IReviewFragmentInterface> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor receives the handle. If the object does not implement
		/// the Java interface, this throws InvalidCastException naming the object's real class, so
		/// no invoker is built around it.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "net.eldarel.android.vision.review.ReviewFragmentInterface"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing class_ref after the delete stops a second Dispose from deleting the same
			// global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IReviewFragmentInterfaceInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is valid only in the current native
			// frame. It is promoted to a global reference, and the local one is freed at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_onDocumentAnalyzed;
		[Obsolete ("Please use IJavaPeerable.JniManagedPeerState instead.")]

#pragma warning disable 0169
		static Delegate GetOnDocumentAnalyzedHandler ()
		{
			// The delegate is made on first request and kept in the static field, so later
			// requests get the same wrapper.
			if (cb_onDocumentAnalyzed == null)
				cb_onDocumentAnalyzed = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnDocumentAnalyzed);
			return cb_onDocumentAnalyzed;
		}

		[Obsolete ("Please use IJavaPeerable.JniManagedPeerState instead.")]
		static void n_OnDocumentAnalyzed (IntPtr jnienv, IntPtr native__this)
		{
			// The JNI handles are only borrowed for this call, so DoNotTransfer leaves their
			// ownership with Java.
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.IReviewFragmentInterface> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnDocumentAnalyzed ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Zero means the method ID has not been looked up yet. The first call pays for
		/// GetMethodID, and later calls on this instance reuse the cached ID.
		/// </summary>
		IntPtr id_onDocumentAnalyzed;
		public void OnDocumentAnalyzed ()
		{
			if (id_onDocumentAnalyzed == IntPtr.Zero)
				id_onDocumentAnalyzed = JNIEnv.GetMethodID (class_ref, "onDocumentAnalyzed", "()V");
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onDocumentAnalyzed);
		}

		static Delegate cb_onNoExtractionsFound;
		[Obsolete ("Please use IJavaPeerable.JniManagedPeerState instead.")]

#pragma warning disable 0169
		static Delegate GetOnNoExtractionsFoundHandler ()
		{
			if (cb_onNoExtractionsFound == null)
				cb_onNoExtractionsFound = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnNoExtractionsFound);
			return cb_onNoExtractionsFound;
		}

		[Obsolete ("Please use IJavaPeerable.JniManagedPeerState instead.")]
		static void n_OnNoExtractionsFound (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.IReviewFragmentInterface> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnNoExtractionsFound ();
		}
#pragma warning restore 0169

		IntPtr id_onNoExtractionsFound;
		public void OnNoExtractionsFound ()
		{
			if (id_onNoExtractionsFound == IntPtr.Zero)
				id_onNoExtractionsFound = JNIEnv.GetMethodID (class_ref, "onNoExtractionsFound", "()V");
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onNoExtractionsFound);
		}

		static Delegate cb_setListener_Lnet_eldarel_android_vision_review_ReviewFragmentListener_;
#pragma warning disable 0169
		static Delegate GetSetListener_Lnet_eldarel_android_vision_review_ReviewFragmentListener_Handler ()
		{
			if (cb_setListener_Lnet_eldarel_android_vision_review_ReviewFragmentListener_ == null)
				cb_setListener_Lnet_eldarel_android_vision_review_ReviewFragmentListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetListener_Lnet_eldarel_android_vision_review_ReviewFragmentListener_);
			return cb_setListener_Lnet_eldarel_android_vision_review_ReviewFragmentListener_;
		}

		static void n_SetListener_Lnet_eldarel_android_vision_review_ReviewFragmentListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.IReviewFragmentInterface> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.IReviewFragmentListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetListener (p0);
		}
#pragma warning restore 0169

		IntPtr id_setListener_Lnet_eldarel_android_vision_review_ReviewFragmentListener_;
		public unsafe void SetListener (global::Net.Eldarel.Android.Vision.Review.IReviewFragmentListener p0)
		{
			if (id_setListener_Lnet_eldarel_android_vision_review_ReviewFragmentListener_ == IntPtr.Zero)
				id_setListener_Lnet_eldarel_android_vision_review_ReviewFragmentListener_ = JNIEnv.GetMethodID (class_ref, "setListener", "(Lnet/eldarel/android/vision/review/ReviewFragmentListener;)V");
			// One-slot argument array on the stack, freed when the method returns. A null listener
			// is sent as a zero handle.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_setListener_Lnet_eldarel_android_vision_review_ReviewFragmentListener_, __args);
		}

	}

}
