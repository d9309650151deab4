/*
 * Wraps the Java class bolts/Task as a managed peer with no callable members; Java type parameter
 * TResult is recorded by attribute only. Invokers elsewhere in the document return this type as
 * the result of asynchronous calls.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Bolts {
	// Metadata.xml XPath class reference: path="/api/package[@name='bolts']/class[@name='Task']"
	[global::Android.Runtime.Register ("bolts/Task", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new string [] {"TResult"})]
	public class Task : global::Java.Lang.Object {

		static readonly JniPeerMembers _members = new XAPeerMembers ("bolts/Task", typeof (Task));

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

		// Wraps an existing Java Task; transfer says whether the wrapper owns the JNI reference it
		// is given.
		protected Task (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
