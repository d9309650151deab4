/*
 * Binds static Java methods that answer feature questions. There is one parameterless boolean
 * property, three methods that take a feature configuration object, and two that map a boolean to
 * a boolean. Object arguments are passed by handle, or as a null reference when null, and bool
 * arguments become JNI booleans. Every call goes through the shared JniPeerMembers cache. The
 * single object result is wrapped as a managed DocumentImportEnabledFileTypes that takes over the
 * returned local reference. No result is stored here, so each read or call asks Java again.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision.Internal.Util
{
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='FeatureConfiguration']"
	[global::Android.Runtime.Register ("net/eldarel/android/vision/internal/util/FeatureConfiguration", DoNotGenerateAcw=true)]
	public sealed partial class FeatureConfiguration : global::Java.Lang.Object {
		/// <summary>
		/// All six Java lookups share this cache of the class reference and method IDs.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/internal/util/FeatureConfiguration", typeof (FeatureConfiguration));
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

		internal FeatureConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}


		/// <summary>
		/// Exposed as a property because the Java getter takes no parameters. Every read still
		/// performs a JNI call.
		/// </summary>
		public static unsafe bool IsMultiPageEnabled {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='FeatureConfiguration']/method[@name='isMultiPageEnabled' and count(parameter)=0]"
			[Register ("isMultiPageEnabled", "()Z", "")]
			get {
				const string __id = "isMultiPageEnabled.()Z";
				try {
					// A null argument pointer is accepted because the signature ()Z has no
					// parameters.
					return _members.StaticMethods.InvokeBooleanMethod (__id, null);
				} finally {
				}
			}
		}


// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='FeatureConfiguration']/method[@name='getDocumentImportEnabledFileTypes' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.EldarelVisionFeatureConfiguration']]"
		[Register ("getDocumentImportEnabledFileTypes", "(Lnet/eldarel/android/vision/EldarelVisionFeatureConfiguration;)Lnet/eldarel/android/vision/DocumentImportEnabledFileTypes;", "")]
		public static unsafe global::Net.Eldarel.Android.Vision.DocumentImportEnabledFileTypes GetDocumentImportEnabledFileTypes (global::Net.Eldarel.Android.Vision.EldarelVisionFeatureConfiguration eldarelVisionFeatureConfiguration)
		{
			// Both the parameter and the return type appear as full JNI class names in this key.
			// Renaming either Java class breaks the lookup at run time.
			const string __id = "getDocumentImportEnabledFileTypes.(Lnet/eldarel/android/vision/EldarelVisionFeatureConfiguration;)Lnet/eldarel/android/vision/DocumentImportEnabledFileTypes;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The configuration type is a bound class with its own Handle, so no interface
				// cast is needed. A null value becomes a Java null reference.
				__args [0] = new JniArgumentValue (eldarelVisionFeatureConfiguration == null ? IntPtr.Zero : eldarelVisionFeatureConfiguration.Handle);
				// GetObject with TransferLocalRef wraps the returned Java object in its managed
				// peer and takes ownership of the local reference, so nothing is released here.
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.DocumentImportEnabledFileTypes> (_members.StaticMethods.InvokeObjectMethod (__id, __args).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}


// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='FeatureConfiguration']/method[@name='isFileImportEnabled' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.EldarelVisionFeatureConfiguration']]"
		[Register ("isFileImportEnabled", "(Lnet/eldarel/android/vision/EldarelVisionFeatureConfiguration;)Z", "")]
		public static unsafe bool IsFileImportEnabled (global::Net.Eldarel.Android.Vision.EldarelVisionFeatureConfiguration eldarelVisionFeatureConfiguration)
		{
			const string __id = "isFileImportEnabled.(Lnet/eldarel/android/vision/EldarelVisionFeatureConfiguration;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (eldarelVisionFeatureConfiguration == null ? IntPtr.Zero : eldarelVisionFeatureConfiguration.Handle);
				// The boolean comes straight back from Java. This wrapper supplies no default of
				// its own for a null configuration.
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
			}
		}


// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='FeatureConfiguration']/method[@name='isQRCodeScanningEnabled' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.EldarelVisionFeatureConfiguration']]"
		[Register ("isQRCodeScanningEnabled", "(Lnet/eldarel/android/vision/EldarelVisionFeatureConfiguration;)Z", "")]
		public static unsafe bool IsQRCodeScanningEnabled (global::Net.Eldarel.Android.Vision.EldarelVisionFeatureConfiguration eldarelVisionFeatureConfiguration)
		{
			const string __id = "isQRCodeScanningEnabled.(Lnet/eldarel/android/vision/EldarelVisionFeatureConfiguration;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (eldarelVisionFeatureConfiguration == null ? IntPtr.Zero : eldarelVisionFeatureConfiguration.Handle);
				// Same call shape as IsFileImportEnabled. Only the Java method named in the key
				// differs.
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
			}
		}


// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='FeatureConfiguration']/method[@name='shouldShowOnboarding' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("shouldShowOnboarding", "(Z)Z", "")]
		public static unsafe bool ShouldShowOnboarding (bool showOnboarding)
		{
			// The signature (Z)Z takes one Java boolean and returns one. The input is a plain
			// value, so there is nothing to release.
			const string __id = "shouldShowOnboarding.(Z)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A bool converts directly into a JNI boolean slot, with no reference created.
				__args [0] = new JniArgumentValue (showOnboarding);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
			}
		}


// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.internal.util']/class[@name='FeatureConfiguration']/method[@name='shouldShowOnboardingAtFirstRun' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("shouldShowOnboardingAtFirstRun", "(Z)Z", "")]
		public static unsafe bool ShouldShowOnboardingAtFirstRun (bool showOnboardingAtFirstRun)
		{
			// Same shape as ShouldShowOnboarding. The result is decided by the Java method, so
			// nothing here ties it to the argument.
			const string __id = "shouldShowOnboardingAtFirstRun.(Z)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (showOnboardingAtFirstRun);
				// As with the other boolean calls, the value is returned without being cached.
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
			}
		}

	}
}
