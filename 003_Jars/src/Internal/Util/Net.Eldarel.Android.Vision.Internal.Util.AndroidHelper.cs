/*
 * Wraps the Java class's static isMarshmallowOrLater method as a read-only .NET property. Each
 * read makes a fresh JNI call, and nothing is cached on the .NET side.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Internal.Util
{
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='AndroidHelper']"
	[global::Android.Runtime.Register ("net/eldarel/android/vision/internal/util/AndroidHelper", DoNotGenerateAcw=true)]
	public sealed partial class AndroidHelper : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/internal/util/AndroidHelper", typeof (AndroidHelper));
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

		internal AndroidHelper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}


		/// <summary>
		/// The Register attribute sits on the getter because that accessor is what maps to the
		/// parameterless Java method.
		/// </summary>
		public static unsafe bool IsMarshmallowOrLater {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='AndroidHelper']/method[@name='isMarshmallowOrLater' and count(parameter)=0]"
			[Register ("isMarshmallowOrLater", "()Z", "")]
			get {
				// The signature ()Z means no parameters and a Java boolean result, which
				// InvokeBooleanMethod returns as a .NET bool.
				const string __id = "isMarshmallowOrLater.()Z";
				try {
					// Passing null for the arguments is allowed because the signature takes none.
					// The finally block is empty because nothing was allocated.
					return _members.StaticMethods.InvokeBooleanMethod (__id, null);
				} finally {
				}
			}
		}

	}
}
