using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision {
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='BuildConfig']"
	[global::Android.Runtime.Register ("net/eldarel/android/vision/BuildConfig", DoNotGenerateAcw=true)]
	public sealed partial class BuildConfig : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='BuildConfig']/field[@name='APPLICATION_ID']"
		[Obsolete ("deprecated")]
		[global::Android.Runtime.Register ("APPLICATION_ID")]
		public const string ApplicationId = (string) "net.eldarel.android.vision";

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='BuildConfig']/field[@name='BUILD_TYPE']"
		[global::Android.Runtime.Register ("BUILD_TYPE")]
		public const string BuildType = (string) "release";

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='BuildConfig']/field[@name='DEBUG']"
		[global::Android.Runtime.Register ("DEBUG")]
		public const bool Debug = (bool) false;

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='BuildConfig']/field[@name='FLAVOR']"
		[global::Android.Runtime.Register ("FLAVOR")]
		public const string Flavor = (string) "";

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='BuildConfig']/field[@name='LIBRARY_PACKAGE_NAME']"
		[global::Android.Runtime.Register ("LIBRARY_PACKAGE_NAME")]
		public const string LibraryPackageName = (string) "net.eldarel.android.vision";

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='BuildConfig']/field[@name='VERSION_CODE']"
		[global::Android.Runtime.Register ("VERSION_CODE")]
		public const int VersionCode = (int) 63;

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='BuildConfig']/field[@name='VERSION_NAME']"
		[global::Android.Runtime.Register ("VERSION_NAME")]
		public const string VersionName = (string) "3.12.0 (63)";

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		// This is actually the 'this' reference as of Java.Lang.Object JI type resolution...
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		// This is actually the 'this' reference as of Java.Lang.Object managed type...
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when wrapping an existing Java reference; transfer says whether this object takes
		/// over releasing it.
		/// </summary>
		internal BuildConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// The JNI name must match the Register attribute, since class_ref and every member lookup
		/// resolve through it.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("net/eldarel/android/vision/BuildConfig", typeof (BuildConfig));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='BuildConfig']/constructor[@name='BuildConfig' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe BuildConfig () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor is given IntPtr.Zero, so a non-zero Handle here means a Java
			// instance is already attached and no second one is created.
			if (Handle != IntPtr.Zero)
				return;

			// This is a zero-length buffer because the ()V constructor takes no arguments, but
			// both create calls still expect an argument pointer.
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [0];
			// This allocates the Java object. The handle must be stored before
			// FinishCreateInstance runs the Java constructor against this peer.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), __args);
			// TransferLocalRef hands the local reference to this object, so it is not deleted
			// separately here.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, __args);
		}
	}
}
