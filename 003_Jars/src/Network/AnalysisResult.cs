/*
 * Wraps a Java result object that pairs a document identifier string with a map of extractions
 * keyed by string, so managed code can build one and read its map through JNI. The static _members
 * table holds the Java class and caches the methods it looks up, and the class_ref, ThresholdClass
 * and ThresholdType properties expose that table to the runtime. The public constructor creates
 * the Java object and binds this instance to it. The Extractions getter calls the Java getter and
 * turns the returned Map into a managed dictionary. n_GetExtractions runs the other way, when Java
 * calls getExtractions on an instance whose managed type overrides Extractions.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Net.Eldarel.Android.Vision.Network
{
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.network']/class[@name='AnalysisResult']"
	[global::Android.Runtime.Register ("net/eldarel/android/vision/network/AnalysisResult", DoNotGenerateAcw=true)]
	public class AnalysisResult : global::Net.Eldarel.Android.Vision.Network.Result
	{
		/// <summary>
		/// Shared by every instance: it resolves the Java class once by its JNI name and caches the
		/// method IDs that InstanceMethods looks up by signature string.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/network/AnalysisResult", typeof (AnalysisResult));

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

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists; transfer says whether
		/// this instance takes ownership of javaReference.
		/// </summary>
		protected AnalysisResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.vision.network']/class[@name='AnalysisResult']/constructor[@name='AnalysisResult' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.Map&lt;java.lang.String, net.eldarel.android.vision.network.model.EldarelVisionSpecificExtraction&gt;']]"
		[Register (".ctor", "(Ljava/lang/String;Ljava/util/Map;)V", "")]
		public unsafe AnalysisResult (string eldarelApiDocumentId, global::System.Collections.Generic.IDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction> extractions) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means the Java object already exists and this managed instance is
			// only being attached to it, so no second Java object is made.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_eldarelApiDocumentId = JNIEnv.NewString (eldarelApiDocumentId);
			// Both arguments become JNI local references, and the finally block deletes them
			// whether or not construction succeeds.
			IntPtr native_extractions = JavaDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction>.ToLocalJniHandle (extractions);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_eldarelApiDocumentId);
				__args [1] = new JniArgumentValue (native_extractions);
				// StartCreateInstance builds the Java object for the runtime type, and SetHandle
				// binds it to this instance before FinishCreateInstance runs with the same two
				// arguments.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/util/Map;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/util/Map;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_eldarelApiDocumentId);
				JNIEnv.DeleteLocalRef (native_extractions);
			}
		}

		/// <summary>
		/// Built lazily by GetGetExtractionsHandler, the handler named in the Register attribute on
		/// the Extractions getter, and then reused.
		/// </summary>
		static Delegate cb_getExtractions;
#pragma warning disable 0169
		static Delegate GetGetExtractionsHandler ()
		{
			if (cb_getExtractions == null)
				cb_getExtractions = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetExtractions);
			return cb_getExtractions;
		}

		/// <summary>
		/// Entered from Java. It finds the managed peer without taking ownership of native__this,
		/// reads Extractions (which may be an override) and returns the map as a new local
		/// reference for the Java caller.
		/// </summary>
		static IntPtr n_GetExtractions (IntPtr jnienv, IntPtr native__this)
		{
			global::Net.Eldarel.Android.Vision.Network.AnalysisResult __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Network.AnalysisResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JavaDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction>.ToLocalJniHandle (__this.Extractions);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.network']/class[@name='AnalysisResult']/method[@name='getExtractions' and count(parameter)=0]"
		public virtual unsafe global::System.Collections.Generic.IDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction> Extractions {
			[Register ("getExtractions", "()Ljava/util/Map;", "GetGetExtractionsHandler")]
			get {
				// The Java call returns a local reference, and FromJniHandle with TransferLocalRef
				// takes ownership of it while building the managed dictionary.
				return JavaDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod ("getExtractions.()Ljava/util/Map;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
