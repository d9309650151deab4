/*
 * Exposes a Java validator class and its nested Java enum of error kinds to managed code through
 * JNI, forwarding each call to the Java object held in Handle. Managed-to-Java calls look up
 * method and field IDs through the shared _members table, turn arguments into JNI handles, and
 * wrap returned references as managed peers. The static n_ methods carry calls the other way: when
 * a managed subclass overrides a virtual method, Java calls into them through delegates cached by
 * the Get...Handler methods. The constant DocumentPageLimit is copied into calling code at build
 * time, so it matches the Java field DOCUMENT_PAGE_LIMIT only while both hold 10.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Internal.Util
{
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='FileImportValidator']"
	[global::Android.Runtime.Register ("net/eldarel/android/vision/internal/util/FileImportValidator", DoNotGenerateAcw=true)]
	public partial class FileImportValidator : global::Java.Lang.Object
	{

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='FileImportValidator']/field[@name='DOCUMENT_PAGE_LIMIT']"
		[Register ("DOCUMENT_PAGE_LIMIT")]
		public const int DocumentPageLimit = (int) 10;

		/// <summary>
		/// Returns the JNI handle of the Java class, which _members resolves and caches.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The runtime reads this to find the member table used by every invocation below; each
		/// peer class returns its own static table, so lookups resolve against the right Java
		/// class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the Java.Lang.Object base which class marks the
		/// line between this binding and managed subclasses, so a call on a subclass instance can
		/// target this class's Java implementation instead of re-entering a managed override.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer says whether this peer takes over the
		/// given JNI reference or leaves it with the caller.
		/// </summary>
		protected FileImportValidator (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='FileImportValidator']/constructor[@name='FileImportValidator' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe FileImportValidator (global::Android.Content.Context context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle here means the Java object was created first and is being bound to
			// this managed instance, so a second Java object must not be created.
			if (Handle != IntPtr.Zero)
				return;

			// The JNI signature selects the Java constructor taking one Context; a null context is
			// passed as a zero handle, so Java receives null.
			const string __id = "(Landroid/content/Context;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			// StartCreateInstance and FinishCreateInstance split creation so that SetHandle can
			// bind the new Java object to this instance between them, and TransferLocalRef lets
			// the peer take over the local reference the first call returns.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
		}

		/// <summary>
		/// Cached delegate handed to JNI as the native implementation of getError; the static field
		/// also keeps it reachable, because otherwise the garbage collector could reclaim a
		/// delegate that only native code points to.
		/// </summary>
		static Delegate cb_getError;
#pragma warning disable 0169
		/// <summary>
		/// Named by the Register attribute on GetError; the runtime calls it when it registers a
		/// managed subclass that overrides GetError, creating the delegate on first use and reusing
		/// it afterwards.
		/// </summary>
		static Delegate GetGetErrorHandler ()
		{
			if (cb_getError == null)
				cb_getError = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetError);
			return cb_getError;
		}

		/// <summary>
		/// Entry point when Java calls getError on an object whose managed type overrides GetError.
		/// It finds the existing peer without taking ownership of native__this, runs the managed
		/// method, and returns a new local reference for Java to own, or a zero handle for null.
		/// </summary>
		static IntPtr n_GetError (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.Util.FileImportValidator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.GetError ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='FileImportValidator']/method[@name='getError' and count(parameter)=0]"
		[Register ("getError", "()Lnet/eldarel/android/vision/internal/util/FileImportValidator$Error;", "GetGetErrorHandler")]
		public virtual unsafe global::Net.Eldarel.Android.Vision.Internal.Util.FileImportValidator.Error GetError ()
		{
			// The id joins the Java method name and its JNI signature; _members uses it to look up
			// and cache the method ID, so it must match the Java declaration exactly.
			const string __id = "getError.()Lnet/eldarel/android/vision/internal/util/FileImportValidator$Error;";
			try {
				// The call dispatches virtually or non-virtually depending on ThresholdType and
				// returns a local reference; GetObject takes it over with TransferLocalRef and
				// releases it, giving null for a null result.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.Util.FileImportValidator.Error> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for the two-argument matchesCriteria; the name suffix spells out the Java
		/// parameter types so that each overload caches its own delegate.
		/// </summary>
		static Delegate cb_matchesCriteria_Landroid_content_Intent_Landroid_net_Uri_;
#pragma warning disable 0169
		static Delegate GetMatchesCriteria_Landroid_content_Intent_Landroid_net_Uri_Handler ()
		{
			if (cb_matchesCriteria_Landroid_content_Intent_Landroid_net_Uri_ == null)
				cb_matchesCriteria_Landroid_content_Intent_Landroid_net_Uri_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_MatchesCriteria_Landroid_content_Intent_Landroid_net_Uri_);
			return cb_matchesCriteria_Landroid_content_Intent_Landroid_net_Uri_;
		}

		/// <summary>
		/// Java-to-managed path for matchesCriteria(Intent, Uri). Each handle is wrapped without
		/// taking ownership, because Java still owns it for the duration of the call, and a null
		/// argument arrives as a null managed object.
		/// </summary>
		static bool n_MatchesCriteria_Landroid_content_Intent_Landroid_net_Uri_ (IntPtr jnienv, IntPtr native__this, IntPtr native_intent, IntPtr native_fileUri)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.Util.FileImportValidator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var intent = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_intent, JniHandleOwnership.DoNotTransfer);
			global::Android.Net.Uri fileUri = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_fileUri, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.MatchesCriteria (intent, fileUri);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='FileImportValidator']/method[@name='matchesCriteria' and count(parameter)=2 and parameter[1][@type='android.content.Intent'] and parameter[2][@type='android.net.Uri']]"
		[Register ("matchesCriteria", "(Landroid/content/Intent;Landroid/net/Uri;)Z", "GetMatchesCriteria_Landroid_content_Intent_Landroid_net_Uri_Handler")]
		public virtual unsafe bool MatchesCriteria (global::Android.Content.Intent intent, global::Android.Net.Uri fileUri)
		{
			const string __id = "matchesCriteria.(Landroid/content/Intent;Landroid/net/Uri;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null Intent or Uri becomes a zero handle, which Java receives as null; whether
				// null is accepted is decided by the Java method.
				__args [0] = new JniArgumentValue ((intent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
				__args [1] = new JniArgumentValue ((fileUri == null) ? IntPtr.Zero : ((global::Java.Lang.Object) fileUri).Handle);
				// The boolean comes back as a plain value, so there is no reference to release.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Delegate for the one-Uri overload; it shares the JNI name matchesCriteria with the other
		/// overloads, and only the signature tells them apart.
		/// </summary>
		static Delegate cb_matchesCriteria_Landroid_net_Uri_;
#pragma warning disable 0169
		static Delegate GetMatchesCriteria_Landroid_net_Uri_Handler ()
		{
			if (cb_matchesCriteria_Landroid_net_Uri_ == null)
				cb_matchesCriteria_Landroid_net_Uri_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_MatchesCriteria_Landroid_net_Uri_);
			return cb_matchesCriteria_Landroid_net_Uri_;
		}

		/// <summary>
		/// Same unwrapping as the two-argument callback, applied to a single Uri.
		/// </summary>
		static bool n_MatchesCriteria_Landroid_net_Uri_ (IntPtr jnienv, IntPtr native__this, IntPtr native_fileUri)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.Util.FileImportValidator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Net.Uri fileUri = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_fileUri, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.MatchesCriteria (fileUri);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='FileImportValidator']/method[@name='matchesCriteria' and count(parameter)=1 and parameter[1][@type='android.net.Uri']]"
		[Register ("matchesCriteria", "(Landroid/net/Uri;)Z", "GetMatchesCriteria_Landroid_net_Uri_Handler")]
		public virtual unsafe bool MatchesCriteria (global::Android.Net.Uri fileUri)
		{
			const string __id = "matchesCriteria.(Landroid/net/Uri;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null Uri maps to a zero handle, so Java receives null.
				__args [0] = new JniArgumentValue ((fileUri == null) ? IntPtr.Zero : ((global::Java.Lang.Object) fileUri).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		static Delegate cb_matchesCriteria_arrayLandroid_net_Uri_;
#pragma warning disable 0169
		static Delegate GetMatchesCriteria_arrayLandroid_net_Uri_Handler ()
		{
			if (cb_matchesCriteria_arrayLandroid_net_Uri_ == null)
				cb_matchesCriteria_arrayLandroid_net_Uri_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_MatchesCriteria_arrayLandroid_net_Uri_);
			return cb_matchesCriteria_arrayLandroid_net_Uri_;
		}

		/// <summary>
		/// GetArray copies the Java array into a new managed array. After the managed method runs,
		/// CopyArray writes the elements back, so an override that replaces fileUris[0] is seen by
		/// the Java caller. A null Java array gives a null managed array, and the copy-back is
		/// skipped.
		/// </summary>
		static bool n_MatchesCriteria_arrayLandroid_net_Uri_ (IntPtr jnienv, IntPtr native__this, IntPtr native_fileUris)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.Util.FileImportValidator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Net.Uri[] fileUris = (global::Android.Net.Uri[]) global::Android.Runtime.JNIEnv.GetArray (native_fileUris, JniHandleOwnership.DoNotTransfer, typeof (global::Android.Net.Uri));
			bool __ret = __this.MatchesCriteria (fileUris);
			if (fileUris != null)
				global::Android.Runtime.JNIEnv.CopyArray (fileUris, native_fileUris);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='FileImportValidator']/method[@name='matchesCriteria' and count(parameter)=1 and parameter[1][@type='android.net.Uri[]']]"
		[Register ("matchesCriteria", "([Landroid/net/Uri;)Z", "GetMatchesCriteria_arrayLandroid_net_Uri_Handler")]
		public virtual unsafe bool MatchesCriteria (global::Android.Net.Uri[] fileUris)
		{
			const string __id = "matchesCriteria.([Landroid/net/Uri;)Z";
			// NewArray copies fileUris into a new Java array returned as a local reference; for a
			// two-element array, Java receives two Uri references in the same order.
			IntPtr native_fileUris = global::Android.Runtime.JNIEnv.NewArray (fileUris);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_fileUris);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Whether the call returned or threw, CopyArray brings back any elements Java
				// replaced, and the local array reference is then freed; both steps run only for a
				// non-null array.
				if (fileUris != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_fileUris, fileUris);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_fileUris);
				}
			}
		}

		/// <summary>
		/// One JniPeerMembers table per Java class: it caches the class reference and every method
		/// ID looked up through the ids above, and every member of FileImportValidator goes through
		/// it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/internal/util/FileImportValidator", typeof (FileImportValidator));

		// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='FileImportValidator.Error']"
		[global::Android.Runtime.Register ("net/eldarel/android/vision/internal/util/FileImportValidator$Error", DoNotGenerateAcw=true)]
		public sealed partial class Error : global::Java.Lang.Enum
		{

			// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='FileImportValidator.Error']/field[@name='PASSWORD_PROTECTED_PDF']"
			[Register ("PASSWORD_PROTECTED_PDF")]
			public static global::Net.Eldarel.Android.Vision.Internal.Util.FileImportValidator.Error PasswordProtectedPdf {
				// Each access reads the static Java enum field again and wraps the returned
				// reference as a managed peer, with TransferLocalRef letting the wrapper free the
				// local reference; the constants below repeat these steps with their own field
				// ids.
				get {
					const string __id = "PASSWORD_PROTECTED_PDF.Lnet/eldarel/android/vision/internal/util/FileImportValidator$Error;";
					var __orig = _members.StaticFields.GetObjectValue (__id);
					var __ret = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.Util.FileImportValidator.Error> (__orig.Handle, JniHandleOwnership.TransferLocalRef);
					return __ret;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='FileImportValidator.Error']/field[@name='SIZE_TOO_LARGE']"
			[Register ("SIZE_TOO_LARGE")]
			public static global::Net.Eldarel.Android.Vision.Internal.Util.FileImportValidator.Error SizeTooLarge {
				get {
					const string __id = "SIZE_TOO_LARGE.Lnet/eldarel/android/vision/internal/util/FileImportValidator$Error;";
					var __orig = _members.StaticFields.GetObjectValue (__id);
					var __ret = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.Util.FileImportValidator.Error> (__orig.Handle, JniHandleOwnership.TransferLocalRef);
					return __ret;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='FileImportValidator.Error']/field[@name='TOO_MANY_DOCUMENT_PAGES']"
			[Register ("TOO_MANY_DOCUMENT_PAGES")]
			public static global::Net.Eldarel.Android.Vision.Internal.Util.FileImportValidator.Error TooManyDocumentPages {
				get {
					const string __id = "TOO_MANY_DOCUMENT_PAGES.Lnet/eldarel/android/vision/internal/util/FileImportValidator$Error;";
					var __orig = _members.StaticFields.GetObjectValue (__id);
					var __ret = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.Util.FileImportValidator.Error> (__orig.Handle, JniHandleOwnership.TransferLocalRef);
					return __ret;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='FileImportValidator.Error']/field[@name='TOO_MANY_PDF_PAGES']"
			[Register ("TOO_MANY_PDF_PAGES")]
			public static global::Net.Eldarel.Android.Vision.Internal.Util.FileImportValidator.Error TooManyPdfPages {
				get {
					const string __id = "TOO_MANY_PDF_PAGES.Lnet/eldarel/android/vision/internal/util/FileImportValidator$Error;";
					var __orig = _members.StaticFields.GetObjectValue (__id);
					var __ret = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.Util.FileImportValidator.Error> (__orig.Handle, JniHandleOwnership.TransferLocalRef);
					return __ret;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='FileImportValidator.Error']/field[@name='TYPE_NOT_SUPPORTED']"
			[Register ("TYPE_NOT_SUPPORTED")]
			public static global::Net.Eldarel.Android.Vision.Internal.Util.FileImportValidator.Error TypeNotSupported {
				get {
					const string __id = "TYPE_NOT_SUPPORTED.Lnet/eldarel/android/vision/internal/util/FileImportValidator$Error;";
					var __orig = _members.StaticFields.GetObjectValue (__id);
					var __ret = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.Util.FileImportValidator.Error> (__orig.Handle, JniHandleOwnership.TransferLocalRef);
					return __ret;
				}
			}

			/// <summary>
			/// Error keeps its own table, keyed to the nested Java class name with its $ separator
			/// and separate from the outer class's _members.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/internal/util/FileImportValidator$Error", typeof (Error));

			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// The only constructor is internal, so managed code cannot make new Error values and
			/// only wraps constants that already exist in Java.
			/// </summary>
			internal Error (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='FileImportValidator.Error']/method[@name='getTextResource' and count(parameter)=0]"
			public unsafe int TextResource {
				[Register ("getTextResource", "()I", "")]
				get {
					// Calls getTextResource on the Java constant and returns the int it yields;
					// there is no callback delegate, because Error is sealed and cannot be
					// overridden from managed code.
					const string __id = "getTextResource.()I";
					try {
						var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
						return __rm;
					} finally {
					}
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='FileImportValidator.Error']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lnet/eldarel/android/vision/internal/util/FileImportValidator$Error;", "")]
			public static unsafe global::Net.Eldarel.Android.Vision.Internal.Util.FileImportValidator.Error ValueOf (string name)
			{
				// ValueOf expects the Java constant name, such as "SIZE_TOO_LARGE", not the
				// managed property name SizeTooLarge. For a name that matches no constant, Java's
				// enum valueOf throws IllegalArgumentException, which reaches the caller as an
				// exception.
				const string __id = "valueOf.(Ljava/lang/String;)Lnet/eldarel/android/vision/internal/util/FileImportValidator$Error;";
				IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.Util.FileImportValidator.Error> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// The Java string from NewString is a local reference and is freed here even
					// when valueOf throws.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='FileImportValidator.Error']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lnet/eldarel/android/vision/internal/util/FileImportValidator$Error;", "")]
			public static unsafe global::Net.Eldarel.Android.Vision.Internal.Util.FileImportValidator.Error[] Values ()
			{
				// Returns the constants in Java declaration order as a new managed array copied
				// from the Java array, whose local reference GetArray releases through
				// TransferLocalRef.
				const string __id = "values.()[Lnet/eldarel/android/vision/internal/util/FileImportValidator$Error;";
				try {
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return (global::Net.Eldarel.Android.Vision.Internal.Util.FileImportValidator.Error[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Net.Eldarel.Android.Vision.Internal.Util.FileImportValidator.Error));
				} finally {
				}
			}


		}

	}
}
