/*
 * Wraps a Java model object whose one bound member, Value, reads a string by calling the Java
 * getValue method through JNI. The static peer-member table resolves the Java class once and
 * serves both the threshold overrides and the instance-method call. The protected handle
 * constructor lets the runtime wrap an existing Java object.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Network.Model {
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.network.model']/class[@name='EldarelVisionSpecificExtraction']"
	[global::Android.Runtime.Register ("net/eldarel/android/vision/network/model/EldarelVisionSpecificExtraction", DoNotGenerateAcw=true)]
	public class EldarelVisionSpecificExtraction : global::Java.Lang.Object {

		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/network/model/EldarelVisionSpecificExtraction", typeof (EldarelVisionSpecificExtraction));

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

		/// <summary>
		/// DoNotGenerateAcw means no Java callable wrapper is emitted, so instances are wrapped
		/// around existing Java objects through this constructor.
		/// </summary>
		protected EldarelVisionSpecificExtraction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.network.model']/class[@name='EldarelVisionSpecificExtraction']/method[@name='getValue' and count(parameter)=0]"
		public unsafe string Value {
			[Register ("getValue", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getValue.()Ljava/lang/String;";
				// The call dispatches virtually, so a Java subclass override of getValue is used;
				// GetString takes ownership of the returned local reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
