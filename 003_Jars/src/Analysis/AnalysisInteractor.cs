/*
 * Wraps a Java class built from an Android Application, along with two nested Java types. Result
 * is a Java enum whose constants are read from static Java fields, with each field ID cached after
 * its first lookup. ResultHolder pairs a Result with a map of extractions keyed by string.
 * ResultHolder only reads values through Java getters and has no public constructor, so C# code
 * receives it from Java rather than building one. Every member reaches Java through the _members
 * table of its own type.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Analysis
{
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisInteractor']"
	[global::Android.Runtime.Register ("net/eldarel/android/vision/analysis/AnalysisInteractor", DoNotGenerateAcw=true)]
	public class AnalysisInteractor : global::Java.Lang.Object {

		/// <summary>
		/// Class handle resolved from the name given to _members; it hides the base member of the
		/// same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (AnalysisInteractor); }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer says whether this wrapper takes ownership of
		/// javaReference.
		/// </summary>
		protected AnalysisInteractor (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisInteractor']/constructor[@name='AnalysisInteractor' and count(parameter)=1 and parameter[1][@type='android.app.Application']]"
		[Register (".ctor", "(Landroid/app/Application;)V", "")]
		public unsafe AnalysisInteractor (global::Android.App.Application app) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when Handle is already set, so a wrapper that the runtime is binding
			// to an existing Java object does not construct a second one.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// app is cast to Java.Lang.Object for its handle. A null app is passed as a null
				// Java reference, and the Java constructor receives it as is.
				__args [0] = new JniArgumentValue ((app == null) ? IntPtr.Zero : ((global::Java.Lang.Object) app).Handle);
				// GetType() lets a C# subclass be created as its own Java type. SetHandle then
				// takes over the new local reference.
				var __v = _members.InstanceMethods.StartCreateInstance ("(Landroid/app/Application;)V", GetType (), __args);
				SetHandle (__v.Handle, JniHandleOwnership.TransferLocalRef);
				// Finishes creation with the same signature and arguments as StartCreateInstance;
				// the two calls must agree.
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/app/Application;)V", this, __args);
			} finally {
			}
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/analysis/AnalysisInteractor", typeof (AnalysisInteractor));

		// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisInteractor$Result']"
		[global::Android.Runtime.Register ("net/eldarel/android/vision/analysis/AnalysisInteractor$Result", DoNotGenerateAcw=true)]
		public sealed class Result : global::Java.Lang.Enum {

			/// <summary>
			/// Stays zero until SuccessNoExtractions is first read. JNI field IDs stay valid while
			/// the class is loaded, so the lookup happens only once.
			/// </summary>
			static IntPtr SUCCESS_NO_EXTRACTIONS_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisInteractor$Result']/field[@name='SUCCESS_NO_EXTRACTIONS']"
			[Register ("SUCCESS_NO_EXTRACTIONS")]
			public static global::Net.Eldarel.Android.Vision.Analysis.AnalysisInteractor.Result SuccessNoExtractions {
				get {
					if (SUCCESS_NO_EXTRACTIONS_jfieldId == IntPtr.Zero)
						SUCCESS_NO_EXTRACTIONS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SUCCESS_NO_EXTRACTIONS", "Lnet/eldarel/android/vision/analysis/AnalysisInteractor$Result;");
					// Each read fetches the field again. GetObject then takes over the local
					// reference and returns the wrapper already registered for that constant, if
					// one exists.
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SUCCESS_NO_EXTRACTIONS_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.AnalysisInteractor.Result> (__ret, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// Cached field ID for SUCCESS_WITH_EXTRACTIONS, used exactly like the one above.
			/// </summary>
			static IntPtr SUCCESS_WITH_EXTRACTIONS_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisInteractor$Result']/field[@name='SUCCESS_WITH_EXTRACTIONS']"
			[Register ("SUCCESS_WITH_EXTRACTIONS")]
			public static global::Net.Eldarel.Android.Vision.Analysis.AnalysisInteractor.Result SuccessWithExtractions {
				get {
					if (SUCCESS_WITH_EXTRACTIONS_jfieldId == IntPtr.Zero)
						SUCCESS_WITH_EXTRACTIONS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SUCCESS_WITH_EXTRACTIONS", "Lnet/eldarel/android/vision/analysis/AnalysisInteractor$Result;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SUCCESS_WITH_EXTRACTIONS_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.AnalysisInteractor.Result> (__ret, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// Cached field ID for NO_NETWORK_SERVICE, looked up on the first read only.
			/// </summary>
			static IntPtr NO_NETWORK_SERVICE_jfieldId;

			// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisInteractor$Result']/field[@name='NO_NETWORK_SERVICE']"
			[Register ("NO_NETWORK_SERVICE")]
			public static global::Net.Eldarel.Android.Vision.Analysis.AnalysisInteractor.Result NoNetworkService {
				get {
					if (NO_NETWORK_SERVICE_jfieldId == IntPtr.Zero)
						NO_NETWORK_SERVICE_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "NO_NETWORK_SERVICE", "Lnet/eldarel/android/vision/analysis/AnalysisInteractor$Result;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, NO_NETWORK_SERVICE_jfieldId);
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.AnalysisInteractor.Result> (__ret, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// Hides the outer class_ref, so every lookup inside Result uses the enum's own Java
			/// class.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Result); }
			}

			/// <summary>
			/// Internal, so only the runtime creates Result wrappers, and only for enum objects
			/// that already exist in Java.
			/// </summary>
			internal Result (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisInteractor$Result']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lnet/eldarel/android/vision/analysis/AnalysisInteractor$Result;", "")]
			public static unsafe global::Net.Eldarel.Android.Vision.Analysis.AnalysisInteractor.Result ValueOf (string? name)
			{
				const string __id = "valueOf.(Ljava/lang/String;)Lnet/eldarel/android/vision/analysis/AnalysisInteractor$Result;";

				// A null name becomes a null Java reference. Java enums reject a name that matches
				// no constant, and that exception reaches C#; the local string is still deleted in
				// the finally block.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);

					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.AnalysisInteractor.Result> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisInteractor$Result']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lnet/eldarel/android/vision/analysis/AnalysisInteractor$Result;", "")]
			public static unsafe global::Net.Eldarel.Android.Vision.Analysis.AnalysisInteractor.Result[] Values ()
			{
				const string __id = "values.()[Lnet/eldarel/android/vision/analysis/AnalysisInteractor$Result;";
				try {
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					// GetArray takes over the returned reference and builds a C# array of Result
					// wrappers. Java's values() lists constants in declaration order.
					return (global::Net.Eldarel.Android.Vision.Analysis.AnalysisInteractor.Result[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Net.Eldarel.Android.Vision.Analysis.AnalysisInteractor.Result));
				} finally {
				}
			}

			static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/analysis/AnalysisInteractor$Result", typeof (Result));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisInteractor$ResultHolder']"
		[Register ("net/eldarel/android/vision/analysis/AnalysisInteractor$ResultHolder", DoNotGenerateAcw=true)]
		public sealed class ResultHolder : global::Java.Lang.Object {

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisInteractor$ResultHolder']/method[@name='getResult' and count(parameter)=0]"
			public unsafe global::Net.Eldarel.Android.Vision.Analysis.AnalysisInteractor.Result? Result {
				[Register ("getResult", "()Lnet/eldarel/android/vision/analysis/AnalysisInteractor$Result;", "")]
				get {
					// Always dispatches virtually on the Java object. If the Java getter returns
					// null, Result is null.
					var __v = _members.InstanceMethods.InvokeAbstractObjectMethod ("getResult.()Lnet/eldarel/android/vision/analysis/AnalysisInteractor$Result;", this, null);
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Analysis.AnalysisInteractor.Result> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.analysis']/class[@name='AnalysisInteractor$ResultHolder']/method[@name='getExtractions' and count(parameter)=0]"
			public unsafe global::System.Collections.Generic.IDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction>? Extractions {
				[Register ("getExtractions", "()Ljava/util/Map;", "")]
				get {
					var __v = _members.InstanceMethods.InvokeAbstractObjectMethod ("getExtractions.()Ljava/util/Map;", this, null);
					// Wraps the returned java.util.Map as an IDictionary with string keys; a null
					// map gives null.
					return global::Android.Runtime.JavaDictionary<string, global::Net.Eldarel.Android.Vision.Network.Model.EldarelVisionSpecificExtraction>.FromJniHandle (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Only the runtime creates ResultHolder wrappers, for Java objects that are returned
			/// to C#.
			/// </summary>
			internal ResultHolder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (ResultHolder); }
			}

			/// <summary>
			/// Member table for the nested Java class; the $ in the name is how JNI refers to a
			/// nested class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/analysis/AnalysisInteractor$ResultHolder", typeof (ResultHolder));
		}

	}
}
#pragma warning restore 1591
