/*
 * Lets C# code drive the Java class net/eldarel/android/vision/EldarelVision and its nested
 * Builder and Internal classes through JNI. Each public member packs its arguments into
 * JniArgumentValue slots and calls the Java method named by a "name.signature" id through the
 * class's static _members table. It then wraps the returned reference or primitive as a managed
 * value. In the other direction, each virtual member has a lazily built delegate and a static n_
 * entry point, so a Java call on an object whose managed subclass overrides that member reaches
 * the override. Callers get a Builder from NewInstance, chain setters on it and call Build. The
 * static Instance and HasInstance properties query the Java class directly and keep no managed
 * state of their own.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Interop;
using Java.Lang;
using Java.Util;
using Net.Eldarel.Android.Vision.Network;
using Net.Eldarel.Android.Vision.Onboarding;
using Net.Eldarel.Android.Vision.Tracking;
using System;
using System.Collections.Generic;

namespace Net.Eldarel.Android.Vision {

	/// <summary>
	/// Binds this managed type to the existing Java class of that name. DoNotGenerateAcw=true means
	/// no extra Java wrapper class is emitted for this type itself, only for managed subclasses of
	/// it.
	/// </summary>
	[global::Android.Runtime.Register ("net/eldarel/android/vision/EldarelVision", DoNotGenerateAcw=true)]
	public class EldarelVision : global::Java.Lang.Object {
		/// <summary>
		/// JNI class handle for net/eldarel/android/vision/EldarelVision, read from _members so
		/// that every lookup shares the one class reference it holds. The new modifier hides the
		/// base class's own class_ref.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base Java.Lang.Object this class's member table, so the shared invoke helpers
		/// resolve method ids against EldarelVision rather than java.lang.Object.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, tells the runtime which Java class and which managed type
		/// this layer stands for. An instance whose runtime type differs from these belongs to a
		/// managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type recorded in _members. Comparing an instance's runtime type with it is how a
		/// managed subclass is told apart from EldarelVision itself.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists. transfer says whether the
		/// wrapper takes over javaReference and must release it, or only borrows it. No public
		/// constructor is declared, so managed code gets instances from Instance or from values
		/// Java returns.
		/// </summary>
		protected EldarelVision (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}
		/// <summary>
		/// Cached delegate for the Java-to-managed route of getCustomOnboardingPages. It stays null
		/// until the handler named in the Register attribute is first requested.
		/// </summary>
		static Delegate cb_getCustomOnboardingPages;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on CustomOnboardingPages names this method as its handler, and
		/// the runtime calls it by that name when it registers natives for a managed subclass.
		/// JNINativeWrapper.CreateDelegate wraps n_GetCustomOnboardingPages so a managed exception
		/// is reported to Java instead of unwinding through native frames.
		/// </summary>
		static Delegate GetGetCustomOnboardingPagesHandler ()
		{
			// Built on the first request only; every later request returns the same delegate
			// object.
			if (cb_getCustomOnboardingPages == null)
				cb_getCustomOnboardingPages = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCustomOnboardingPages);
			return cb_getCustomOnboardingPages;
		}

		/// <summary>
		/// Entry point Java reaches when getCustomOnboardingPages runs on an object backed by a
		/// managed subclass. native__this is borrowed (DoNotTransfer), so finding the managed peer
		/// takes no ownership of the Java reference.
		/// </summary>
		static IntPtr n_GetCustomOnboardingPages (IntPtr jnienv, IntPtr native__this)
		{
			// The override's IList is turned back into a Java list reference with
			// JavaList.ToLocalJniHandle and returned to the Java caller as a local reference.
			return JavaList<global::Net.Eldarel.Android.Vision.Onboarding.OnboardingPage>.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).CustomOnboardingPages);
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads the Java getter, whose signature returns java.util.ArrayList, and exposes the
		/// result as an IList of OnboardingPage. Its counterpart for writing is
		/// Builder.SetCustomOnboardingPages; this class has no setter.
		/// </summary>
		public virtual unsafe global::System.Collections.Generic.IList<global::Net.Eldarel.Android.Vision.Onboarding.OnboardingPage> CustomOnboardingPages {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision']/method[@name='getCustomOnboardingPages' and count(parameter)=0]"
			[Register ("getCustomOnboardingPages", "()Ljava/util/ArrayList;", "GetGetCustomOnboardingPagesHandler")]
			get {
				// Lookup key in name.signature form. _members resolves it to a jmethodID on first
				// use and caches it, so the text must match the Java method exactly or the call
				// fails at run time.
				const string __id = "getCustomOnboardingPages.()Ljava/util/ArrayList;";

				// For an instance whose managed type is exactly EldarelVision, the helper makes an
				// ordinary virtual Java call. For a managed subclass it calls this class's Java
				// implementation non-virtually, so an override that calls base does not loop back
				// into itself.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef hands the returned local reference to the list wrapper, which
				// takes over releasing it. __rm must not be released again afterwards.
				return JavaList<global::Net.Eldarel.Android.Vision.Onboarding.OnboardingPage>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for overrides of getDocumentImportEnabledFileTypes; null until first
		/// requested.
		/// </summary>
		static Delegate cb_getDocumentImportEnabledFileTypes;
#pragma warning disable 0169
		/// <summary>
		/// Looked up through the name in the Register attribute below when a managed subclass
		/// overrides DocumentImportEnabledFileTypes.
		/// </summary>
		static Delegate GetGetDocumentImportEnabledFileTypesHandler ()
		{
			if (cb_getDocumentImportEnabledFileTypes == null)
				cb_getDocumentImportEnabledFileTypes = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDocumentImportEnabledFileTypes);
			return cb_getDocumentImportEnabledFileTypes;
		}

		/// <summary>
		/// Java-to-managed path. The override's result goes back to Java as a fresh local
		/// reference, and a null result becomes a null handle.
		/// </summary>
		static IntPtr n_GetDocumentImportEnabledFileTypes (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).DocumentImportEnabledFileTypes);
		}
#pragma warning restore 0169

		/// <summary>
		/// Exposes the object returned by getDocumentImportEnabledFileTypes as a
		/// DocumentImportEnabledFileTypes wrapper. It is set through
		/// Builder.SetDocumentImportEnabledFileTypes.
		/// </summary>
		public virtual unsafe global::Net.Eldarel.Android.Vision.DocumentImportEnabledFileTypes DocumentImportEnabledFileTypes {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision']/method[@name='getDocumentImportEnabledFileTypes' and count(parameter)=0]"
			[Register ("getDocumentImportEnabledFileTypes", "()Lnet/eldarel/android/vision/DocumentImportEnabledFileTypes;", "GetGetDocumentImportEnabledFileTypesHandler")]
			get {
				// The return type in the signature must name
				// net/eldarel/android/vision/DocumentImportEnabledFileTypes exactly; any mismatch
				// makes the method id lookup fail on first call.
				const string __id = "getDocumentImportEnabledFileTypes.()Lnet/eldarel/android/vision/DocumentImportEnabledFileTypes;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetObject reuses a managed peer already registered for this Java object when one
				// exists. Otherwise it builds a wrapper through the type's (IntPtr,
				// JniHandleOwnership) constructor. A null Java result yields null.
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.DocumentImportEnabledFileTypes> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for overrides of getEldarelVisionNetworkApi.
		/// </summary>
		static Delegate cb_getEldarelVisionNetworkApi;
#pragma warning disable 0169
		/// <summary>
		/// Built once, on first request, from n_GetEldarelVisionNetworkApi.
		/// </summary>
		static Delegate GetGetEldarelVisionNetworkApiHandler ()
		{
			if (cb_getEldarelVisionNetworkApi == null)
				cb_getEldarelVisionNetworkApi = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetEldarelVisionNetworkApi);
			return cb_getEldarelVisionNetworkApi;
		}

		/// <summary>
		/// Gives the override's network API object back to Java as a local reference; null becomes
		/// a null handle.
		/// </summary>
		static IntPtr n_GetEldarelVisionNetworkApi (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).EldarelVisionNetworkApi);
		}
#pragma warning restore 0169

		/// <summary>
		/// The Java signature returns network/EldarelVisionNetworkApi, while the property is typed
		/// as the managed interface IEldarelVisionNetworkApi. Builder.SetEldarelVisionNetworkApi is
		/// the matching setter.
		/// </summary>
		public virtual unsafe global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkApi EldarelVisionNetworkApi {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision']/method[@name='getEldarelVisionNetworkApi' and count(parameter)=0]"
			[Register ("getEldarelVisionNetworkApi", "()Lnet/eldarel/android/vision/network/EldarelVisionNetworkApi;", "GetGetEldarelVisionNetworkApiHandler")]
			get {
				// The id repeats the signature from the Register attribute; the two must agree for
				// dispatch in both directions to reach the same Java method.
				const string __id = "getEldarelVisionNetworkApi.()Lnet/eldarel/android/vision/network/EldarelVisionNetworkApi;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Wraps whatever object Java returns through the interface type; the wrapper takes
				// ownership of the local reference.
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkApi> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Static Java call with no arguments. The Register attribute's handler argument is empty,
		/// so no managed override can replace it.
		/// </summary>
		public static unsafe bool HasInstance {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision']/method[@name='hasInstance' and count(parameter)=0]"
			[Register ("hasInstance", "()Z", "")]
			get {
				const string __id = "hasInstance.()Z";

				// StaticMethods calls through the class reference alone, so no EldarelVision
				// instance is needed. The boolean comes back as a primitive, with no reference to
				// release.
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, null);
				return __rm;
			}
		}

		/// <summary>
		/// Static getter over getInstance. GetObject maps a null Java result to null, so callers
		/// may check HasInstance first.
		/// </summary>
		public static unsafe global::Net.Eldarel.Android.Vision.EldarelVision Instance {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision']/method[@name='getInstance' and count(parameter)=0]"
			[Register ("getInstance", "()Lnet/eldarel/android/vision/EldarelVision;", "")]
			get {
				const string __id = "getInstance.()Lnet/eldarel/android/vision/EldarelVision;";

				// Static call through the class reference only; it works before any managed
				// EldarelVision wrapper exists.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// The returned local reference is taken over by the wrapper, which may be an
				// existing managed peer for the same Java object.
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for overrides of isFileImportEnabled.
		/// </summary>
		static Delegate cb_isFileImportEnabled;
#pragma warning disable 0169
		/// <summary>
		/// Handler named in the Register attribute of IsFileImportEnabled; its Func shape ends in
		/// bool because the Java method returns a jboolean.
		/// </summary>
		static Delegate GetIsFileImportEnabledHandler ()
		{
			if (cb_isFileImportEnabled == null)
				cb_isFileImportEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsFileImportEnabled);
			return cb_isFileImportEnabled;
		}

		/// <summary>
		/// A boolean result needs no reference handling; the override's value goes straight back to
		/// Java.
		/// </summary>
		static bool n_IsFileImportEnabled (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsFileImportEnabled;
		}
#pragma warning restore 0169

		/// <summary>
		/// Boolean getter over isFileImportEnabled, written through Builder.SetFileImportEnabled.
		/// </summary>
		public virtual unsafe bool IsFileImportEnabled {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision']/method[@name='isFileImportEnabled' and count(parameter)=0]"
			[Register ("isFileImportEnabled", "()Z", "GetIsFileImportEnabledHandler")]
			get {
				const string __id = "isFileImportEnabled.()Z";

				// InvokeVirtualBooleanMethod returns the primitive directly, so no wrapper or
				// reference cleanup follows.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Cached delegate for overrides of isFlashButtonEnabled.
		/// </summary>
		static Delegate cb_isFlashButtonEnabled;
#pragma warning disable 0169
		/// <summary>
		/// Built on first request and reused for every later registration.
		/// </summary>
		static Delegate GetIsFlashButtonEnabledHandler ()
		{
			if (cb_isFlashButtonEnabled == null)
				cb_isFlashButtonEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsFlashButtonEnabled);
			return cb_isFlashButtonEnabled;
		}

		/// <summary>
		/// Returns the override's flag to Java unchanged.
		/// </summary>
		static bool n_IsFlashButtonEnabled (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsFlashButtonEnabled;
		}
#pragma warning restore 0169

		/// <summary>
		/// Boolean getter over isFlashButtonEnabled; Builder.SetFlashButtonEnabled is its setter.
		/// </summary>
		public virtual unsafe bool IsFlashButtonEnabled {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision']/method[@name='isFlashButtonEnabled' and count(parameter)=0]"
			[Register ("isFlashButtonEnabled", "()Z", "GetIsFlashButtonEnabledHandler")]
			get {
				const string __id = "isFlashButtonEnabled.()Z";

				// Virtual boolean call; a managed subclass that calls base reaches the Java
				// implementation.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Cached delegate for overrides of isFlashOnByDefault.
		/// </summary>
		static Delegate cb_isFlashOnByDefault;
#pragma warning disable 0169
		/// <summary>
		/// Lazily creates the Java-to-managed delegate for IsFlashOnByDefault.
		/// </summary>
		static Delegate GetIsFlashOnByDefaultHandler ()
		{
			if (cb_isFlashOnByDefault == null)
				cb_isFlashOnByDefault = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsFlashOnByDefault);
			return cb_isFlashOnByDefault;
		}

		/// <summary>
		/// Borrows native__this, finds the managed peer and returns its IsFlashOnByDefault value.
		/// </summary>
		static bool n_IsFlashOnByDefault (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsFlashOnByDefault;
		}
#pragma warning restore 0169

		/// <summary>
		/// Boolean getter over isFlashOnByDefault; Builder.SetFlashOnByDefault is its setter.
		/// </summary>
		public virtual unsafe bool IsFlashOnByDefault {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision']/method[@name='isFlashOnByDefault' and count(parameter)=0]"
			[Register ("isFlashOnByDefault", "()Z", "GetIsFlashOnByDefaultHandler")]
			get {
				const string __id = "isFlashOnByDefault.()Z";

				// The argument array is null because the Java method takes no parameters.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Cached delegate for overrides of isMultiPageEnabled.
		/// </summary>
		static Delegate cb_isMultiPageEnabled;
#pragma warning disable 0169
		/// <summary>
		/// Handler for the multi-page flag, created once.
		/// </summary>
		static Delegate GetIsMultiPageEnabledHandler ()
		{
			if (cb_isMultiPageEnabled == null)
				cb_isMultiPageEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsMultiPageEnabled);
			return cb_isMultiPageEnabled;
		}

		/// <summary>
		/// Routes a Java call on a managed subclass to its IsMultiPageEnabled override.
		/// </summary>
		static bool n_IsMultiPageEnabled (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsMultiPageEnabled;
		}
#pragma warning restore 0169

		/// <summary>
		/// Boolean getter over isMultiPageEnabled; Builder.SetMultiPageEnabled is its setter.
		/// </summary>
		public virtual unsafe bool IsMultiPageEnabled {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision']/method[@name='isMultiPageEnabled' and count(parameter)=0]"
			[Register ("isMultiPageEnabled", "()Z", "GetIsMultiPageEnabledHandler")]
			get {
				const string __id = "isMultiPageEnabled.()Z";

				// Same virtual boolean call shape as the other flag getters; only the id differs.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Cached delegate for overrides of isQRCodeScanningEnabled.
		/// </summary>
		static Delegate cb_isQRCodeScanningEnabled;
#pragma warning disable 0169
		/// <summary>
		/// Created on first request from n_IsQRCodeScanningEnabled.
		/// </summary>
		static Delegate GetIsQRCodeScanningEnabledHandler ()
		{
			if (cb_isQRCodeScanningEnabled == null)
				cb_isQRCodeScanningEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsQRCodeScanningEnabled);
			return cb_isQRCodeScanningEnabled;
		}

		/// <summary>
		/// Returns the managed override's QR code scanning flag to Java.
		/// </summary>
		static bool n_IsQRCodeScanningEnabled (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsQRCodeScanningEnabled;
		}
#pragma warning restore 0169

		/// <summary>
		/// Boolean getter over isQRCodeScanningEnabled; Builder.SetQRCodeScanningEnabled is its
		/// setter.
		/// </summary>
		public virtual unsafe bool IsQRCodeScanningEnabled {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision']/method[@name='isQRCodeScanningEnabled' and count(parameter)=0]"
			[Register ("isQRCodeScanningEnabled", "()Z", "GetIsQRCodeScanningEnabledHandler")]
			get {
				const string __id = "isQRCodeScanningEnabled.()Z";

				// Virtual boolean call with no arguments.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Cached delegate for overrides of isSupportedFormatsHelpScreenEnabled.
		/// </summary>
		static Delegate cb_isSupportedFormatsHelpScreenEnabled;
#pragma warning disable 0169
		/// <summary>
		/// Built once from n_IsSupportedFormatsHelpScreenEnabled.
		/// </summary>
		static Delegate GetIsSupportedFormatsHelpScreenEnabledHandler ()
		{
			if (cb_isSupportedFormatsHelpScreenEnabled == null)
				cb_isSupportedFormatsHelpScreenEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsSupportedFormatsHelpScreenEnabled);
			return cb_isSupportedFormatsHelpScreenEnabled;
		}

		/// <summary>
		/// Gives Java the override's value for the supported formats help screen flag.
		/// </summary>
		static bool n_IsSupportedFormatsHelpScreenEnabled (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsSupportedFormatsHelpScreenEnabled;
		}
#pragma warning restore 0169

		/// <summary>
		/// Boolean getter over isSupportedFormatsHelpScreenEnabled;
		/// Builder.SetSupportedFormatsHelpScreenEnabled is its setter.
		/// </summary>
		public virtual unsafe bool IsSupportedFormatsHelpScreenEnabled {
			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision']/method[@name='isSupportedFormatsHelpScreenEnabled' and count(parameter)=0]"
			[Register ("isSupportedFormatsHelpScreenEnabled", "()Z", "GetIsSupportedFormatsHelpScreenEnabledHandler")]
			get {
				const string __id = "isSupportedFormatsHelpScreenEnabled.()Z";

				// Virtual boolean call; the result is returned unchanged.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// Cached delegate for overrides of areBackButtonsEnabled.
		/// </summary>
		static Delegate cb_areBackButtonsEnabled;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the Register attribute on AreBackButtonsEnabled.
		/// </summary>
		static Delegate GetAreBackButtonsEnabledHandler ()
		{
			if (cb_areBackButtonsEnabled == null)
				cb_areBackButtonsEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_AreBackButtonsEnabled);
			return cb_areBackButtonsEnabled;
		}

		/// <summary>
		/// Unlike the flag getters above, this calls a method, AreBackButtonsEnabled(), rather than
		/// reading a property.
		/// </summary>
		static bool n_AreBackButtonsEnabled (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).AreBackButtonsEnabled ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision']/method[@name='areBackButtonsEnabled' and count(parameter)=0]"
		[Register ("areBackButtonsEnabled", "()Z", "GetAreBackButtonsEnabledHandler")]
		public virtual unsafe bool AreBackButtonsEnabled ()
		{
			// Exposed as a method, not a property, though it also wraps a no-argument boolean Java
			// method; Builder.SetBackButtonsEnabled is its setter.
			const string __id = "areBackButtonsEnabled.()Z";

			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision']/method[@name='cleanup' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("cleanup", "(Landroid/content/Context;)V", "")]
		public static unsafe void Cleanup (global::Android.Content.Context context)
		{
			// Static and not overridable, because the handler argument in the Register attribute
			// is empty.
			const string __id = "cleanup.(Landroid/content/Context;)V";
			// One JniArgumentValue slot per parameter, on the stack for the length of the call
			// only. Slot order must follow the (Landroid/content/Context;)V signature.
			var __args = stackalloc JniArgumentValue [1];
			// The cast to Java.Lang.Object reaches Handle, the JNI reference the Context already
			// wraps. No new reference is made, so none is deleted afterwards. A null context is
			// passed on as a Java null.
			__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			// Void static call; any effect is on the Java side only.
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision']/method[@name='createDocumentForImportedFile' and count(parameter)=2 and parameter[1][@type='android.content.Intent'] and parameter[2][@type='android.content.Context']]"
		[Register ("createDocumentForImportedFile", "(Landroid/content/Intent;Landroid/content/Context;)Lnet/eldarel/android/vision/Document;", "")]
		public static unsafe global::Net.Eldarel.Android.Vision.IDocument CreateDocumentForImportedFile (global::Android.Content.Intent intent, global::Android.Content.Context context)
		{
			// Static call that takes an Intent and a Context and returns a Java Document, exposed
			// through the IDocument interface.
			const string __id = "createDocumentForImportedFile.(Landroid/content/Intent;Landroid/content/Context;)Lnet/eldarel/android/vision/Document;";
			var __args = stackalloc JniArgumentValue [2];
			// Slots 0 and 1 follow the signature order, Intent then Context; swapping them would
			// hand Java arguments of the wrong types.
			__args [0] = new JniArgumentValue ((intent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
			__args [1] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			// Static object call; the returned local reference is wrapped on the next line.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// Wrapped through IDocument with ownership of the local reference; a null Java result
			// becomes null.
			return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IDocument> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for overrides of createDocumentForImportedFiles; the suffix of its name
		/// repeats the JNI parameter types.
		/// </summary>
		static Delegate cb_createDocumentForImportedFiles_Landroid_content_Intent_Landroid_content_Context_Lnet_eldarel_android_vision_AsyncCallback_;
#pragma warning disable 0169
		/// <summary>
		/// The Func shape has five IntPtr inputs (env, receiver, intent, context, callback) and an
		/// IntPtr result, matching three object parameters plus the JNI environment and receiver.
		/// </summary>
		static Delegate GetCreateDocumentForImportedFiles_Landroid_content_Intent_Landroid_content_Context_Lnet_eldarel_android_vision_AsyncCallback_Handler ()
		{
			if (cb_createDocumentForImportedFiles_Landroid_content_Intent_Landroid_content_Context_Lnet_eldarel_android_vision_AsyncCallback_ == null)
				cb_createDocumentForImportedFiles_Landroid_content_Intent_Landroid_content_Context_Lnet_eldarel_android_vision_AsyncCallback_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateDocumentForImportedFiles_Landroid_content_Intent_Landroid_content_Context_Lnet_eldarel_android_vision_AsyncCallback_);
			return cb_createDocumentForImportedFiles_Landroid_content_Intent_Landroid_content_Context_Lnet_eldarel_android_vision_AsyncCallback_;
		}

		/// <summary>
		/// Every Java argument is borrowed here, so each GetObject uses DoNotTransfer and none of
		/// these wrappers owns its reference.
		/// </summary>
		static IntPtr n_CreateDocumentForImportedFiles_Landroid_content_Intent_Landroid_content_Context_Lnet_eldarel_android_vision_AsyncCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_intent, IntPtr native_context, IntPtr native__callback)
		{
			global::Net.Eldarel.Android.Vision.EldarelVision __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Intent intent = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_intent, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			// The callback is named p2 here, but it is the same object the override receives as
			// callback.
			global::Net.Eldarel.Android.Vision.IAsyncCallback p2 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IAsyncCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
			// The override returns an ICancellationToken, which goes back to Java as a new local
			// reference; a null token becomes a null handle.
			global::Net.Eldarel.Android.Vision.Util.ICancellationToken __ret = __this.CreateDocumentForImportedFiles (intent, context, p2);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision']/method[@name='createDocumentForImportedFiles' and count(parameter)=3 and parameter[1][@type='android.content.Intent'] and parameter[2][@type='android.content.Context'] and parameter[3][@type='net.eldarel.android.vision.AsyncCallback&lt;net.eldarel.android.vision.Document&gt;']]"
		[Register ("createDocumentForImportedFiles", "(Landroid/content/Intent;Landroid/content/Context;Lnet/eldarel/android/vision/AsyncCallback;)Lnet/eldarel/android/vision/util/CancellationToken;", "GetCreateDocumentForImportedFiles_Landroid_content_Intent_Landroid_content_Context_Lnet_eldarel_android_vision_AsyncCallback_Handler")]
		public virtual unsafe global::Net.Eldarel.Android.Vision.Util.ICancellationToken CreateDocumentForImportedFiles (global::Android.Content.Intent intent, global::Android.Content.Context context, global::Net.Eldarel.Android.Vision.IAsyncCallback callback)
		{
			// Instance call with an Intent, a Context and an IAsyncCallback, returning a
			// CancellationToken. The Java parameter is declared as AsyncCallback of Document, but
			// JNI signatures carry no type arguments, so the managed parameter is the plain
			// IAsyncCallback.
			const string __id = "createDocumentForImportedFiles.(Landroid/content/Intent;Landroid/content/Context;Lnet/eldarel/android/vision/AsyncCallback;)Lnet/eldarel/android/vision/util/CancellationToken;";
			// Three slots, filled in signature order: intent, context, callback.
			var __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue ((intent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
			__args [1] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			// A null callback is passed as a Java null; the callback is passed by its existing
			// handle, so it must stay alive for as long as Java may call it.
			__args [2] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
			// Virtual call; a managed subclass overriding CreateDocumentForImportedFiles and
			// calling base reaches the Java implementation.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			// The token is wrapped through its interface, and TransferLocalRef makes the wrapper
			// responsible for releasing the returned reference.
			return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Util.ICancellationToken> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision']/method[@name='createIntentForImportedFile' and count(parameter)=4 and parameter[1][@type='android.content.Intent'] and parameter[2][@type='android.content.Context'] and parameter[3][@type='java.lang.Class&lt;?&gt;'] and parameter[4][@type='java.lang.Class&lt;?&gt;']]"
		[Register ("createIntentForImportedFile", "(Landroid/content/Intent;Landroid/content/Context;Ljava/lang/Class;Ljava/lang/Class;)Landroid/content/Intent;", "")]
		public static unsafe global::Android.Content.Intent CreateIntentForImportedFile (global::Android.Content.Intent intent, global::Android.Content.Context context, global::Java.Lang.Class reviewActivityClass, global::Java.Lang.Class analysisActivityClass)
		{
			// Static call taking the incoming Intent, a Context and two java.lang.Class values,
			// and returning an Intent. The Class arguments are Java class objects, for example
			// from Java.Lang.Class.FromType, not System.Type values.
			const string __id = "createIntentForImportedFile.(Landroid/content/Intent;Landroid/content/Context;Ljava/lang/Class;Ljava/lang/Class;)Landroid/content/Intent;";
			// Four slots, matching the four parameters in the signature.
			var __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue ((intent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
			__args [1] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			// Slots 2 and 3 carry reviewActivityClass and then analysisActivityClass in signature
			// order; swapping them would swap their roles on the Java side.
			__args [2] = new JniArgumentValue ((reviewActivityClass == null) ? IntPtr.Zero : ((global::Java.Lang.Object) reviewActivityClass).Handle);
			__args [3] = new JniArgumentValue ((analysisActivityClass == null) ? IntPtr.Zero : ((global::Java.Lang.Object) analysisActivityClass).Handle);
			// Static object call with no receiver.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// Wraps the returned Intent; a null Java result becomes null.
			return global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for overrides of createIntentForImportedFiles.
		/// </summary>
		static Delegate cb_createIntentForImportedFiles_Landroid_content_Intent_Landroid_content_Context_Lnet_eldarel_android_vision_AsyncCallback_;
#pragma warning disable 0169
		/// <summary>
		/// Same Func shape as the handler for CreateDocumentForImportedFiles: three object
		/// arguments and an object result.
		/// </summary>
		static Delegate GetCreateIntentForImportedFiles_Landroid_content_Intent_Landroid_content_Context_Lnet_eldarel_android_vision_AsyncCallback_Handler ()
		{
			if (cb_createIntentForImportedFiles_Landroid_content_Intent_Landroid_content_Context_Lnet_eldarel_android_vision_AsyncCallback_ == null)
				cb_createIntentForImportedFiles_Landroid_content_Intent_Landroid_content_Context_Lnet_eldarel_android_vision_AsyncCallback_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateIntentForImportedFiles_Landroid_content_Intent_Landroid_content_Context_Lnet_eldarel_android_vision_AsyncCallback_);
			return cb_createIntentForImportedFiles_Landroid_content_Intent_Landroid_content_Context_Lnet_eldarel_android_vision_AsyncCallback_;
		}

		/// <summary>
		/// Borrows all three Java arguments and the receiver, then calls the managed override.
		/// </summary>
		static IntPtr n_CreateIntentForImportedFiles_Landroid_content_Intent_Landroid_content_Context_Lnet_eldarel_android_vision_AsyncCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_intent, IntPtr native_context, IntPtr native__callback)
		{
			global::Net.Eldarel.Android.Vision.EldarelVision __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Intent intent = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_intent, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context context = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_context, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Vision.IAsyncCallback p2 = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.IAsyncCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
			// The override's ICancellationToken becomes a local reference for Java, or a null
			// handle for null.
			global::Net.Eldarel.Android.Vision.Util.ICancellationToken __ret = __this.CreateIntentForImportedFiles (intent, context, p2);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision']/method[@name='createIntentForImportedFiles' and count(parameter)=3 and parameter[1][@type='android.content.Intent'] and parameter[2][@type='android.content.Context'] and parameter[3][@type='net.eldarel.android.vision.AsyncCallback']]"
		[Register ("createIntentForImportedFiles", "(Landroid/content/Intent;Landroid/content/Context;Lnet/eldarel/android/vision/AsyncCallback;)Lnet/eldarel/android/vision/util/CancellationToken;", "GetCreateIntentForImportedFiles_Landroid_content_Intent_Landroid_content_Context_Lnet_eldarel_android_vision_AsyncCallback_Handler")]
		public virtual unsafe global::Net.Eldarel.Android.Vision.Util.ICancellationToken CreateIntentForImportedFiles (global::Android.Content.Intent intent, global::Android.Content.Context context, global::Net.Eldarel.Android.Vision.IAsyncCallback callback)
		{
			// Same argument layout and return type as CreateDocumentForImportedFiles, and here the
			// Java callback parameter has no type argument. Only the method name in the id tells
			// the two apart, so confusing the ids would call the other method.
			const string __id = "createIntentForImportedFiles.(Landroid/content/Intent;Landroid/content/Context;Lnet/eldarel/android/vision/AsyncCallback;)Lnet/eldarel/android/vision/util/CancellationToken;";
			var __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue ((intent == null) ? IntPtr.Zero : ((global::Java.Lang.Object) intent).Handle);
			__args [1] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			__args [2] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
			// Virtual object call with the three filled slots.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			// Wrapped through ICancellationToken with ownership of the returned reference.
			return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Util.ICancellationToken> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for overrides of the Java method named internal.
		/// </summary>
		static Delegate cb_internal;
#pragma warning disable 0169
		/// <summary>
		/// Handler named in the Register attribute of InvokeInternal.
		/// </summary>
		static Delegate GetInvokeInternalHandler ()
		{
			if (cb_internal == null)
				cb_internal = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_InvokeInternal);
			return cb_internal;
		}

		/// <summary>
		/// Returns the override's Internal object to Java as a local reference.
		/// </summary>
		static IntPtr n_InvokeInternal (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).InvokeInternal ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision']/method[@name='internal' and count(parameter)=0]"
		[Register ("internal", "()Lnet/eldarel/android/vision/EldarelVision$Internal;", "GetInvokeInternalHandler")]
		public virtual unsafe global::Net.Eldarel.Android.Vision.EldarelVision.Internal InvokeInternal ()
		{
			// Calls the Java method named internal, which returns an instance of the nested Java
			// class EldarelVision$Internal; in JNI names the $ separates a nested class from its
			// outer class.
			const string __id = "internal.()Lnet/eldarel/android/vision/EldarelVision$Internal;";

			// No arguments; a virtual object call on this instance.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Wrapped as the nested Internal type, taking over the local reference.
			return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Internal> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision']/method[@name='newInstance' and count(parameter)=0]"
		[Register ("newInstance", "()Lnet/eldarel/android/vision/EldarelVision$Builder;", "")]
		public static unsafe global::Net.Eldarel.Android.Vision.EldarelVision.Builder NewInstance ()
		{
			// Static factory call that is the entry point for configuring options; its result is
			// wrapped as the nested Builder type.
			const string __id = "newInstance.()Lnet/eldarel/android/vision/EldarelVision$Builder;";

			// Static call through the class reference; no EldarelVision instance is needed.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for overrides of the instance setter setShouldShowOnboarding.
		/// </summary>
		static Delegate cb_setShouldShowOnboarding_Z;
#pragma warning disable 0169
		/// <summary>
		/// Its shape is an Action, because the Java setter returns void.
		/// </summary>
		static Delegate GetSetShouldShowOnboarding_ZHandler ()
		{
			if (cb_setShouldShowOnboarding_Z == null)
				cb_setShouldShowOnboarding_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetShouldShowOnboarding_Z);
			return cb_setShouldShowOnboarding_Z;
		}

		/// <summary>
		/// Java passes the flag as a jboolean. The override is called for its effect, and nothing
		/// is returned.
		/// </summary>
		static void n_SetShouldShowOnboarding_Z (IntPtr jnienv, IntPtr native__this, bool shouldShowOnboarding)
		{
			global::Net.Eldarel.Android.Vision.EldarelVision __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetShouldShowOnboarding (shouldShowOnboarding);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision']/method[@name='setShouldShowOnboarding' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setShouldShowOnboarding", "(Z)V", "GetSetShouldShowOnboarding_ZHandler")]
		public virtual unsafe void SetShouldShowOnboarding (bool shouldShowOnboarding)
		{
			// Unlike Builder.SetShouldShowOnboarding, this setter acts on an existing
			// EldarelVision and returns void, so it cannot be chained.
			const string __id = "setShouldShowOnboarding.(Z)V";
			var __args = stackalloc JniArgumentValue [1];
			// The bool goes into the slot by value; there is no reference to create or release.
			__args [0] = new JniArgumentValue (shouldShowOnboarding);
			// Void virtual call with the one-slot argument array.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Delegate cache for overrides of shouldShowOnboarding.
		/// </summary>
		static Delegate cb_shouldShowOnboarding;
#pragma warning disable 0169
		/// <summary>
		/// Built once from n_ShouldShowOnboarding.
		/// </summary>
		static Delegate GetShouldShowOnboardingHandler ()
		{
			if (cb_shouldShowOnboarding == null)
				cb_shouldShowOnboarding = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_ShouldShowOnboarding);
			return cb_shouldShowOnboarding;
		}

		/// <summary>
		/// Returns the override's result for ShouldShowOnboarding() to Java.
		/// </summary>
		static bool n_ShouldShowOnboarding (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ShouldShowOnboarding ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision']/method[@name='shouldShowOnboarding' and count(parameter)=0]"
		[Register ("shouldShowOnboarding", "()Z", "GetShouldShowOnboardingHandler")]
		public virtual unsafe bool ShouldShowOnboarding ()
		{
			// Boolean method paired with SetShouldShowOnboarding on this class and with
			// Builder.SetShouldShowOnboarding.
			const string __id = "shouldShowOnboarding.()Z";

			// Virtual boolean call with no arguments.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			return __rm;
		}

		/// <summary>
		/// Delegate cache for overrides of shouldShowOnboardingAtFirstRun.
		/// </summary>
		static Delegate cb_shouldShowOnboardingAtFirstRun;
#pragma warning disable 0169
		/// <summary>
		/// Handler named by the Register attribute on ShouldShowOnboardingAtFirstRun.
		/// </summary>
		static Delegate GetShouldShowOnboardingAtFirstRunHandler ()
		{
			if (cb_shouldShowOnboardingAtFirstRun == null)
				cb_shouldShowOnboardingAtFirstRun = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_ShouldShowOnboardingAtFirstRun);
			return cb_shouldShowOnboardingAtFirstRun;
		}

		/// <summary>
		/// Routes a Java call on a managed subclass to its ShouldShowOnboardingAtFirstRun override.
		/// </summary>
		static bool n_ShouldShowOnboardingAtFirstRun (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ShouldShowOnboardingAtFirstRun ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision']/method[@name='shouldShowOnboardingAtFirstRun' and count(parameter)=0]"
		[Register ("shouldShowOnboardingAtFirstRun", "()Z", "GetShouldShowOnboardingAtFirstRunHandler")]
		public virtual unsafe bool ShouldShowOnboardingAtFirstRun ()
		{
			// Boolean method with only a builder-side setter,
			// Builder.SetShouldShowOnboardingAtFirstRun; this class offers no instance setter for
			// it.
			const string __id = "shouldShowOnboardingAtFirstRun.()Z";

			// Virtual boolean call; the primitive is returned unchanged.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			return __rm;
		}

		/// <summary>
		/// Per-class member table that binds the JNI name net/eldarel/android/vision/EldarelVision
		/// to this managed type and caches every method id looked up through the __id strings
		/// above. Static field initializers run before any member of the type is used, so its place
		/// at the end of the class does not matter.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/EldarelVision", typeof (EldarelVision));

		/// <summary>
		/// Binds the nested Builder to the Java class EldarelVision$Builder; as with the outer
		/// class, no extra Java wrapper is emitted for Builder itself.
		/// </summary>
		[global::Android.Runtime.Register ("net/eldarel/android/vision/EldarelVision$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {
			/// <summary>
			/// Builder keeps its own class reference, separate from the outer class's, because it
			/// maps to a different Java class.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Gives the base class Builder's own member table, so method ids resolve against
			/// EldarelVision$Builder.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Java class this layer stands for, used with ThresholdType to tell Builder from its
			/// managed subclasses.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type recorded in Builder's _members.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java builder object, such as the one NewInstance returns.
			/// </summary>
			protected Builder (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision.Builder']/constructor[@name='EldarelVision.Builder' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The handle is non-zero only when the Java side created this object first and the
				// runtime is now attaching a managed peer to it. In that case no second Java
				// object may be created.
				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;

				// JNI signature of the no-argument constructor; constructors are looked up by
				// signature alone, without a method name.
				const string __id = "()V";
				try {
					// StartCreateInstance allocates the Java object. It uses the ()V constructor
					// directly when the runtime type is Builder, or the Java wrapper class of a
					// managed subclass otherwise.
					var __o = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
					// Takes over the new local reference as this wrapper's own handle before
					// construction finishes, so the Java side can already find its managed peer.
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					// Completes construction; for a managed subclass this runs the Java
					// constructor on the allocated object, which is why SetHandle must come first.
					_members.InstanceMethods.FinishCreateInstance (__id, this, null);
				} finally {
				}
			}

			/// <summary>
			/// Delegate cache for overrides of build.
			/// </summary>
			static Delegate cb_build;
#pragma warning disable 0169
			/// <summary>
			/// Its shape is an Action, because build returns void.
			/// </summary>
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Build);
				return cb_build;
			}

			/// <summary>
			/// Borrows the receiver and calls the managed Build override.
			/// </summary>
			static void n_Build (IntPtr jnienv, IntPtr native__this)
			{
				global::Net.Eldarel.Android.Vision.EldarelVision.Builder __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.Build ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()V", "GetBuildHandler")]
			public virtual unsafe void Build ()
			{
				// Java build takes no arguments and returns void, so this call hands nothing back
				// to the caller.
				const string __id = "build.()V";

				// Virtual void call; a managed subclass calling base reaches the Java build.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			}

			/// <summary>
			/// Delegate cache for overrides of setBackButtonsEnabled.
			/// </summary>
			static Delegate cb_setBackButtonsEnabled_Z;
#pragma warning disable 0169
			/// <summary>
			/// The Func ends in IntPtr because the Java setter returns the builder.
			/// </summary>
			static Delegate GetSetBackButtonsEnabled_ZHandler ()
			{
				if (cb_setBackButtonsEnabled_Z == null)
					cb_setBackButtonsEnabled_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetBackButtonsEnabled_Z);
				return cb_setBackButtonsEnabled_Z;
			}

			/// <summary>
			/// Java-to-managed path for a builder setter. The override's returned Builder becomes a
			/// local reference, so Java can keep chaining calls on it.
			/// </summary>
			static IntPtr n_SetBackButtonsEnabled_Z (IntPtr jnienv, IntPtr native__this, bool enabled)
			{
				global::Net.Eldarel.Android.Vision.EldarelVision.Builder __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetBackButtonsEnabled (enabled));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision.Builder']/method[@name='setBackButtonsEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setBackButtonsEnabled", "(Z)Lnet/eldarel/android/vision/EldarelVision$Builder;", "GetSetBackButtonsEnabled_ZHandler")]
			public virtual unsafe global::Net.Eldarel.Android.Vision.EldarelVision.Builder SetBackButtonsEnabled (bool enabled)
			{
				// Java returns EldarelVision$Builder, so setters chain:
				// NewInstance().SetBackButtonsEnabled(false).SetFlashButtonEnabled(true) passes
				// each returned Builder to the next call before Build.
				const string __id = "setBackButtonsEnabled.(Z)Lnet/eldarel/android/vision/EldarelVision$Builder;";
				var __args = stackalloc JniArgumentValue [1];
				// The flag is stored in the slot by value.
				__args [0] = new JniArgumentValue (enabled);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// When Java returns the same builder object, GetObject finds the managed peer
				// already registered for it rather than creating a new one.
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Delegate cache for overrides of setCustomOnboardingPages.
			/// </summary>
			static Delegate cb_setCustomOnboardingPages_Ljava_util_ArrayList_;
#pragma warning disable 0169
			/// <summary>
			/// Func with one object argument, the Java ArrayList, and a Builder result.
			/// </summary>
			static Delegate GetSetCustomOnboardingPages_Ljava_util_ArrayList_Handler ()
			{
				if (cb_setCustomOnboardingPages_Ljava_util_ArrayList_ == null)
					cb_setCustomOnboardingPages_Ljava_util_ArrayList_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetCustomOnboardingPages_Ljava_util_ArrayList_);
				return cb_setCustomOnboardingPages_Ljava_util_ArrayList_;
			}

			/// <summary>
			/// FromJniHandle with DoNotTransfer wraps the Java list without taking ownership, since
			/// the reference belongs to the Java caller.
			/// </summary>
			static IntPtr n_SetCustomOnboardingPages_Ljava_util_ArrayList_ (IntPtr jnienv, IntPtr native__this, IntPtr native_onboardingPages)
			{
				global::Net.Eldarel.Android.Vision.EldarelVision.Builder __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::System.Collections.Generic.IList<global::Net.Eldarel.Android.Vision.Onboarding.OnboardingPage> onboardingPages = JavaList<global::Net.Eldarel.Android.Vision.Onboarding.OnboardingPage>.FromJniHandle (native_onboardingPages, JniHandleOwnership.DoNotTransfer);
				// The override's returned Builder is passed back as a local reference.
				return JNIEnv.ToLocalJniHandle (__this.SetCustomOnboardingPages (onboardingPages));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision.Builder']/method[@name='setCustomOnboardingPages' and count(parameter)=1 and parameter[1][@type='java.util.ArrayList&lt;net.eldarel.android.vision.onboarding.OnboardingPage&gt;']]"
			[Register ("setCustomOnboardingPages", "(Ljava/util/ArrayList;)Lnet/eldarel/android/vision/EldarelVision$Builder;", "GetSetCustomOnboardingPages_Ljava_util_ArrayList_Handler")]
			public virtual unsafe global::Net.Eldarel.Android.Vision.EldarelVision.Builder SetCustomOnboardingPages (global::System.Collections.Generic.IList<global::Net.Eldarel.Android.Vision.Onboarding.OnboardingPage> onboardingPages)
			{
				// The only setter here that creates its own JNI reference for an argument, so it
				// is also the only one with a try/finally.
				const string __id = "setCustomOnboardingPages.(Ljava/util/ArrayList;)Lnet/eldarel/android/vision/EldarelVision$Builder;";
				// Converts the managed list into a Java list held as a local reference. This
				// happens before the try, so the finally is reached only once a reference exists.
				IntPtr native_onboardingPages = JavaList<global::Net.Eldarel.Android.Vision.Onboarding.OnboardingPage>.ToLocalJniHandle (onboardingPages);
				try {
					var __args = stackalloc JniArgumentValue [1];
					// The list reference goes into the slot as-is; the Java parameter type is
					// java.util.ArrayList.
					__args [0] = new JniArgumentValue (native_onboardingPages);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wrapped as Builder for chaining, taking over the returned reference.
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
						// Deletes the list's local reference on every exit, including when the
						// Java call throws, so repeated calls do not fill the JNI local reference
						// table.
						JNIEnv.DeleteLocalRef (native_onboardingPages);
				}
			}

			/// <summary>
			/// Delegate cache for overrides of setDocumentImportEnabledFileTypes.
			/// </summary>
			static Delegate cb_setDocumentImportEnabledFileTypes_Lnet_eldarel_android_vision_DocumentImportEnabledFileTypes_;
#pragma warning disable 0169
			/// <summary>
			/// Built once from the matching n_ method.
			/// </summary>
			static Delegate GetSetDocumentImportEnabledFileTypes_Lnet_eldarel_android_vision_DocumentImportEnabledFileTypes_Handler ()
			{
				if (cb_setDocumentImportEnabledFileTypes_Lnet_eldarel_android_vision_DocumentImportEnabledFileTypes_ == null)
					cb_setDocumentImportEnabledFileTypes_Lnet_eldarel_android_vision_DocumentImportEnabledFileTypes_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetDocumentImportEnabledFileTypes_Lnet_eldarel_android_vision_DocumentImportEnabledFileTypes_);
				return cb_setDocumentImportEnabledFileTypes_Lnet_eldarel_android_vision_DocumentImportEnabledFileTypes_;
			}

			/// <summary>
			/// Borrows both the receiver and the file types argument, then calls the override.
			/// </summary>
			static IntPtr n_SetDocumentImportEnabledFileTypes_Lnet_eldarel_android_vision_DocumentImportEnabledFileTypes_ (IntPtr jnienv, IntPtr native__this, IntPtr native_documentImportEnabledFileTypes)
			{
				global::Net.Eldarel.Android.Vision.EldarelVision.Builder __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Wraps the Java argument as DocumentImportEnabledFileTypes without taking
				// ownership.
				global::Net.Eldarel.Android.Vision.DocumentImportEnabledFileTypes documentImportEnabledFileTypes = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.DocumentImportEnabledFileTypes> (native_documentImportEnabledFileTypes, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetDocumentImportEnabledFileTypes (documentImportEnabledFileTypes));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision.Builder']/method[@name='setDocumentImportEnabledFileTypes' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.DocumentImportEnabledFileTypes']]"
			[Register ("setDocumentImportEnabledFileTypes", "(Lnet/eldarel/android/vision/DocumentImportEnabledFileTypes;)Lnet/eldarel/android/vision/EldarelVision$Builder;", "GetSetDocumentImportEnabledFileTypes_Lnet_eldarel_android_vision_DocumentImportEnabledFileTypes_Handler")]
			public virtual unsafe global::Net.Eldarel.Android.Vision.EldarelVision.Builder SetDocumentImportEnabledFileTypes (global::Net.Eldarel.Android.Vision.DocumentImportEnabledFileTypes documentImportEnabledFileTypes)
			{
				// Writes the value that EldarelVision.DocumentImportEnabledFileTypes later exposes
				// as a getter.
				const string __id = "setDocumentImportEnabledFileTypes.(Lnet/eldarel/android/vision/DocumentImportEnabledFileTypes;)Lnet/eldarel/android/vision/EldarelVision$Builder;";
				var __args = stackalloc JniArgumentValue [1];
				// Passes the existing handle of the argument, or a Java null when it is null; no
				// reference is created, so none needs deleting.
				__args [0] = new JniArgumentValue ((documentImportEnabledFileTypes == null) ? IntPtr.Zero : ((global::Java.Lang.Object) documentImportEnabledFileTypes).Handle);
				// Virtual object call that returns the builder.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Delegate cache for overrides of setEventTracker.
			/// </summary>
			static Delegate cb_setEventTracker_Lnet_eldarel_android_vision_tracking_EventTracker_;
#pragma warning disable 0169
			/// <summary>
			/// Handler named by the Register attribute on SetEventTracker.
			/// </summary>
			static Delegate GetSetEventTracker_Lnet_eldarel_android_vision_tracking_EventTracker_Handler ()
			{
				if (cb_setEventTracker_Lnet_eldarel_android_vision_tracking_EventTracker_ == null)
					cb_setEventTracker_Lnet_eldarel_android_vision_tracking_EventTracker_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetEventTracker_Lnet_eldarel_android_vision_tracking_EventTracker_);
				return cb_setEventTracker_Lnet_eldarel_android_vision_tracking_EventTracker_;
			}

			/// <summary>
			/// Borrows the Java event tracker and passes it to the managed override.
			/// </summary>
			static IntPtr n_SetEventTracker_Lnet_eldarel_android_vision_tracking_EventTracker_ (IntPtr jnienv, IntPtr native__this, IntPtr native_eventTracker)
			{
				global::Net.Eldarel.Android.Vision.EldarelVision.Builder __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The tracker is wrapped through the IEventTracker interface with DoNotTransfer.
				global::Net.Eldarel.Android.Vision.Tracking.IEventTracker eventTracker = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Tracking.IEventTracker> (native_eventTracker, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetEventTracker (eventTracker));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision.Builder']/method[@name='setEventTracker' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.tracking.EventTracker']]"
			[Register ("setEventTracker", "(Lnet/eldarel/android/vision/tracking/EventTracker;)Lnet/eldarel/android/vision/EldarelVision$Builder;", "GetSetEventTracker_Lnet_eldarel_android_vision_tracking_EventTracker_Handler")]
			public virtual unsafe global::Net.Eldarel.Android.Vision.EldarelVision.Builder SetEventTracker (global::Net.Eldarel.Android.Vision.Tracking.IEventTracker eventTracker)
			{
				// In this file the event tracker is set only here and read only through
				// Internal.EventTracker; EldarelVision itself has no getter for it.
				const string __id = "setEventTracker.(Lnet/eldarel/android/vision/tracking/EventTracker;)Lnet/eldarel/android/vision/EldarelVision$Builder;";
				var __args = stackalloc JniArgumentValue [1];
				// Null is passed as a Java null; otherwise the tracker's existing handle is used.
				__args [0] = new JniArgumentValue ((eventTracker == null) ? IntPtr.Zero : ((global::Java.Lang.Object) eventTracker).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Chained result, wrapped as Builder.
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Delegate cache for overrides of setFileImportEnabled.
			/// </summary>
			static Delegate cb_setFileImportEnabled_Z;
#pragma warning disable 0169
			/// <summary>
			/// Built on first request.
			/// </summary>
			static Delegate GetSetFileImportEnabled_ZHandler ()
			{
				if (cb_setFileImportEnabled_Z == null)
					cb_setFileImportEnabled_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetFileImportEnabled_Z);
				return cb_setFileImportEnabled_Z;
			}

			/// <summary>
			/// Returns the override's Builder to Java after passing it the flag.
			/// </summary>
			static IntPtr n_SetFileImportEnabled_Z (IntPtr jnienv, IntPtr native__this, bool fileImportEnabled)
			{
				global::Net.Eldarel.Android.Vision.EldarelVision.Builder __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetFileImportEnabled (fileImportEnabled));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision.Builder']/method[@name='setFileImportEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setFileImportEnabled", "(Z)Lnet/eldarel/android/vision/EldarelVision$Builder;", "GetSetFileImportEnabled_ZHandler")]
			public virtual unsafe global::Net.Eldarel.Android.Vision.EldarelVision.Builder SetFileImportEnabled (bool fileImportEnabled)
			{
				// Builder-side counterpart of EldarelVision.IsFileImportEnabled.
				const string __id = "setFileImportEnabled.(Z)Lnet/eldarel/android/vision/EldarelVision$Builder;";
				var __args = stackalloc JniArgumentValue [1];
				// Boolean slot filled by value.
				__args [0] = new JniArgumentValue (fileImportEnabled);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Delegate cache for overrides of setFlashButtonEnabled.
			/// </summary>
			static Delegate cb_setFlashButtonEnabled_Z;
#pragma warning disable 0169
			/// <summary>
			/// Lazily created handler for SetFlashButtonEnabled.
			/// </summary>
			static Delegate GetSetFlashButtonEnabled_ZHandler ()
			{
				if (cb_setFlashButtonEnabled_Z == null)
					cb_setFlashButtonEnabled_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetFlashButtonEnabled_Z);
				return cb_setFlashButtonEnabled_Z;
			}

			/// <summary>
			/// Calls the managed override with the flag and returns its Builder as a local
			/// reference.
			/// </summary>
			static IntPtr n_SetFlashButtonEnabled_Z (IntPtr jnienv, IntPtr native__this, bool enabled)
			{
				global::Net.Eldarel.Android.Vision.EldarelVision.Builder __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetFlashButtonEnabled (enabled));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision.Builder']/method[@name='setFlashButtonEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setFlashButtonEnabled", "(Z)Lnet/eldarel/android/vision/EldarelVision$Builder;", "GetSetFlashButtonEnabled_ZHandler")]
			public virtual unsafe global::Net.Eldarel.Android.Vision.EldarelVision.Builder SetFlashButtonEnabled (bool enabled)
			{
				// Builder-side counterpart of EldarelVision.IsFlashButtonEnabled.
				const string __id = "setFlashButtonEnabled.(Z)Lnet/eldarel/android/vision/EldarelVision$Builder;";
				var __args = stackalloc JniArgumentValue [1];
				// Boolean slot filled by value.
				__args [0] = new JniArgumentValue (enabled);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Delegate cache for overrides of setFlashOnByDefault.
			/// </summary>
			static Delegate cb_setFlashOnByDefault_Z;
#pragma warning disable 0169
			/// <summary>
			/// Handler built once from n_SetFlashOnByDefault_Z.
			/// </summary>
			static Delegate GetSetFlashOnByDefault_ZHandler ()
			{
				if (cb_setFlashOnByDefault_Z == null)
					cb_setFlashOnByDefault_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetFlashOnByDefault_Z);
				return cb_setFlashOnByDefault_Z;
			}

			/// <summary>
			/// Passes flashOn to the managed override and returns the resulting Builder.
			/// </summary>
			static IntPtr n_SetFlashOnByDefault_Z (IntPtr jnienv, IntPtr native__this, bool flashOn)
			{
				global::Net.Eldarel.Android.Vision.EldarelVision.Builder __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetFlashOnByDefault (flashOn));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision.Builder']/method[@name='setFlashOnByDefault' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setFlashOnByDefault", "(Z)Lnet/eldarel/android/vision/EldarelVision$Builder;", "GetSetFlashOnByDefault_ZHandler")]
			public virtual unsafe global::Net.Eldarel.Android.Vision.EldarelVision.Builder SetFlashOnByDefault (bool flashOn)
			{
				// Builder-side counterpart of EldarelVision.IsFlashOnByDefault.
				const string __id = "setFlashOnByDefault.(Z)Lnet/eldarel/android/vision/EldarelVision$Builder;";
				var __args = stackalloc JniArgumentValue [1];
				// Boolean slot filled by value.
				__args [0] = new JniArgumentValue (flashOn);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Delegate cache for overrides of setEldarelVisionNetworkApi.
			/// </summary>
			static Delegate cb_setEldarelVisionNetworkApi_Lnet_eldarel_android_vision_network_EldarelVisionNetworkApi_;
#pragma warning disable 0169
			/// <summary>
			/// Handler named by the Register attribute on SetEldarelVisionNetworkApi.
			/// </summary>
			static Delegate GetSetEldarelVisionNetworkApi_Lnet_eldarel_android_vision_network_EldarelVisionNetworkApi_Handler ()
			{
				if (cb_setEldarelVisionNetworkApi_Lnet_eldarel_android_vision_network_EldarelVisionNetworkApi_ == null)
					cb_setEldarelVisionNetworkApi_Lnet_eldarel_android_vision_network_EldarelVisionNetworkApi_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetEldarelVisionNetworkApi_Lnet_eldarel_android_vision_network_EldarelVisionNetworkApi_);
				return cb_setEldarelVisionNetworkApi_Lnet_eldarel_android_vision_network_EldarelVisionNetworkApi_;
			}

			/// <summary>
			/// Borrows the Java network API object and hands it to the override.
			/// </summary>
			static IntPtr n_SetEldarelVisionNetworkApi_Lnet_eldarel_android_vision_network_EldarelVisionNetworkApi_ (IntPtr jnienv, IntPtr native__this, IntPtr native_eldarelVisionNetworkApi)
			{
				global::Net.Eldarel.Android.Vision.EldarelVision.Builder __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Wrapped through the IEldarelVisionNetworkApi interface without taking ownership.
				global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkApi eldarelVisionNetworkApi = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkApi> (native_eldarelVisionNetworkApi, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetEldarelVisionNetworkApi (eldarelVisionNetworkApi));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision.Builder']/method[@name='setEldarelVisionNetworkApi' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.network.EldarelVisionNetworkApi']]"
			[Register ("setEldarelVisionNetworkApi", "(Lnet/eldarel/android/vision/network/EldarelVisionNetworkApi;)Lnet/eldarel/android/vision/EldarelVision$Builder;", "GetSetEldarelVisionNetworkApi_Lnet_eldarel_android_vision_network_EldarelVisionNetworkApi_Handler")]
			public virtual unsafe global::Net.Eldarel.Android.Vision.EldarelVision.Builder SetEldarelVisionNetworkApi (global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkApi eldarelVisionNetworkApi)
			{
				// Builder-side counterpart of EldarelVision.EldarelVisionNetworkApi.
				const string __id = "setEldarelVisionNetworkApi.(Lnet/eldarel/android/vision/network/EldarelVisionNetworkApi;)Lnet/eldarel/android/vision/EldarelVision$Builder;";
				var __args = stackalloc JniArgumentValue [1];
				// Null goes to Java as null; otherwise the object's existing handle is passed.
				__args [0] = new JniArgumentValue ((eldarelVisionNetworkApi == null) ? IntPtr.Zero : ((global::Java.Lang.Object) eldarelVisionNetworkApi).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Delegate cache for overrides of setEldarelVisionNetworkService.
			/// </summary>
			static Delegate cb_setEldarelVisionNetworkService_Lnet_eldarel_android_vision_network_EldarelVisionNetworkService_;
#pragma warning disable 0169
			/// <summary>
			/// Built once from the matching n_ method.
			/// </summary>
			static Delegate GetSetEldarelVisionNetworkService_Lnet_eldarel_android_vision_network_EldarelVisionNetworkService_Handler ()
			{
				if (cb_setEldarelVisionNetworkService_Lnet_eldarel_android_vision_network_EldarelVisionNetworkService_ == null)
					cb_setEldarelVisionNetworkService_Lnet_eldarel_android_vision_network_EldarelVisionNetworkService_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetEldarelVisionNetworkService_Lnet_eldarel_android_vision_network_EldarelVisionNetworkService_);
				return cb_setEldarelVisionNetworkService_Lnet_eldarel_android_vision_network_EldarelVisionNetworkService_;
			}

			/// <summary>
			/// Borrows the Java network service and passes it to the managed override.
			/// </summary>
			static IntPtr n_SetEldarelVisionNetworkService_Lnet_eldarel_android_vision_network_EldarelVisionNetworkService_ (IntPtr jnienv, IntPtr native__this, IntPtr native_eldarelVisionNetworkService)
			{
				global::Net.Eldarel.Android.Vision.EldarelVision.Builder __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Wrapped through IEldarelVisionNetworkService with DoNotTransfer.
				global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkService eldarelVisionNetworkService = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkService> (native_eldarelVisionNetworkService, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetEldarelVisionNetworkService (eldarelVisionNetworkService));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision.Builder']/method[@name='setEldarelVisionNetworkService' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.network.EldarelVisionNetworkService']]"
			[Register ("setEldarelVisionNetworkService", "(Lnet/eldarel/android/vision/network/EldarelVisionNetworkService;)Lnet/eldarel/android/vision/EldarelVision$Builder;", "GetSetEldarelVisionNetworkService_Lnet_eldarel_android_vision_network_EldarelVisionNetworkService_Handler")]
			public virtual unsafe global::Net.Eldarel.Android.Vision.EldarelVision.Builder SetEldarelVisionNetworkService (global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkService eldarelVisionNetworkService)
			{
				// In this file the network service is set here and read back only through
				// Internal.EldarelVisionNetworkService, not through EldarelVision.
				const string __id = "setEldarelVisionNetworkService.(Lnet/eldarel/android/vision/network/EldarelVisionNetworkService;)Lnet/eldarel/android/vision/EldarelVision$Builder;";
				var __args = stackalloc JniArgumentValue [1];
				// Passes the service's existing handle, or a Java null.
				__args [0] = new JniArgumentValue ((eldarelVisionNetworkService == null) ? IntPtr.Zero : ((global::Java.Lang.Object) eldarelVisionNetworkService).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Delegate cache for overrides of setMultiPageEnabled.
			/// </summary>
			static Delegate cb_setMultiPageEnabled_Z;
#pragma warning disable 0169
			/// <summary>
			/// Lazily created handler for SetMultiPageEnabled.
			/// </summary>
			static Delegate GetSetMultiPageEnabled_ZHandler ()
			{
				if (cb_setMultiPageEnabled_Z == null)
					cb_setMultiPageEnabled_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetMultiPageEnabled_Z);
				return cb_setMultiPageEnabled_Z;
			}

			/// <summary>
			/// Calls the override with the multi-page flag and returns its Builder.
			/// </summary>
			static IntPtr n_SetMultiPageEnabled_Z (IntPtr jnienv, IntPtr native__this, bool multiPageEnabled)
			{
				global::Net.Eldarel.Android.Vision.EldarelVision.Builder __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetMultiPageEnabled (multiPageEnabled));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision.Builder']/method[@name='setMultiPageEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setMultiPageEnabled", "(Z)Lnet/eldarel/android/vision/EldarelVision$Builder;", "GetSetMultiPageEnabled_ZHandler")]
			public virtual unsafe global::Net.Eldarel.Android.Vision.EldarelVision.Builder SetMultiPageEnabled (bool multiPageEnabled)
			{
				// Builder-side counterpart of EldarelVision.IsMultiPageEnabled.
				const string __id = "setMultiPageEnabled.(Z)Lnet/eldarel/android/vision/EldarelVision$Builder;";
				var __args = stackalloc JniArgumentValue [1];
				// Boolean slot filled by value.
				__args [0] = new JniArgumentValue (multiPageEnabled);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Delegate cache for overrides of setQRCodeScanningEnabled.
			/// </summary>
			static Delegate cb_setQRCodeScanningEnabled_Z;
#pragma warning disable 0169
			/// <summary>
			/// Handler built once from n_SetQRCodeScanningEnabled_Z.
			/// </summary>
			static Delegate GetSetQRCodeScanningEnabled_ZHandler ()
			{
				if (cb_setQRCodeScanningEnabled_Z == null)
					cb_setQRCodeScanningEnabled_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetQRCodeScanningEnabled_Z);
				return cb_setQRCodeScanningEnabled_Z;
			}

			/// <summary>
			/// Passes the QR code scanning flag to the override and returns its Builder.
			/// </summary>
			static IntPtr n_SetQRCodeScanningEnabled_Z (IntPtr jnienv, IntPtr native__this, bool qrCodeScanningEnabled)
			{
				global::Net.Eldarel.Android.Vision.EldarelVision.Builder __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetQRCodeScanningEnabled (qrCodeScanningEnabled));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision.Builder']/method[@name='setQRCodeScanningEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setQRCodeScanningEnabled", "(Z)Lnet/eldarel/android/vision/EldarelVision$Builder;", "GetSetQRCodeScanningEnabled_ZHandler")]
			public virtual unsafe global::Net.Eldarel.Android.Vision.EldarelVision.Builder SetQRCodeScanningEnabled (bool qrCodeScanningEnabled)
			{
				// Builder-side counterpart of EldarelVision.IsQRCodeScanningEnabled.
				const string __id = "setQRCodeScanningEnabled.(Z)Lnet/eldarel/android/vision/EldarelVision$Builder;";
				var __args = stackalloc JniArgumentValue [1];
				// Boolean slot filled by value.
				__args [0] = new JniArgumentValue (qrCodeScanningEnabled);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Same field name as the outer class's cb_setShouldShowOnboarding_Z, but a separate
			/// static field belonging to Builder.
			/// </summary>
			static Delegate cb_setShouldShowOnboarding_Z;
#pragma warning disable 0169
			/// <summary>
			/// Returns a Func rather than the outer class's Action, because this Java setter
			/// returns the builder.
			/// </summary>
			static Delegate GetSetShouldShowOnboarding_ZHandler ()
			{
				if (cb_setShouldShowOnboarding_Z == null)
					cb_setShouldShowOnboarding_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetShouldShowOnboarding_Z);
				return cb_setShouldShowOnboarding_Z;
			}

			/// <summary>
			/// Calls the override with the flag and returns its Builder to Java.
			/// </summary>
			static IntPtr n_SetShouldShowOnboarding_Z (IntPtr jnienv, IntPtr native__this, bool shouldShowOnboarding)
			{
				global::Net.Eldarel.Android.Vision.EldarelVision.Builder __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetShouldShowOnboarding (shouldShowOnboarding));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision.Builder']/method[@name='setShouldShowOnboarding' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setShouldShowOnboarding", "(Z)Lnet/eldarel/android/vision/EldarelVision$Builder;", "GetSetShouldShowOnboarding_ZHandler")]
			public virtual unsafe global::Net.Eldarel.Android.Vision.EldarelVision.Builder SetShouldShowOnboarding (bool shouldShowOnboarding)
			{
				// Same Java method name as EldarelVision.SetShouldShowOnboarding, but this
				// signature returns EldarelVision$Builder, so the two ids resolve to different
				// methods.
				const string __id = "setShouldShowOnboarding.(Z)Lnet/eldarel/android/vision/EldarelVision$Builder;";
				var __args = stackalloc JniArgumentValue [1];
				// Boolean slot filled by value.
				__args [0] = new JniArgumentValue (shouldShowOnboarding);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Delegate cache for overrides of setShouldShowOnboardingAtFirstRun.
			/// </summary>
			static Delegate cb_setShouldShowOnboardingAtFirstRun_Z;
#pragma warning disable 0169
			/// <summary>
			/// Built once, on first request.
			/// </summary>
			static Delegate GetSetShouldShowOnboardingAtFirstRun_ZHandler ()
			{
				if (cb_setShouldShowOnboardingAtFirstRun_Z == null)
					cb_setShouldShowOnboardingAtFirstRun_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetShouldShowOnboardingAtFirstRun_Z);
				return cb_setShouldShowOnboardingAtFirstRun_Z;
			}

			/// <summary>
			/// Passes the first-run flag to the override and returns its Builder.
			/// </summary>
			static IntPtr n_SetShouldShowOnboardingAtFirstRun_Z (IntPtr jnienv, IntPtr native__this, bool shouldShowOnboardingAtFirstRun)
			{
				global::Net.Eldarel.Android.Vision.EldarelVision.Builder __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetShouldShowOnboardingAtFirstRun (shouldShowOnboardingAtFirstRun));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision.Builder']/method[@name='setShouldShowOnboardingAtFirstRun' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setShouldShowOnboardingAtFirstRun", "(Z)Lnet/eldarel/android/vision/EldarelVision$Builder;", "GetSetShouldShowOnboardingAtFirstRun_ZHandler")]
			public virtual unsafe global::Net.Eldarel.Android.Vision.EldarelVision.Builder SetShouldShowOnboardingAtFirstRun (bool shouldShowOnboardingAtFirstRun)
			{
				// Only setter for the value EldarelVision.ShouldShowOnboardingAtFirstRun reads.
				const string __id = "setShouldShowOnboardingAtFirstRun.(Z)Lnet/eldarel/android/vision/EldarelVision$Builder;";
				var __args = stackalloc JniArgumentValue [1];
				// Boolean slot filled by value.
				__args [0] = new JniArgumentValue (shouldShowOnboardingAtFirstRun);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Delegate cache for overrides of setSupportedFormatsHelpScreenEnabled.
			/// </summary>
			static Delegate cb_setSupportedFormatsHelpScreenEnabled_Z;
#pragma warning disable 0169
			/// <summary>
			/// Handler named by the Register attribute on SetSupportedFormatsHelpScreenEnabled.
			/// </summary>
			static Delegate GetSetSupportedFormatsHelpScreenEnabled_ZHandler ()
			{
				if (cb_setSupportedFormatsHelpScreenEnabled_Z == null)
					cb_setSupportedFormatsHelpScreenEnabled_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetSupportedFormatsHelpScreenEnabled_Z);
				return cb_setSupportedFormatsHelpScreenEnabled_Z;
			}

			/// <summary>
			/// Calls the override with the flag and returns its Builder.
			/// </summary>
			static IntPtr n_SetSupportedFormatsHelpScreenEnabled_Z (IntPtr jnienv, IntPtr native__this, bool enabled)
			{
				global::Net.Eldarel.Android.Vision.EldarelVision.Builder __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetSupportedFormatsHelpScreenEnabled (enabled));
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision.Builder']/method[@name='setSupportedFormatsHelpScreenEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setSupportedFormatsHelpScreenEnabled", "(Z)Lnet/eldarel/android/vision/EldarelVision$Builder;", "GetSetSupportedFormatsHelpScreenEnabled_ZHandler")]
			public virtual unsafe global::Net.Eldarel.Android.Vision.EldarelVision.Builder SetSupportedFormatsHelpScreenEnabled (bool enabled)
			{
				// Builder-side counterpart of EldarelVision.IsSupportedFormatsHelpScreenEnabled.
				const string __id = "setSupportedFormatsHelpScreenEnabled.(Z)Lnet/eldarel/android/vision/EldarelVision$Builder;";
				var __args = stackalloc JniArgumentValue [1];
				// Boolean slot filled by value.
				__args [0] = new JniArgumentValue (enabled);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Builder's own member table, bound to
			/// net/eldarel/android/vision/EldarelVision$Builder; the method ids above are cached
			/// here, not in the outer class's table.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/EldarelVision$Builder", typeof (EldarelVision.Builder));
		}

		/// <summary>
		/// Binds the nested Internal class to the Java class EldarelVision$Internal. Instances come
		/// from EldarelVision.InvokeInternal or from the constructor that takes an EldarelVision,
		/// and they expose getters that EldarelVision does not.
		/// </summary>
		[global::Android.Runtime.Register ("net/eldarel/android/vision/EldarelVision$Internal", DoNotGenerateAcw=true)]
		public class Internal : global::Java.Lang.Object {
			/// <summary>
			/// Internal's own class reference, separate from those of the outer class and Builder.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Gives the base class Internal's member table, so ids resolve against
			/// EldarelVision$Internal.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Java class this layer stands for, paired with ThresholdType.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type recorded in Internal's _members.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java Internal object, such as the one InvokeInternal returns.
			/// </summary>
			protected Internal (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision.Internal']/constructor[@name='EldarelVision.Internal' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.EldarelVision']]"
			[Register (".ctor", "(Lnet/eldarel/android/vision/EldarelVision;)V", "")]
			public unsafe Internal (global::Net.Eldarel.Android.Vision.EldarelVision eldarelVision) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Non-zero only when Java created the object first and the runtime is attaching
				// this managed peer; then no second Java object is made.
				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;

				// Constructor signature taking one EldarelVision argument.
				const string __id = "(Lnet/eldarel/android/vision/EldarelVision;)V";
				try {
					var __args = stackalloc JniArgumentValue [1];
					// The EldarelVision's existing handle, or a Java null, fills the single slot.
					__args [0] = new JniArgumentValue ((eldarelVision == null) ? IntPtr.Zero : ((global::Java.Lang.Object) eldarelVision).Handle);
					// Allocates the Java object, passing __args, because a direct construction
					// runs the constructor here.
					var __o = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					// __args is passed again because, for a managed subclass, the Java constructor
					// runs in this step and needs the same EldarelVision argument.
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
				}
			}

			/// <summary>
			/// Delegate cache for overrides of getEventTracker.
			/// </summary>
			static Delegate cb_getEventTracker;
#pragma warning disable 0169
			/// <summary>
			/// Built once from n_GetEventTracker.
			/// </summary>
			static Delegate GetGetEventTrackerHandler ()
			{
				if (cb_getEventTracker == null)
					cb_getEventTracker = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetEventTracker);
				return cb_getEventTracker;
			}

			/// <summary>
			/// Returns the override's event tracker to Java as a local reference, or a null handle.
			/// </summary>
			static IntPtr n_GetEventTracker (IntPtr jnienv, IntPtr native__this)
			{
				return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Internal> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).EventTracker);
			}
#pragma warning restore 0169

			/// <summary>
			/// Getter only. The value is set through Builder.SetEventTracker and is read only here,
			/// not on EldarelVision.
			/// </summary>
			public virtual unsafe global::Net.Eldarel.Android.Vision.Tracking.IEventTracker EventTracker {
				// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision.Internal']/method[@name='getEventTracker' and count(parameter)=0]"
				[Register ("getEventTracker", "()Lnet/eldarel/android/vision/tracking/EventTracker;", "GetGetEventTrackerHandler")]
				get {
					const string __id = "getEventTracker.()Lnet/eldarel/android/vision/tracking/EventTracker;";

					// Virtual object call with no arguments.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Wrapped through IEventTracker with ownership of the returned reference.
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Tracking.IEventTracker> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Delegate cache for overrides of getEldarelVisionNetworkService.
			/// </summary>
			static Delegate cb_getEldarelVisionNetworkService;
#pragma warning disable 0169
			/// <summary>
			/// Lazily created handler for EldarelVisionNetworkService.
			/// </summary>
			static Delegate GetGetEldarelVisionNetworkServiceHandler ()
			{
				if (cb_getEldarelVisionNetworkService == null)
					cb_getEldarelVisionNetworkService = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetEldarelVisionNetworkService);
				return cb_getEldarelVisionNetworkService;
			}

			/// <summary>
			/// Returns the override's network service to Java as a local reference.
			/// </summary>
			static IntPtr n_GetEldarelVisionNetworkService (IntPtr jnienv, IntPtr native__this)
			{
				return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Internal> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).EldarelVisionNetworkService);
			}
#pragma warning restore 0169

			/// <summary>
			/// Getter only. Builder.SetEldarelVisionNetworkService is its setter, and EldarelVision
			/// has no getter for it.
			/// </summary>
			public virtual unsafe global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkService EldarelVisionNetworkService {
				// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision.Internal']/method[@name='getEldarelVisionNetworkService' and count(parameter)=0]"
				[Register ("getEldarelVisionNetworkService", "()Lnet/eldarel/android/vision/network/EldarelVisionNetworkService;", "GetGetEldarelVisionNetworkServiceHandler")]
				get {
					const string __id = "getEldarelVisionNetworkService.()Lnet/eldarel/android/vision/network/EldarelVisionNetworkService;";

					// Virtual object call with no arguments.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Wrapped through IEldarelVisionNetworkService, taking over the local
					// reference.
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Network.IEldarelVisionNetworkService> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Delegate cache for overrides of getImageDiskStore.
			/// </summary>
			static Delegate cb_getImageDiskStore;
#pragma warning disable 0169
			/// <summary>
			/// Handler named by the Register attribute on ImageDiskStore.
			/// </summary>
			static Delegate GetGetImageDiskStoreHandler ()
			{
				if (cb_getImageDiskStore == null)
					cb_getImageDiskStore = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetImageDiskStore);
				return cb_getImageDiskStore;
			}

			/// <summary>
			/// Returns the override's disk store object to Java.
			/// </summary>
			static IntPtr n_GetImageDiskStore (IntPtr jnienv, IntPtr native__this)
			{
				return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Internal> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ImageDiskStore);
			}
#pragma warning restore 0169

			/// <summary>
			/// The global:: qualified type name is required here: inside EldarelVision the bare
			/// name Internal resolves to this nested class, not to the
			/// Net.Eldarel.Android.Vision.Internal namespace.
			/// </summary>
			public virtual unsafe global::Net.Eldarel.Android.Vision.Internal.Storage.ImageDiskStore ImageDiskStore {
				// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision.Internal']/method[@name='getImageDiskStore' and count(parameter)=0]"
				[Register ("getImageDiskStore", "()Lnet/eldarel/android/vision/internal/storage/ImageDiskStore;", "GetGetImageDiskStoreHandler")]
				get {
					const string __id = "getImageDiskStore.()Lnet/eldarel/android/vision/internal/storage/ImageDiskStore;";

					// Virtual object call with no arguments.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Wrapped as ImageDiskStore, with ownership of the returned reference.
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.Storage.ImageDiskStore> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Delegate cache for overrides of getImageMultiPageDocumentMemoryStore.
			/// </summary>
			static Delegate cb_getImageMultiPageDocumentMemoryStore;
#pragma warning disable 0169
			/// <summary>
			/// Built once from the matching n_ method.
			/// </summary>
			static Delegate GetGetImageMultiPageDocumentMemoryStoreHandler ()
			{
				if (cb_getImageMultiPageDocumentMemoryStore == null)
					cb_getImageMultiPageDocumentMemoryStore = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetImageMultiPageDocumentMemoryStore);
				return cb_getImageMultiPageDocumentMemoryStore;
			}

			/// <summary>
			/// Returns the override's memory store to Java as a local reference.
			/// </summary>
			static IntPtr n_GetImageMultiPageDocumentMemoryStore (IntPtr jnienv, IntPtr native__this)
			{
				return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Internal> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ImageMultiPageDocumentMemoryStore);
			}
#pragma warning restore 0169

			/// <summary>
			/// Typed through the Internal.Document namespace, again fully qualified so that the
			/// nested Internal class does not capture the name.
			/// </summary>
			public virtual unsafe global::Net.Eldarel.Android.Vision.Internal.Document.ImageMultiPageDocumentMemoryStore ImageMultiPageDocumentMemoryStore {
				// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision.Internal']/method[@name='getImageMultiPageDocumentMemoryStore' and count(parameter)=0]"
				[Register ("getImageMultiPageDocumentMemoryStore", "()Lnet/eldarel/android/vision/internal/document/ImageMultiPageDocumentMemoryStore;", "GetGetImageMultiPageDocumentMemoryStoreHandler")]
				get {
					const string __id = "getImageMultiPageDocumentMemoryStore.()Lnet/eldarel/android/vision/internal/document/ImageMultiPageDocumentMemoryStore;";

					// Virtual object call with no arguments.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Wrapped as ImageMultiPageDocumentMemoryStore, taking over the reference.
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.Document.ImageMultiPageDocumentMemoryStore> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Delegate cache for overrides of getNetworkRequestsManager.
			/// </summary>
			static Delegate cb_getNetworkRequestsManager;
#pragma warning disable 0169
			/// <summary>
			/// Lazily created handler for NetworkRequestsManager.
			/// </summary>
			static Delegate GetGetNetworkRequestsManagerHandler ()
			{
				if (cb_getNetworkRequestsManager == null)
					cb_getNetworkRequestsManager = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetNetworkRequestsManager);
				return cb_getNetworkRequestsManager;
			}

			/// <summary>
			/// Returns the override's request manager to Java, or a null handle.
			/// </summary>
			static IntPtr n_GetNetworkRequestsManager (IntPtr jnienv, IntPtr native__this)
			{
				return JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.EldarelVision.Internal> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).NetworkRequestsManager);
			}
#pragma warning restore 0169

			/// <summary>
			/// Getter over getNetworkRequestsManager, typed in the Internal.Network namespace.
			/// Builder has no setter for it in this file.
			/// </summary>
			public virtual unsafe global::Net.Eldarel.Android.Vision.Internal.Network.NetworkRequestsManager NetworkRequestsManager {
				// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision']/class[@name='EldarelVision.Internal']/method[@name='getNetworkRequestsManager' and count(parameter)=0]"
				[Register ("getNetworkRequestsManager", "()Lnet/eldarel/android/vision/internal/network/NetworkRequestsManager;", "GetGetNetworkRequestsManagerHandler")]
				get {
					const string __id = "getNetworkRequestsManager.()Lnet/eldarel/android/vision/internal/network/NetworkRequestsManager;";

					// Virtual object call with no arguments.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Wrapped as NetworkRequestsManager, with ownership of the returned reference.
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Internal.Network.NetworkRequestsManager> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Internal's own member table, bound to
			/// net/eldarel/android/vision/EldarelVision$Internal and caching the constructor and
			/// getter ids used above.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/EldarelVision$Internal", typeof (EldarelVision.Internal));
		}
	}
}
