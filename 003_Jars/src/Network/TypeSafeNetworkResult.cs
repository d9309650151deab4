/*
 * Binds the Java class Result, which holds a document id string, to a managed class: the
 * constructor passes the id to the Java constructor, and EldarelApiDocumentId reads it back
 * through getEldarelApiDocumentId, converting between managed and Java strings in both directions.
 */
using Android.Runtime;
using System;
using System.Text;
using Java.Interop;
using Java.Lang;
using Net.Eldarel.Android.Vision.Network.Model;

namespace Net.Eldarel.Android.Vision.Network
{
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.network']/class[@name='Result']"
	[global::Android.Runtime.Register("net/eldarel/android/vision/network/Result", DoNotGenerateAcw = true)]
	public class Result : global::Java.Lang.Object
	{
		/// <summary>
		/// Caches the JNI class and method lookups for Result.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers("net/eldarel/android/vision/network/Result", typeof(Result));

		internal static new IntPtr class_ref
		{
			get
			{
				return _members.JniPeerType.PeerReference.Handle;
			}
		}


		public override global::Java.Interop.JniPeerMembers JniPeerMembers
		{
			get { return _members; }
		}

		protected override IntPtr ThresholdClass
		{
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType
		{
			get { return _members.ManagedPeerType; }
		}

		protected Result(IntPtr javaReference, JniHandleOwnership transfer) : base(
			javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register(".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe Result(string eldarelApiDocumentId) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips construction when a Java peer is already attached to this object.
			if (Handle != IntPtr.Zero)
				return;
			// The managed id is copied into a new Java string, and the finally block releases its
			// local reference even if construction throws.
			IntPtr native_eldarelApiDocumentId = JNIEnv.NewString((eldarelApiDocumentId));
			try
			{
				const string __id = "(Ljava/lang/String;)V";
				var __args = stackalloc Java.Interop.JniArgumentValue[1];
				__args[0] = new Java.Interop.JniArgumentValue(native_eldarelApiDocumentId);
				SetHandle(_members.InstanceMethods.StartCreateInstance(__id, GetType(), __args).Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance(__id, this, __args);
			}
			finally
			{
				JNIEnv.DeleteLocalRef(native_eldarelApiDocumentId);
			}
		}

		static Delegate cb_getEldarelApiDocumentId;
#pragma warning disable 0169
		static Delegate GetGetEldarelApiDocumentIdHandler()
		{
			if (cb_getEldarelApiDocumentId == null)
				cb_getEldarelApiDocumentId = JNINativeWrapper.CreateDelegate((Func<IntPtr, IntPtr, IntPtr>)n_GetEldarelApiDocumentId);
			return cb_getEldarelApiDocumentId;
		}

		/// <summary>
		/// Builds a new Java string local reference from the managed value and returns it to the
		/// Java caller.
		/// </summary>
		static IntPtr n_GetEldarelApiDocumentId(IntPtr jnienv, IntPtr native__this)
		{
			Result __this = Java.Lang.Object.GetObject<Result>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString(__this.EldarelApiDocumentId);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.network']/class[@name='Result']/method[@name='getEldarelApiDocumentId' and count(parameter)=0]"
		public virtual unsafe string EldarelApiDocumentId
		{
			[global::Android.Runtime.Register("getEldarelApiDocumentId", "()Ljava/lang/String;", "GetGetEldarelApiDocumentIdHandler")]
			get
			{
				const string __id = "getEldarelApiDocumentId.()Ljava/lang/String;";
				// TransferLocalRef lets GetString free the returned local reference after copying
				// it into a managed string.
				return JNIEnv.GetString(_members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
