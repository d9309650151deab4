/*
 * Wraps a Java error object that carries a message string. The constructor creates the Java object
 * from a managed string and binds this instance to it, and Message reads the string back through
 * the Java getter. n_GetMessage lets Java reach a managed override of Message. All three rely on
 * the static _members table for the class and its cached methods.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Net.Eldarel.Android.Vision.Network
{
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.network']/class[@name='Error']"
	[global::Android.Runtime.Register ("net/eldarel/android/vision/network/Error", DoNotGenerateAcw=true)]
	public class Error : global::Java.Lang.Object
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/network/Error", typeof (Error));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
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

		protected Error (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.vision.network']/class[@name='Error']/constructor[@name='Error' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe Error (string message) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The instance is already bound to an existing Java object, so no new one is made.
			if (Handle != IntPtr.Zero)
				return;

			// The message is turned into a Java string whose local reference is freed in the
			// finally block, even if construction throws.
			IntPtr native_message = JNIEnv.NewString (message);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_message);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_message);
			}
		}

		/// <summary>
		/// Built at most once by GetGetMessageHandler and then reused for every Java call into
		/// n_GetMessage.
		/// </summary>
		static Delegate cb_getMessage;
#pragma warning disable 0169
		static Delegate GetGetMessageHandler ()
		{
			if (cb_getMessage == null)
				cb_getMessage = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMessage);
			return cb_getMessage;
		}

		/// <summary>
		/// Called from Java; the returned string is a new local reference handed back to the Java
		/// caller.
		/// </summary>
		static IntPtr n_GetMessage (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Vision.Network.Error __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Network.Error> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Message);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.network']/class[@name='Error']/method[@name='getMessage' and count(parameter)=0]"
		public virtual unsafe string Message {
			[Register ("getMessage", "()Ljava/lang/String;", "GetGetMessageHandler")]
			get {
				// TransferLocalRef lets GetString free the local reference once the characters
				// have been read.
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("getMessage.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
