/*
 * Wraps a Java object that implements the multi-page review fragment interface, so managed code
 * can call its setListener method and Java calls to setListener can reach a managed
 * implementation. The constructor checks the handle against the interface class and keeps a global
 * reference to the object's runtime class. SetListener uses that reference to look up the Java
 * method ID on first use and cache it. Dispose releases the class reference.
 */
using System;
using Android.Runtime;

namespace Net.Eldarel.Android.Vision.Review.Multipage {

#pragma warning disable 1591

		[global::Android.Runtime.Register ("net/eldarel/android/vision/review/multipage/MultiPageReviewFragmentInterface", DoNotGenerateAcw=true)]
		internal class IMultiPageReviewFragmentInterfaceInvoker : global::Java.Lang.Object, IMultiPageReviewFragmentInterface {

			/// <summary>
			/// Shared peer metadata that names the Java interface; java_class_ref reads the
			/// interface's class handle from it for Validate.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("net/eldarel/android/vision/review/multipage/MultiPageReviewFragmentInterface", typeof (IMultiPageReviewFragmentInterfaceInvoker));

			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Reports the instance's concrete runtime class, captured in the constructor, rather
			/// than the interface class.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			IntPtr class_ref;

			public static new IMultiPageReviewFragmentInterface? GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IMultiPageReviewFragmentInterface> (handle, transfer);
			}

			/// <summary>
			/// Runs before the base constructor takes the handle, so a Java object that does not
			/// implement the interface is never wrapped. It throws InvalidCastException naming the
			/// object's actual class.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "net.eldarel.android.vision.review.multipage.MultiPageReviewFragmentInterface"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				// Zeroing after the delete makes a second Dispose call skip DeleteGlobalRef
				// instead of releasing the same reference twice.
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IMultiPageReviewFragmentInterfaceInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass yields a local reference that only lives in the current JNI
				// frame. Promoting it to a global one keeps class_ref valid for later calls, and
				// the local one is freed at once.
				IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate? cb_setListener_Lnet_eldarel_android_vision_review_multipage_MultiPageReviewFragmentListener_;
#pragma warning disable 0169
			static Delegate GetSetListener_Lnet_eldarel_android_vision_review_multipage_MultiPageReviewFragmentListener_Handler ()
			{
				if (cb_setListener_Lnet_eldarel_android_vision_review_multipage_MultiPageReviewFragmentListener_ == null)
					cb_setListener_Lnet_eldarel_android_vision_review_multipage_MultiPageReviewFragmentListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetListener_Lnet_eldarel_android_vision_review_multipage_MultiPageReviewFragmentListener_);
				return cb_setListener_Lnet_eldarel_android_vision_review_multipage_MultiPageReviewFragmentListener_;
			}

			static void n_SetListener_Lnet_eldarel_android_vision_review_multipage_MultiPageReviewFragmentListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				// DoNotTransfer leaves Java as the owner of the passed references. The ! operator
				// only silences nullability checks, so a null Java listener reaches SetListener as
				// null.
				IMultiPageReviewFragmentInterface __this = global::Java.Lang.Object.GetObject<IMultiPageReviewFragmentInterface> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				global::Net.Eldarel.Android.Vision.Review.Multipage.IMultiPageReviewFragmentListener p0 = (global::Net.Eldarel.Android.Vision.Review.Multipage.IMultiPageReviewFragmentListener)global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Review.Multipage.IMultiPageReviewFragmentListener> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
				__this.SetListener (p0);
			}
#pragma warning restore 0169

			IntPtr id_setListener_Lnet_eldarel_android_vision_review_multipage_MultiPageReviewFragmentListener_;
			public unsafe void SetListener (global::Net.Eldarel.Android.Vision.Review.Multipage.IMultiPageReviewFragmentListener? p0)
			{
				// The lookup runs once per invoker instance; a second SetListener call on the same
				// instance reuses the cached ID.
				if (id_setListener_Lnet_eldarel_android_vision_review_multipage_MultiPageReviewFragmentListener_ == IntPtr.Zero)
					id_setListener_Lnet_eldarel_android_vision_review_multipage_MultiPageReviewFragmentListener_ = JNIEnv.GetMethodID (class_ref, "setListener", "(Lnet/eldarel/android/vision/review/multipage/MultiPageReviewFragmentListener;)V");
				JValue* __args = stackalloc JValue [1];
				// A null listener becomes a null Java reference. The cast requires the listener to
				// derive from Java.Lang.Object; any other implementation throws
				// InvalidCastException here.
				__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_setListener_Lnet_eldarel_android_vision_review_multipage_MultiPageReviewFragmentListener_, __args);
			}

#pragma warning restore 1591
		}
}
