/*
 * Wraps a Java enum of review screen events with two constants, BACK and NEXT, following the same
 * peer pattern as the onboarding enum. Constants are fetched from Java static fields when read,
 * and names are resolved through valueOf. Values returns every constant as a managed array.
 */
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using System;

namespace Net.Eldarel.Android.Vision.Tracking
{
	/// <java-name>net/eldarel/android/vision/tracking/ReviewScreenEvent</java-name>
	[global::Android.Runtime.Register("net/eldarel/android/vision/tracking/ReviewScreenEvent", DoNotGenerateAcw=true)]
	public sealed partial class ReviewScreenEvent : global::Java.Lang.Enum {

		/// <java-name>BACK</java-name>
		[Register ("BACK")]
		public static global::Net.Eldarel.Android.Vision.Tracking.ReviewScreenEvent Back {
			// TransferLocalRef hands the field's local reference to the returned wrapper, so
			// nothing is left to release here.
			get { return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Tracking.ReviewScreenEvent> (_members.StaticFields.GetObjectValue ("BACK.Lnet/eldarel/android/vision/tracking/ReviewScreenEvent;").Handle, JniHandleOwnership.TransferLocalRef); }
		}

		/// <java-name>NEXT</java-name>
		[Register ("NEXT")]
		public static global::Net.Eldarel.Android.Vision.Tracking.ReviewScreenEvent Next {
			get { return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Tracking.ReviewScreenEvent> (_members.StaticFields.GetObjectValue ("NEXT.Lnet/eldarel/android/vision/tracking/ReviewScreenEvent;").Handle, JniHandleOwnership.TransferLocalRef); }
		}

		/// <summary>
		/// Keyed on the Java class name; every static field read and method call in this class
		/// resolves through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/tracking/ReviewScreenEvent", typeof (ReviewScreenEvent));

		internal new static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Only this assembly can wrap a raw reference as a review event.
		/// </summary>
		internal ReviewScreenEvent (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <java-name>valueOf</java-name>
		[Register ("valueOf", "(Ljava/lang/String;)Lnet/eldarel/android/vision/tracking/ReviewScreenEvent;", "")]
		public static unsafe global::Net.Eldarel.Android.Vision.Tracking.ReviewScreenEvent ValueOf (string name)
		{
			// Example: ValueOf("NEXT") returns the NEXT constant, while ValueOf("Next") fails
			// because Java matches enum names exactly.
			global::System.IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lnet/eldarel/android/vision/tracking/ReviewScreenEvent;", __args);
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Tracking.ReviewScreenEvent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs whether or not the lookup succeeds, so the string's local reference is
				// freed in both cases.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
			}
		}

		/// <java-name>values</java-name>
		[Register ("values", "()[Lnet/eldarel/android/vision/tracking/ReviewScreenEvent;", "")]
		public static unsafe global::Net.Eldarel.Android.Vision.Tracking.ReviewScreenEvent[] Values ()
		{
			const string __id = "values.()[Lnet/eldarel/android/vision/tracking/ReviewScreenEvent;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// The result is a new managed array on each call, so changing it has no effect on the
			// enum.
			return (global::Net.Eldarel.Android.Vision.Tracking.ReviewScreenEvent[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Net.Eldarel.Android.Vision.Tracking.ReviewScreenEvent));
		}
	}
}
