/*
 * Exposes the Java exception class net/eldarel/android/vision/ImportedFileValidationException to
 * managed code as a Java.Lang.Exception subclass. Every JNI lookup goes through the single static
 * _members table. Both constructors use it to create the Java object, and the ValidationError
 * getter uses it for a virtual call. The n_GetValidationError callback, reached through a cached
 * delegate, lets Java call a managed override of that getter and returns the result as a local JNI
 * reference.
 */
namespace Net.Eldarel.Android.Vision {
	/// <summary>
	/// Maps this type to the Java class name, and DoNotGenerateAcw=true means no Java callable
	/// wrapper is produced for it.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("net/eldarel/android/vision/ImportedFileValidationException", DoNotGenerateAcw=true)]
	public class ImportedFileValidationException : global::Java.Lang.Exception {

		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("net/eldarel/android/vision/ImportedFileValidationException", typeof (ImportedFileValidationException));

		internal static global::System.IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the declared binding class and managed type from _members, not the runtime class
		/// of the instance.
		/// </summary>
		protected override global::System.IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when wrapping a Java reference that already exists; transfer states whether this
		/// peer takes ownership of javaReference.
		/// </summary>
		protected ImportedFileValidationException (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe ImportedFileValidationException (string message)
			: base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Ljava/lang/String;)V";

			// A nonzero handle means a Java object is already attached to this peer, so no second
			// one is created.
			if (Handle != global::System.IntPtr.Zero)
				return;

			// The Java string is a local reference, and the finally block deletes it whether or
			// not construction succeeds.
			global::System.IntPtr native_message = global::Android.Runtime.JNIEnv.NewString (message);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_message);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				// SetHandle takes over the new object's local reference and binds it before
				// FinishCreateInstance, which then receives this already bound peer.
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_message);
			}
		}

		[global::Android.Runtime.Register (".ctor", "(Lnet/eldarel/android/vision/internal/util/FileImportValidator$Error;)V", "")]
		public unsafe ImportedFileValidationException (global::Net.Eldarel.Android.Vision.Internal.Util.FileImportValidator.Error error)
			: base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Lnet/eldarel/android/vision/internal/util/FileImportValidator$Error;)V";

			if (Handle != global::System.IntPtr.Zero)
				return;

			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			// A null error is passed to Java as a null reference. The handle belongs to the error
			// object, so there is no local reference to delete afterwards.
			__args [0] = new global::Java.Interop.JniArgumentValue ((error == null) ? global::System.IntPtr.Zero : error.Handle);
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
			SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
		}

		static global::System.Delegate cb_getValidationError;
		/// <summary>
		/// The first call wraps n_GetValidationError in a delegate and caches it, and later calls
		/// return that same delegate.
		/// </summary>
		static global::System.Delegate GetGetValidationErrorHandler ()
		{
			if (cb_getValidationError == null)
				cb_getValidationError = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new global::System.Func<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr> (n_GetValidationError));
			return cb_getValidationError;
		}

		/// <summary>
		/// Entry point for Java calls to getValidationError that reach a managed override. The peer
		/// is looked up without taking ownership of native__this, and the result goes back as a new
		/// local reference.
		/// </summary>
		static global::System.IntPtr n_GetValidationError (global::System.IntPtr jnienv, global::System.IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.ImportedFileValidationException> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.ValidationError);
		}

		public virtual unsafe global::Net.Eldarel.Android.Vision.Internal.Util.FileImportValidator.Error ValidationError {
			[global::Android.Runtime.Register ("getValidationError", "()Lnet/eldarel/android/vision/internal/util/FileImportValidator$Error;", "GetGetValidationErrorHandler")]
			get {
				const string __id = "getValidationError.()Lnet/eldarel/android/vision/internal/util/FileImportValidator$Error;";
				// The call is a virtual dispatch, so a Java-side override of getValidationError is
				// honored. The returned local reference is handed to GetObject, which takes
				// ownership of it.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.Util.FileImportValidator.Error> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
