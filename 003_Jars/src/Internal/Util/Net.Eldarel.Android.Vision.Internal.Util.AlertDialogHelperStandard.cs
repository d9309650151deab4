/*
 * Exposes one static Java method, showAlertDialog, to .NET callers through JNI. The static
 * JniPeerMembers field holds the Java class name and caches the class and method lookups.
 * ShowAlertDialog does three things in order: it turns its three .NET strings into JNI local
 * string references, packs those strings and the handles of its four object arguments into a
 * seven-slot array in Java parameter order, and invokes the static method. It then deletes the
 * strings it created. The only constructor is internal and wraps a Java reference that already
 * exists.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Internal.Util
{
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='AlertDialogHelperStandard']"
	[global::Android.Runtime.Register ("net/eldarel/android/vision/internal/util/AlertDialogHelperStandard", DoNotGenerateAcw=true)]
	public sealed partial class AlertDialogHelperStandard : global::Java.Lang.Object {
		/// <summary>
		/// Shared by every member of this class. The slash-separated JNI name must match the Java
		/// class exactly, or the first lookup through it fails at run time.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/internal/util/AlertDialogHelperStandard", typeof (AlertDialogHelperStandard));
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base class the same cache, so instance plumbing and static calls resolve
		/// against one Java class.
		/// </summary>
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
		/// Wraps an existing Java reference. The transfer value tells the base class whether it
		/// takes ownership of the handle passed in.
		/// </summary>
		internal AlertDialogHelperStandard (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}


// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='AlertDialogHelperStandard']/method[@name='showAlertDialog' and count(parameter)=7 and parameter[1][@type='android.app.Activity'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='android.content.DialogInterface.OnClickListener'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='android.content.DialogInterface.OnClickListener'] and parameter[7][@type='android.content.DialogInterface.OnCancelListener']]"
		[Register ("showAlertDialog", "(Landroid/app/Activity;Ljava/lang/String;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Landroid/content/DialogInterface$OnCancelListener;)V", "")]
		public static unsafe void ShowAlertDialog (global::Android.App.Activity activity, string message, string positiveButtonTitle, global::Android.Content.IDialogInterfaceOnClickListener positiveButtonClickListener, string negativeButtonTitle, global::Android.Content.IDialogInterfaceOnClickListener negativeButtonClickListener, global::Android.Content.IDialogInterfaceOnCancelListener cancelListener)
		{
			// The lookup key is the Java method name, a dot, then the JNI signature. Here the
			// signature has seven parameters and V for a void return, and it must stay in step
			// with the argument array below.
			const string __id = "showAlertDialog.(Landroid/app/Activity;Ljava/lang/String;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Landroid/content/DialogInterface$OnCancelListener;)V";
			// Each string becomes a JNI local reference that this method owns, which is why the
			// finally block deletes all three.
			IntPtr native_message = JNIEnv.NewString (message);
			IntPtr native_positiveButtonTitle = JNIEnv.NewString (positiveButtonTitle);
			IntPtr native_negativeButtonTitle = JNIEnv.NewString (negativeButtonTitle);
			try {
				// The stack buffer lives only for this call, and Java reads the arguments during
				// the invocation.
				JniArgumentValue* __args = stackalloc JniArgumentValue [7];
				// A null .NET object is passed to Java as a null reference (IntPtr.Zero).
				// Otherwise the wrapped Java object's handle is used, with no new reference
				// created.
				__args [0] = new JniArgumentValue (activity == null ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
				__args [1] = new JniArgumentValue (native_message);
				__args [2] = new JniArgumentValue (native_positiveButtonTitle);
				__args [3] = new JniArgumentValue (positiveButtonClickListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) positiveButtonClickListener).Handle);
				__args [4] = new JniArgumentValue (native_negativeButtonTitle);
				__args [5] = new JniArgumentValue (negativeButtonClickListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) negativeButtonClickListener).Handle);
				__args [6] = new JniArgumentValue (cancelListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) cancelListener).Handle);
				// This is a static call, so no instance handle is passed. The finally block runs
				// whether the call returns or fails.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_message);
				JNIEnv.DeleteLocalRef (native_positiveButtonTitle);
				JNIEnv.DeleteLocalRef (native_negativeButtonTitle);
			}
		}

	}
}
