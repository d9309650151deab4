/*
 * Managed form of the Java FragmentImplCallback interface: an implementation exposes its Activity
 * and View, shows an alert dialog built from three strings, two click listeners and a cancel
 * listener, and starts activities with or without an int argument. Each member's Register
 * attribute gives the Java name and signature plus the handler in IFragmentImplCallbackInvoker
 * used when Java calls a managed implementation.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Internal.UI {

	/// <summary>
	/// The third argument names the invoker type that wraps Java instances of this interface.
	/// </summary>
	[Register ("net/eldarel/android/vision/internal/ui/FragmentImplCallback", "", "Net.Eldarel.Android.Vision.Internal.UI.IFragmentImplCallbackInvoker")]
	public interface IFragmentImplCallback : IJavaObject, IJavaPeerable {
		/// <summary>
		/// Read-only on both sides; Java's getActivity maps to this getter.
		/// </summary>
		global::Android.App.Activity Activity {
			[Register ("getActivity", "()Landroid/app/Activity;", "GetGetActivityHandler:Net.Eldarel.Android.Vision.Internal.UI.IFragmentImplCallbackInvoker, Net.Eldarel.Android.Vision")] get;
		}

		global::Android.Views.View View {
			[Register ("getView", "()Landroid/view/View;", "GetGetViewHandler:Net.Eldarel.Android.Vision.Internal.UI.IFragmentImplCallbackInvoker, Net.Eldarel.Android.Vision")] get;
		}

		/// <summary>
		/// Parameter order is fixed by the JNI signature: string, string, click listener, string,
		/// click listener, cancel listener.
		/// </summary>
		[Register ("showAlertDialog", "(Ljava/lang/String;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Ljava/lang/String;Landroid/content/DialogInterface$OnClickListener;Landroid/content/DialogInterface$OnCancelListener;)V", "GetShowAlertDialog_Ljava_lang_String_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Ljava_lang_String_Landroid_content_DialogInterface_OnClickListener_Landroid_content_DialogInterface_OnCancelListener_Handler:Net.Eldarel.Android.Vision.Internal.UI.IFragmentImplCallbackInvoker, Net.Eldarel.Android.Vision")]
		void ShowAlertDialog (string p0, string p1, global::Android.Content.IDialogInterfaceOnClickListener p2, string p3, global::Android.Content.IDialogInterfaceOnClickListener p4, global::Android.Content.IDialogInterfaceOnCancelListener p5);

		[Register ("startActivity", "(Landroid/content/Intent;)V", "GetStartActivity_Landroid_content_Intent_Handler:Net.Eldarel.Android.Vision.Internal.UI.IFragmentImplCallbackInvoker, Net.Eldarel.Android.Vision")]
		void StartActivity (global::Android.Content.Intent p0);

		[Register ("startActivityForResult", "(Landroid/content/Intent;I)V", "GetStartActivityForResult_Landroid_content_Intent_IHandler:Net.Eldarel.Android.Vision.Internal.UI.IFragmentImplCallbackInvoker, Net.Eldarel.Android.Vision")]
		void StartActivityForResult (global::Android.Content.Intent p0, int p1);
	}
}
