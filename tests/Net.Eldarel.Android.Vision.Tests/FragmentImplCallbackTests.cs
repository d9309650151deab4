using System;
using Android.Content;
using Android.Runtime;
using Net.Eldarel.Android.Vision.Internal.UI;
using Xunit;

namespace Net.Eldarel.Android.Vision.Tests
{
	// The library's fragment logic calls back into the fragment that hosts it (a C# fragment implementing
	// FragmentImplCallback) to open another screen, e.g. a file picker, for a result.
	public class FragmentImplCallbackTests
	{
		/// <summary>
		/// Records the last Intent and request code; the window accessors give null and dialogs do
		/// nothing.
		/// </summary>
		sealed class HostFragment : Java.Lang.Object, IFragmentImplCallback
		{
			public Intent Started;
			public int RequestCode;

			public global::Android.App.Activity Activity => null;

			public global::Android.Views.View View => null;

			public void ShowAlertDialog (string p0, string p1, IDialogInterfaceOnClickListener p2, string p3, IDialogInterfaceOnClickListener p4, IDialogInterfaceOnCancelListener p5)
			{
			}

			/// <summary>
			/// Overwrites Started but leaves RequestCode unchanged.
			/// </summary>
			public void StartActivity (Intent p0) => Started = p0;

			public void StartActivityForResult (Intent p0, int p1)
			{
				Started = p0;
				RequestCode = p1;
			}
		}

		[Fact]
		public void StartForResultCallFromJavaReachesTheHostWithThePeerOfItsIntent ()
		{
			var host = new HostFragment ();
			// A Java Intent with no managed object yet; the host must receive a managed one made
			// for this handle.
			var javaIntent = JNIEnv.StartCreateInstance ("android/content/Intent", "()V");
			// What the runtime registers for startActivityForResult: the handler named in the interface's [Register] connector.
			var javaCall = JNIEnv.RegisterJniNatives (typeof (HostFragment)) ["startActivityForResult.(Landroid/content/Intent;I)V"];

			// The request code arrives as a JNI int and has to reach the host unchanged.
			javaCall.DynamicInvoke (IntPtr.Zero, host.Handle, javaIntent, 7);

			Assert.Equal (javaIntent, host.Started.Handle);
			Assert.Equal (7, host.RequestCode);
		}
	}
}
