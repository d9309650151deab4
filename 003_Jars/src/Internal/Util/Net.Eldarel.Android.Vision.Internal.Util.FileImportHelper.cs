/*
 * Binds the FileImportHelper Java class and its nested ShowAlertCallback interface. The interface
 * has one showAlertDialog method taking three strings and three dialog listeners, and calls
 * through it cross JNI in both directions. When Java hands over an object implementing the
 * interface, IShowAlertCallbackInvoker wraps it and forwards ShowAlertDialog to Java through a
 * method ID cached per instance. When Java calls showAlertDialog on a managed implementation, the
 * connector named in the Register attribute supplies a cached delegate to n_ShowAlertDialog. That
 * method turns the JNI handles into managed values and calls the implementation.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Internal.Util
{
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='FileImportHelper']"
	[global::Android.Runtime.Register ("net/eldarel/android/vision/internal/util/FileImportHelper", DoNotGenerateAcw=true)]
	public sealed partial class FileImportHelper : global::Java.Lang.Object {
		/// <summary>
		/// Peer cache for the outer Java class only. The nested invoker keeps its own cache under
		/// the $ShowAlertCallback name.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/internal/util/FileImportHelper", typeof (FileImportHelper));
		internal static IntPtr class_ref {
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

		internal FileImportHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/interface[@name='FileImportHelper.ShowAlertCallback']"
		[global::Android.Runtime.Register ("net/eldarel/android/vision/internal/util/FileImportHelper$ShowAlertCallback", "", "Net.Eldarel.Android.Vision.Internal.Util.FileImportHelper/IShowAlertCallbackInvoker")]
		public partial interface IShowAlertCallback : global::Android.Runtime.IJavaObject, IDisposable, Java.Interop.IJavaPeerable {

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/interface[@name='FileImportHelper.ShowAlertCallback']/method[@name='showAlertDialog' and count(parameter)=6 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='android.content.DialogInterface.OnClickListener'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='android.content.DialogInterface.OnClickListener'] and parameter[6][@type='android.content.DialogInterface.OnCancelListener']]"
			[Register ("showAlertDialog", "(Ljava/lang/String;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Landroid/content/DialogInterface$OnCancelListener;)V", "GetShowAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_Handler:Net.Eldarel.Android.Vision.Internal.Util.FileImportHelper/IShowAlertCallbackInvoker, Net.Eldarel.Android.Vision")]
			void ShowAlertDialog (string p0, string p1, global::Android.Content.IDialogInterfaceOnClickListener p2, string p3, global::Android.Content.IDialogInterfaceOnClickListener p4, global::Android.Content.IDialogInterfaceOnCancelListener p5);

		}

		/// <summary>
		/// The invoker only wraps Java objects that already implement the interface, so no Java
		/// callable wrapper is made for it.
		/// </summary>
		[global::Android.Runtime.Register ("net/eldarel/android/vision/internal/util/FileImportHelper$ShowAlertCallback", DoNotGenerateAcw=true)]
		internal class IShowAlertCallbackInvoker : global::Java.Lang.Object, IShowAlertCallback {

			/// <summary>
			/// Refers to the interface class itself and is used by Validate to check that a handle
			/// really implements the interface.
			/// </summary>
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Returns the per-instance class reference taken from the wrapped object, not the
			/// interface class.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Global reference to the wrapped object's concrete Java class. It is created in the
			/// constructor, deleted in Dispose, and also used as the lookup class for method IDs.
			/// </summary>
			IntPtr class_ref;

			public static new IShowAlertCallback GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IShowAlertCallback> (handle, transfer);
			}

			/// <summary>
			/// Runs inside the base-constructor call. A Java object that does not implement
			/// ShowAlertCallback is rejected with an InvalidCastException naming its actual class,
			/// before any wrapper exists.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "net.eldarel.android.vision.internal.util.FileImportHelper.ShowAlertCallback"));
				return handle;
			}

			/// <summary>
			/// Deletes the class global reference at most once and zeroes the field, so a repeated
			/// Dispose skips the delete. The base class then handles the object reference.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IShowAlertCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference that is valid only in the current JNI
				// frame. It is promoted to a global reference, and the local one is deleted at
				// once.
				IntPtr local_ref  = JNIEnv.GetObjectClass (Handle);
				class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Cached delegate shared by all instances. It is built on first request and reused
			/// afterwards.
			/// </summary>
			static Delegate cb_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_;
#pragma warning disable 0169
			/// <summary>
			/// Connector named in the interface method's Register attribute. It supplies the native
			/// callback for showAlertDialog on managed implementations.
			/// </summary>
			static Delegate GetShowAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_Handler ()
			{
				// The Action type has eight IntPtr parameters: the JNI environment, the Java
				// receiver, then the six Java arguments in signature order.
				if (cb_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_ == null)
					cb_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_ShowAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_);
				return cb_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_;
			}

			/// <summary>
			/// Every handle is read with DoNotTransfer because the Java caller still owns these
			/// references. The strings are copied and the listeners wrapped, then everything is
			/// forwarded in the same order.
			/// </summary>
			static void n_ShowAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3, IntPtr native_p4, IntPtr native_p5)
			{
				global::Net.Eldarel.Android.Vision.Internal.Util.FileImportHelper.IShowAlertCallback __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.Util.FileImportHelper.IShowAlertCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
				global::Android.Content.IDialogInterfaceOnClickListener p2 = global::Java.Lang.Object.GetObject<global::Android.Content.IDialogInterfaceOnClickListener> (native_p2, JniHandleOwnership.DoNotTransfer);
				string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
				global::Android.Content.IDialogInterfaceOnClickListener p4 = global::Java.Lang.Object.GetObject<global::Android.Content.IDialogInterfaceOnClickListener> (native_p4, JniHandleOwnership.DoNotTransfer);
				global::Android.Content.IDialogInterfaceOnCancelListener p5 = global::Java.Lang.Object.GetObject<global::Android.Content.IDialogInterfaceOnCancelListener> (native_p5, JniHandleOwnership.DoNotTransfer);
				__this.ShowAlertDialog (p0, p1, p2, p3, p4, p5);
			}
#pragma warning restore 0169

			/// <summary>
			/// Per-instance method ID. It is looked up against class_ref on the first
			/// ShowAlertDialog call and reused afterwards.
			/// </summary>
			IntPtr id_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_;
			public unsafe void ShowAlertDialog (string p0, string p1, global::Android.Content.IDialogInterfaceOnClickListener p2, string p3, global::Android.Content.IDialogInterfaceOnClickListener p4, global::Android.Content.IDialogInterfaceOnCancelListener p5)
			{
				if (id_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_ == IntPtr.Zero)
					id_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_ = JNIEnv.GetMethodID (class_ref, "showAlertDialog", "(Ljava/lang/String;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Landroid/content/DialogInterface$OnCancelListener;)V");
				// Only the three strings need new local references. The listeners are passed by
				// their existing handles, or as null.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				IntPtr native_p1 = JNIEnv.NewString (p1);
				IntPtr native_p3 = JNIEnv.NewString (p3);
				// Slot order must follow the signature: string, string, click listener, string,
				// click listener, cancel listener.
				JValue* __args = stackalloc JValue [6];
				__args [0] = new JValue (native_p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				__args [3] = new JValue (native_p3);
				__args [4] = new JValue (p4 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p4).Handle);
				__args [5] = new JValue (p5 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p5).Handle);
				JNIEnv.CallVoidMethod  (Handle, id_showAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_, __args);
				// Releases the string references created above once the Java call has returned.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p3);
			}

			/// <summary>
			/// Keyed to the nested interface's JNI name, where $ separates the outer and nested
			/// class. Static initialization completes before any member reads it.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/internal/util/FileImportHelper$ShowAlertCallback", typeof (IShowAlertCallbackInvoker));
		}

	}
}
