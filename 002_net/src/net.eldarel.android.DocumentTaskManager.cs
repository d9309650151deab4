/*
 * Lets C# code create, fetch, poll, delete and report documents and read their extractions and
 * layout by forwarding each call to a Java object over JNI; the calls that start work return a
 * Bolts Task. Most methods turn managed arguments into JNI handles or new local references, invoke
 * the Java method named by a "name.signature" key through the static _members cache, wrap the
 * result in a managed peer, and free temporary references in a finally block. Each virtual method
 * also has a cached delegate and a static n_ callback, so Java calls on a managed subclass reach
 * the C# override. DocumentType and DocumentUploadBuilder mirror nested Java types.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android {

	/// <summary><para>This class is responsible for managing document and extraction requests and it converts the API responses to the proper model classes. Use the  returned Task to chain further requests if the previous one succeeded.</para></summary>
	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager']"
	[Register ("net/eldarel/android/DocumentTaskManager", DoNotGenerateAcw=true)]
	public class DocumentTaskManager : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager']/field[@name='DEFAULT_COMPRESSION']"
		[Register ("DEFAULT_COMPRESSION")]
		public const int DefaultCompression = 50;

		/// <summary>
		/// Cached JNI field ID for the Java static POLLING_INTERVAL. It stays IntPtr.Zero until the
		/// getter or setter first runs, and both accessors fill it the same way, so whichever runs
		/// first pays for the lookup.
		/// </summary>
		static IntPtr POLLING_INTERVAL_J_Id;

		/// <summary><para>The duration of time between two polling events in milliseconds</para></summary>
		// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager']/field[@name='POLLING_INTERVAL']"
		[Register ("POLLING_INTERVAL")]
		public static long PollingInterval {
			get {
				// Lazy lookup. "J" is the JNI type code for a Java long, and it must match the
				// Java field's declared type or the lookup fails. The check is repeated in the
				// setter because either accessor may run first.
				if (POLLING_INTERVAL_J_Id == IntPtr.Zero)
					POLLING_INTERVAL_J_Id = JNIEnv.GetStaticFieldID (class_ref, "POLLING_INTERVAL", "J");
				try {
					// Reads the Java static field on every access and keeps no managed copy, so a
					// value changed by Java code is visible here at once.
					return JNIEnv.GetStaticLongField  (class_ref, POLLING_INTERVAL_J_Id);
				} finally {
				}
			}

			set {
				// Same lazy lookup as the getter, so assigning before ever reading also works.
				if (POLLING_INTERVAL_J_Id == IntPtr.Zero)
					POLLING_INTERVAL_J_Id = JNIEnv.GetStaticFieldID (class_ref, "POLLING_INTERVAL", "J");
				try {
					// Writes the Java static field. Because it is static, the new value is shared
					// by every instance of the Java class, including ones created before the
					// assignment.
					JNIEnv.SetStaticField (class_ref, POLLING_INTERVAL_J_Id, value);
				} finally {
				}
			}
		}

		/// <summary>
		/// Hides the base class_ref with this class's own Java class handle, taken from _members.
		/// The PollingInterval accessors pass it to the JNIEnv static field calls.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				// The handle belongs to _members, so callers must not delete it.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base Java.Lang.Object this class's member cache, so inherited helpers look up
		/// IDs on the right Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// With ThresholdType, tells the runtime which class these members belong to. When the
		/// object's runtime type differs (a managed subclass), the invoke helpers use nonvirtual
		/// calls to reach the Java implementation.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Compared against GetType() during method invocation to choose between virtual and
		/// nonvirtual JNI dispatch for instances of subclasses.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java object. transfer says whether the new
		/// wrapper takes over the reference, for example TransferLocalRef releases the local
		/// reference once the peer holds its own.
		/// </summary>
		protected DocumentTaskManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager']/constructor[@name='DocumentTaskManager' and count(parameter)=3 and parameter[1][@type='net.eldarel.android.ApiCommunicator'] and parameter[2][@type='net.eldarel.android.authorization.SessionManager'] and parameter[3][@type='net.eldarel.android.EldarelApiType']]"
		[Register (".ctor", "(Lnet/eldarel/android/ApiCommunicator;Lnet/eldarel/android/authorization/SessionManager;Lnet/eldarel/android/EldarelApiType;)V", "")]
		public unsafe DocumentTaskManager (global::Net.Eldarel.Android.ApiCommunicator apiCommunicator, global::Net.Eldarel.Android.Authorization.ISessionManager sessionManager, global::Net.Eldarel.Android.EldarelApiType eldarelApiType) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the Java object already exists and this peer is being bound
			// to it, so building a second Java instance would orphan the first.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Stack memory for the three JNI arguments. It lives only for this constructor
				// call and must not be stored anywhere.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// A null argument becomes a Java null. The cast reads the JNI handle of the peer
				// behind the passed object.
				__args [0] = new JniArgumentValue ((apiCommunicator == null) ? IntPtr.Zero : ((global::Java.Lang.Object) apiCommunicator).Handle);
				__args [1] = new JniArgumentValue ((sessionManager == null) ? IntPtr.Zero : ((global::Java.Lang.Object) sessionManager).Handle);
				__args [2] = new JniArgumentValue ((eldarelApiType == null) ? IntPtr.Zero : ((global::Java.Lang.Object) eldarelApiType).Handle);
				// Passing GetType() lets a managed subclass be created as its own Java class
				// rather than the base one, so the Java side can call back into its overrides.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lnet/eldarel/android/ApiCommunicator;Lnet/eldarel/android/authorization/SessionManager;Lnet/eldarel/android/EldarelApiType;)V", GetType (), __args);
				// The handle is bound before the Java constructor body runs, so that if that
				// constructor calls an overridden method, the callback can find this managed peer.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor with the same arguments on the instance allocated by
				// StartCreateInstance.
				_members.InstanceMethods.FinishCreateInstance ("(Lnet/eldarel/android/ApiCommunicator;Lnet/eldarel/android/authorization/SessionManager;Lnet/eldarel/android/EldarelApiType;)V", this, __args);
			} finally {
			}
		}

		#pragma warning disable 0169

		/// <summary>
		/// Holds the callback delegate for cancelDocumentPolling once created. It stays null until
		/// Java first needs to route this method to a managed override.
		/// </summary>
		static Delegate cb_cancelDocumentPolling_Lnet_eldarel_android_models_Document_;
		#pragma warning restore 0169

		/// <summary>
		/// Named in the Register attribute on CancelDocumentPolling; the runtime calls it when
		/// registering native methods for a managed subclass. Creating the delegate once and
		/// reusing it keeps it alive while Java can still call it.
		/// </summary>
		static Delegate GetCancelDocumentPolling_Lnet_eldarel_android_models_Document_Handler ()
		{
			// JNINativeWrapper.CreateDelegate wraps the callback so a managed exception is turned
			// into a pending Java exception instead of crossing the JNI boundary unhandled.
			if (cb_cancelDocumentPolling_Lnet_eldarel_android_models_Document_ == null)
				cb_cancelDocumentPolling_Lnet_eldarel_android_models_Document_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_CancelDocumentPolling_Lnet_eldarel_android_models_Document_);
			return cb_cancelDocumentPolling_Lnet_eldarel_android_models_Document_;
		}

		/// <summary>
		/// Entry point from Java when cancelDocumentPolling is called on an object whose peer is a
		/// managed subclass. It resolves both handles to managed peers and calls the virtual
		/// method, so the override runs.
		/// </summary>
		static void n_CancelDocumentPolling_Lnet_eldarel_android_models_Document_ (IntPtr jnienv, IntPtr native__this, IntPtr native_document)
		{
			// DoNotTransfer because the incoming references belong to the Java caller's frame; the
			// managed wrappers must not delete them.
			global::Net.Eldarel.Android.DocumentTaskManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Models.Document document = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Models.Document> (native_document, JniHandleOwnership.DoNotTransfer);
			// Nothing is returned to Java, so no reference has to be created here.
			__this.CancelDocumentPolling (document);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager']/method[@name='cancelDocumentPolling' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.models.Document']]"
		[Register ("cancelDocumentPolling", "(Lnet/eldarel/android/models/Document;)V", "GetCancelDocumentPolling_Lnet_eldarel_android_models_Document_Handler")]
		public virtual unsafe void CancelDocumentPolling (global::Net.Eldarel.Android.Models.Document document)
		{
			// The key is method name plus JNI signature. It must match the Java declaration
			// exactly, or the method lookup fails at the first call.
			const string __id = "cancelDocumentPolling.(Lnet/eldarel/android/models/Document;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// No null check happens here; a null document reaches the Java method as null and
				// the Java side decides what that means.
				__args [0] = new JniArgumentValue ((document == null) ? IntPtr.Zero : ((global::Java.Lang.Object) document).Handle);
				// Virtual dispatch for plain DocumentTaskManager instances. For a managed subclass
				// the call is nonvirtual, so base.CancelDocumentPolling inside an override reaches
				// the Java code instead of looping back into the override.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for the LinkedHashMap overload of createCompositeDocument. The name
		/// encodes the Java signature, which keeps it apart from the List overload's field below.
		/// </summary>
		static Delegate cb_createCompositeDocument_Ljava_util_LinkedHashMap_Lnet_eldarel_android_DocumentTaskManager_DocumentType_;
#pragma warning disable 0169
		/// <summary>
		/// Registration hook named in this overload's Register attribute. It builds the delegate
		/// only once.
		/// </summary>
		static Delegate GetCreateCompositeDocument_Ljava_util_LinkedHashMap_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Handler ()
		{
			if (cb_createCompositeDocument_Ljava_util_LinkedHashMap_Lnet_eldarel_android_DocumentTaskManager_DocumentType_ == null)
				cb_createCompositeDocument_Ljava_util_LinkedHashMap_Lnet_eldarel_android_DocumentTaskManager_DocumentType_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateCompositeDocument_Ljava_util_LinkedHashMap_Lnet_eldarel_android_DocumentTaskManager_DocumentType_);
			return cb_createCompositeDocument_Ljava_util_LinkedHashMap_Lnet_eldarel_android_DocumentTaskManager_DocumentType_;
		}

		/// <summary>
		/// Java-to-managed bridge for the map overload. The map and type arrive as references owned
		/// by the caller.
		/// </summary>
		static IntPtr n_CreateCompositeDocument_Ljava_util_LinkedHashMap_Lnet_eldarel_android_DocumentTaskManager_DocumentType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_documentRotationMap, IntPtr native_documentType)
		{
			global::Net.Eldarel.Android.DocumentTaskManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The map is wrapped as a LinkedHashMap peer, not copied, so an override reads and
			// changes the very map Java passed in.
			global::Java.Util.LinkedHashMap documentRotationMap = global::Java.Lang.Object.GetObject<global::Java.Util.LinkedHashMap> (native_documentRotationMap, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.DocumentTaskManager.DocumentType documentType = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentType> (native_documentType, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle gives Java a fresh local reference to the returned Task; a null
			// Task becomes a Java null.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateCompositeDocument (documentRotationMap, documentType));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager']/method[@name='createCompositeDocument' and count(parameter)=2 and parameter[1][@type='java.util.LinkedHashMap'] and parameter[2][@type='net.eldarel.android.DocumentTaskManager.DocumentType']]"
		[Register ("createCompositeDocument", "(Ljava/util/LinkedHashMap;Lnet/eldarel/android/DocumentTaskManager$DocumentType;)Lbolts/Task;", "GetCreateCompositeDocument_Ljava_util_LinkedHashMap_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Handler")]
		public virtual unsafe global::Bolts.Task CreateCompositeDocument (global::Java.Util.LinkedHashMap documentRotationMap, global::Net.Eldarel.Android.DocumentTaskManager.DocumentType documentType)
		{
			// The signature requires java.util.LinkedHashMap, whose iteration follows insertion
			// order. A plain HashMap or a managed dictionary cannot be passed to this overload.
			const string __id = "createCompositeDocument.(Ljava/util/LinkedHashMap;Lnet/eldarel/android/DocumentTaskManager$DocumentType;)Lbolts/Task;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// The map handle is borrowed from the caller's peer and is not freed here, which
				// is why the finally block is empty.
				__args [0] = new JniArgumentValue ((documentRotationMap == null) ? IntPtr.Zero : ((global::Java.Lang.Object) documentRotationMap).Handle);
				__args [1] = new JniArgumentValue ((documentType == null) ? IntPtr.Zero : ((global::Java.Lang.Object) documentType).Handle);
				// The result is a JNI local reference to the Task that Java returned.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// TransferLocalRef hands that local reference to the wrapper, which releases it
				// after binding the peer. A null result gives null.
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for the List overload of createCompositeDocument.
		/// </summary>
		static Delegate cb_createCompositeDocument_Ljava_util_List_Lnet_eldarel_android_DocumentTaskManager_DocumentType_;
#pragma warning disable 0169
		/// <summary>
		/// Registration hook named in the List overload's Register attribute.
		/// </summary>
		static Delegate GetCreateCompositeDocument_Ljava_util_List_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Handler ()
		{
			if (cb_createCompositeDocument_Ljava_util_List_Lnet_eldarel_android_DocumentTaskManager_DocumentType_ == null)
				cb_createCompositeDocument_Ljava_util_List_Lnet_eldarel_android_DocumentTaskManager_DocumentType_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateCompositeDocument_Ljava_util_List_Lnet_eldarel_android_DocumentTaskManager_DocumentType_);
			return cb_createCompositeDocument_Ljava_util_List_Lnet_eldarel_android_DocumentTaskManager_DocumentType_;
		}

		/// <summary>
		/// Java-to-managed bridge for the List overload. The result goes back to Java as a new
		/// local reference.
		/// </summary>
		static IntPtr n_CreateCompositeDocument_Ljava_util_List_Lnet_eldarel_android_DocumentTaskManager_DocumentType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_documents, IntPtr native_documentType)
		{
			global::Net.Eldarel.Android.DocumentTaskManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Presents the Java list as an IList of Document without copying it up front, so reads
			// go through to the Java list.
			global::System.Collections.Generic.IList<global::Net.Eldarel.Android.Models.Document> documents = global::Android.Runtime.JavaList<global::Net.Eldarel.Android.Models.Document>.FromJniHandle (native_documents, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.DocumentTaskManager.DocumentType documentType = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentType> (native_documentType, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateCompositeDocument (documents, documentType));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager']/method[@name='createCompositeDocument' and count(parameter)=2 and parameter[1][@type='java.util.List&lt;net.eldarel.android.models.Document&gt;'] and parameter[2][@type='net.eldarel.android.DocumentTaskManager.DocumentType']]"
		[Register ("createCompositeDocument", "(Ljava/util/List;Lnet/eldarel/android/DocumentTaskManager$DocumentType;)Lbolts/Task;", "GetCreateCompositeDocument_Ljava_util_List_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Handler")]
		public virtual unsafe global::Bolts.Task CreateCompositeDocument (global::System.Collections.Generic.IList<global::Net.Eldarel.Android.Models.Document> documents, global::Net.Eldarel.Android.DocumentTaskManager.DocumentType documentType)
		{
			const string __id = "createCompositeDocument.(Ljava/util/List;Lnet/eldarel/android/DocumentTaskManager$DocumentType;)Lbolts/Task;";
			// Turns the managed list into a Java list local reference; null becomes a Java null. A
			// managed list that is not already Java-backed is copied into a new Java list, so
			// changes Java makes to it are not seen in the caller's list.
			var native_documents = global::Android.Runtime.JavaList<global::Net.Eldarel.Android.Models.Document>.ToLocalJniHandle (documents);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_documents);
				__args [1] = new JniArgumentValue ((documentType == null) ? IntPtr.Zero : ((global::Java.Lang.Object) documentType).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Same ownership rule as the map overload: the wrapper takes over the returned
				// local reference.
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The temporary list reference is freed even when the Java call throws, so
				// repeated calls do not fill the local reference table.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_documents);
			}
		}

		#pragma warning disable 0169

		/// <summary>
		/// The callback field carries the same Obsolete mark as the method it serves.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		static Delegate cb_createDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Ljava_lang_String_I;
		#pragma warning restore 0169

		/// <summary>
		/// Registration hook for the deprecated overload that takes the document type as a string
		/// and a compression rate.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		static Delegate GetCreateDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Ljava_lang_String_IHandler ()
		{
			if (cb_createDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Ljava_lang_String_I == null)
				cb_createDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, int, IntPtr>) n_CreateDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Ljava_lang_String_I);
			return cb_createDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Ljava_lang_String_I;
		}

		/// <summary>
		/// Bridge for Java calls to this deprecated overload on managed subclasses. The int
		/// compression rate arrives by value and needs no conversion.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		static IntPtr n_CreateDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_document, IntPtr native_filename, IntPtr native_documentType, int compressionRate)
		{
			global::Net.Eldarel.Android.DocumentTaskManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Bitmap document = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_document, JniHandleOwnership.DoNotTransfer);
			// GetString copies the Java string into a managed string; a Java null gives a null
			// string.
			string filename = JNIEnv.GetString (native_filename, JniHandleOwnership.DoNotTransfer);
			string documentType = JNIEnv.GetString (native_documentType, JniHandleOwnership.DoNotTransfer);
			// The four converted arguments go to the virtual method in Java's order, so a managed
			// override receives them exactly as Java sent them.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateDocument (document, filename, documentType, compressionRate));
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager']/method[@name='createDocument' and count(parameter)=4 and parameter[1][@type='android.graphics.Bitmap'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='int']]"
		[Obsolete ("deprecated")]
		[Register ("createDocument", "(Landroid/graphics/Bitmap;Ljava/lang/String;Ljava/lang/String;I)Lbolts/Task;", "GetCreateDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Ljava_lang_String_IHandler")]
		public virtual unsafe global::Bolts.Task CreateDocument (global::Android.Graphics.Bitmap document, string filename, string documentType, int compressionRate)
		{
			// The string document type makes this signature differ from the DocumentType
			// overloads; callers with an enum value should use those.
			const string __id = "createDocument.(Landroid/graphics/Bitmap;Ljava/lang/String;Ljava/lang/String;I)Lbolts/Task;";
			// NewString creates a Java string local reference that this method owns and must
			// delete; a null filename becomes a Java null.
			var native_filename = JNIEnv.NewString (filename);
			var native_documentType = JNIEnv.NewString (documentType);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((document == null) ? IntPtr.Zero : ((global::Java.Lang.Object) document).Handle);
				__args [1] = new JniArgumentValue (native_filename);
				__args [2] = new JniArgumentValue (native_documentType);
				// Passed through unchecked; no range is enforced here. DefaultCompression (50) is
				// the constant offered for this argument.
				__args [3] = new JniArgumentValue (compressionRate);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Both string references are freed in finally, whatever the call's outcome.
				JNIEnv.DeleteLocalRef (native_filename);
				JNIEnv.DeleteLocalRef (native_documentType);
			}
		}

		#pragma warning disable 0169

		/// <summary>
		/// Callback cache for the deprecated overload that adds DocumentMetadata.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		static Delegate cb_createDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Ljava_lang_String_ILnet_eldarel_android_DocumentMetadata_;
		#pragma warning restore 0169

		/// <summary>
		/// Registration hook named in the Register attribute of the five-argument deprecated
		/// overload.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		static Delegate GetCreateDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Ljava_lang_String_ILnet_eldarel_android_DocumentMetadata_Handler ()
		{
			if (cb_createDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Ljava_lang_String_ILnet_eldarel_android_DocumentMetadata_ == null)
				cb_createDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Ljava_lang_String_ILnet_eldarel_android_DocumentMetadata_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, int, IntPtr, IntPtr>) n_CreateDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Ljava_lang_String_ILnet_eldarel_android_DocumentMetadata_);
			return cb_createDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Ljava_lang_String_ILnet_eldarel_android_DocumentMetadata_;
		}

		/// <summary>
		/// Bridge for Java calls to the five-argument deprecated overload. The metadata is resolved
		/// to its existing managed peer without taking ownership.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		static IntPtr n_CreateDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Ljava_lang_String_ILnet_eldarel_android_DocumentMetadata_ (IntPtr jnienv, IntPtr native__this, IntPtr native_document, IntPtr native_filename, IntPtr native_documentType, int compressionRate, IntPtr native_documentMetadata)
		{
			global::Net.Eldarel.Android.DocumentTaskManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Bitmap document = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_document, JniHandleOwnership.DoNotTransfer);
			string filename = JNIEnv.GetString (native_filename, JniHandleOwnership.DoNotTransfer);
			string documentType = JNIEnv.GetString (native_documentType, JniHandleOwnership.DoNotTransfer);
			// Metadata may be null; it is passed to the override as is.
			global::Net.Eldarel.Android.DocumentMetadata documentMetadata = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentMetadata> (native_documentMetadata, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateDocument (document, filename, documentType, compressionRate, documentMetadata));
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager']/method[@name='createDocument' and count(parameter)=5 and parameter[1][@type='android.graphics.Bitmap'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='int'] and parameter[5][@type='net.eldarel.android.DocumentMetadata']]"
		[Obsolete ("deprecated")]
		[Register ("createDocument", "(Landroid/graphics/Bitmap;Ljava/lang/String;Ljava/lang/String;ILnet/eldarel/android/DocumentMetadata;)Lbolts/Task;", "GetCreateDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Ljava_lang_String_ILnet_eldarel_android_DocumentMetadata_Handler")]
		public virtual unsafe global::Bolts.Task CreateDocument (global::Android.Graphics.Bitmap document, string filename, string documentType, int compressionRate, global::Net.Eldarel.Android.DocumentMetadata documentMetadata)
		{
			// Five-argument signature: bitmap, filename, string type, compression rate and
			// metadata, in that order.
			const string __id = "createDocument.(Landroid/graphics/Bitmap;Ljava/lang/String;Ljava/lang/String;ILnet/eldarel/android/DocumentMetadata;)Lbolts/Task;";
			var native_filename = JNIEnv.NewString (filename);
			var native_documentType = JNIEnv.NewString (documentType);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue ((document == null) ? IntPtr.Zero : ((global::Java.Lang.Object) document).Handle);
				__args [1] = new JniArgumentValue (native_filename);
				__args [2] = new JniArgumentValue (native_documentType);
				__args [3] = new JniArgumentValue (compressionRate);
				// DocumentMetadata is used through its Handle directly; a null object becomes a
				// Java null and is not freed here because the caller's peer owns it.
				__args [4] = new JniArgumentValue ((documentMetadata == null) ? IntPtr.Zero : documentMetadata.Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only the two strings made by NewString are released; the bitmap and metadata
				// handles are borrowed.
				JNIEnv.DeleteLocalRef (native_filename);
				JNIEnv.DeleteLocalRef (native_documentType);
			}
		}

		#pragma warning disable 0169

		/// <summary>
		/// Callback cache for the deprecated bitmap overload that takes a DocumentType instead of a
		/// string type.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		static Delegate cb_createDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_;
		#pragma warning restore 0169

		/// <summary>
		/// Registration hook for the three-argument bitmap overload.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		static Delegate GetCreateDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Handler ()
		{
			if (cb_createDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_ == null)
				cb_createDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_);
			return cb_createDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_;
		}

		/// <summary>
		/// Bridge for Java calls to the three-argument bitmap overload on a managed subclass.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		static IntPtr n_CreateDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_document, IntPtr native_filename, IntPtr native_documentType)
		{
			global::Net.Eldarel.Android.DocumentTaskManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Bitmap document = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_document, JniHandleOwnership.DoNotTransfer);
			string filename = JNIEnv.GetString (native_filename, JniHandleOwnership.DoNotTransfer);
			// The enum constant is wrapped as a DocumentType peer without ownership.
			global::Net.Eldarel.Android.DocumentTaskManager.DocumentType documentType = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentType> (native_documentType, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateDocument (document, filename, documentType));
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager']/method[@name='createDocument' and count(parameter)=3 and parameter[1][@type='android.graphics.Bitmap'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='net.eldarel.android.DocumentTaskManager.DocumentType']]"
		[Obsolete ("deprecated")]
		[Register ("createDocument", "(Landroid/graphics/Bitmap;Ljava/lang/String;Lnet/eldarel/android/DocumentTaskManager$DocumentType;)Lbolts/Task;", "GetCreateDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Handler")]
		public virtual unsafe global::Bolts.Task CreateDocument (global::Android.Graphics.Bitmap document, string filename, global::Net.Eldarel.Android.DocumentTaskManager.DocumentType documentType)
		{
			// This overload has no compression argument; whatever rate Java applies is decided on
			// the Java side.
			const string __id = "createDocument.(Landroid/graphics/Bitmap;Ljava/lang/String;Lnet/eldarel/android/DocumentTaskManager$DocumentType;)Lbolts/Task;";
			var native_filename = JNIEnv.NewString (filename);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// The bitmap is passed by reference; its pixels are not copied into managed
				// memory.
				__args [0] = new JniArgumentValue ((document == null) ? IntPtr.Zero : ((global::Java.Lang.Object) document).Handle);
				__args [1] = new JniArgumentValue (native_filename);
				__args [2] = new JniArgumentValue ((documentType == null) ? IntPtr.Zero : ((global::Java.Lang.Object) documentType).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only the filename string was created here, so it is the only reference deleted.
				JNIEnv.DeleteLocalRef (native_filename);
			}
		}

		#pragma warning disable 0169

		/// <summary>
		/// Callback cache for the deprecated bitmap overload with DocumentType and metadata.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		static Delegate cb_createDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Lnet_eldarel_android_DocumentMetadata_;
		#pragma warning restore 0169

		/// <summary>
		/// Registration hook for the four-argument bitmap overload with metadata.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		static Delegate GetCreateDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Lnet_eldarel_android_DocumentMetadata_Handler ()
		{
			if (cb_createDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Lnet_eldarel_android_DocumentMetadata_ == null)
				cb_createDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Lnet_eldarel_android_DocumentMetadata_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Lnet_eldarel_android_DocumentMetadata_);
			return cb_createDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Lnet_eldarel_android_DocumentMetadata_;
		}

		/// <summary>
		/// Bridge for Java calls to that four-argument overload, converting each handle to a
		/// managed value before dispatching.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		static IntPtr n_CreateDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Lnet_eldarel_android_DocumentMetadata_ (IntPtr jnienv, IntPtr native__this, IntPtr native_document, IntPtr native_filename, IntPtr native_documentType, IntPtr native_documentMetadata)
		{
			global::Net.Eldarel.Android.DocumentTaskManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Bitmap document = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_document, JniHandleOwnership.DoNotTransfer);
			string filename = JNIEnv.GetString (native_filename, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.DocumentTaskManager.DocumentType documentType = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentType> (native_documentType, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.DocumentMetadata documentMetadata = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentMetadata> (native_documentMetadata, JniHandleOwnership.DoNotTransfer);
			// The returned Task is handed back as a new local reference, which Java then owns.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateDocument (document, filename, documentType, documentMetadata));
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager']/method[@name='createDocument' and count(parameter)=4 and parameter[1][@type='android.graphics.Bitmap'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='net.eldarel.android.DocumentTaskManager.DocumentType'] and parameter[4][@type='net.eldarel.android.DocumentMetadata']]"
		[Obsolete ("deprecated")]
		[Register ("createDocument", "(Landroid/graphics/Bitmap;Ljava/lang/String;Lnet/eldarel/android/DocumentTaskManager$DocumentType;Lnet/eldarel/android/DocumentMetadata;)Lbolts/Task;", "GetCreateDocument_Landroid_graphics_Bitmap_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Lnet_eldarel_android_DocumentMetadata_Handler")]
		public virtual unsafe global::Bolts.Task CreateDocument (global::Android.Graphics.Bitmap document, string filename, global::Net.Eldarel.Android.DocumentTaskManager.DocumentType documentType, global::Net.Eldarel.Android.DocumentMetadata documentMetadata)
		{
			// Four-argument signature differing from the byte-array overload below only in the
			// first parameter type.
			const string __id = "createDocument.(Landroid/graphics/Bitmap;Ljava/lang/String;Lnet/eldarel/android/DocumentTaskManager$DocumentType;Lnet/eldarel/android/DocumentMetadata;)Lbolts/Task;";
			var native_filename = JNIEnv.NewString (filename);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((document == null) ? IntPtr.Zero : ((global::Java.Lang.Object) document).Handle);
				__args [1] = new JniArgumentValue (native_filename);
				__args [2] = new JniArgumentValue ((documentType == null) ? IntPtr.Zero : ((global::Java.Lang.Object) documentType).Handle);
				// Metadata is optional in the sense that null becomes a Java null; what Java does
				// with that is not decided here.
				__args [3] = new JniArgumentValue ((documentMetadata == null) ? IntPtr.Zero : documentMetadata.Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_filename);
			}
		}

		/// <summary>
		/// Callback cache for the byte-array createDocument overload, which is not deprecated.
		/// </summary>
		static Delegate cb_createDocument_arrayBLjava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_;
#pragma warning disable 0169
		/// <summary>
		/// Registration hook named in the byte-array overload's Register attribute.
		/// </summary>
		static Delegate GetCreateDocument_arrayBLjava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Handler ()
		{
			if (cb_createDocument_arrayBLjava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_ == null)
				cb_createDocument_arrayBLjava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateDocument_arrayBLjava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_);
			return cb_createDocument_arrayBLjava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_;
		}

		/// <summary>
		/// Bridge for Java calls to the byte-array overload. The bytes are copied into a managed
		/// array before the override runs.
		/// </summary>
		static IntPtr n_CreateDocument_arrayBLjava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_document, IntPtr native_filename, IntPtr native_documentType)
		{
			global::Net.Eldarel.Android.DocumentTaskManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetArray copies the whole Java byte array into a new managed byte[]; a null Java
			// array gives null.
			byte[] document = (byte[]) JNIEnv.GetArray (native_document, JniHandleOwnership.DoNotTransfer, typeof (byte));
			string filename = JNIEnv.GetString (native_filename, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.DocumentTaskManager.DocumentType documentType = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentType> (native_documentType, JniHandleOwnership.DoNotTransfer);
			// The override sees only the managed copy, not the Java array itself.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateDocument (document, filename, documentType));
			// Copies the managed array back into the Java array, so changes the override made to
			// the bytes are visible to the Java caller. For a 2 MB document that is one 2 MB copy
			// in each direction.
			if (document != null)
				JNIEnv.CopyArray (document, native_document);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager']/method[@name='createDocument' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='net.eldarel.android.DocumentTaskManager.DocumentType']]"
		[Register ("createDocument", "([BLjava/lang/String;Lnet/eldarel/android/DocumentTaskManager$DocumentType;)Lbolts/Task;", "GetCreateDocument_arrayBLjava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Handler")]
		public virtual unsafe global::Bolts.Task CreateDocument (byte[] document, string filename, global::Net.Eldarel.Android.DocumentTaskManager.DocumentType documentType)
		{
			// Byte-array form of createDocument, with filename and DocumentType.
			const string __id = "createDocument.([BLjava/lang/String;Lnet/eldarel/android/DocumentTaskManager$DocumentType;)Lbolts/Task;";
			// NewArray copies all managed bytes into a new Java byte[] local reference; the Java
			// side works on that copy, not on the caller's array.
			var native_document = JNIEnv.NewArray (document);
			var native_filename = JNIEnv.NewString (filename);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// The Java array reference goes as the first argument; a null document passes a
				// Java null.
				__args [0] = new JniArgumentValue (native_document);
				__args [1] = new JniArgumentValue (native_filename);
				__args [2] = new JniArgumentValue ((documentType == null) ? IntPtr.Zero : ((global::Java.Lang.Object) documentType).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Both steps are skipped for a null document, since there is no managed array to
				// receive the bytes.
				if (document != null) {
					// Copies the Java array back into the caller's array first, so any bytes the
					// Java method changed show up in the managed array, and only then frees the
					// reference.
					JNIEnv.CopyArray (native_document, document);
					JNIEnv.DeleteLocalRef (native_document);
				}
				// The filename reference is freed on every path, including a null document.
				JNIEnv.DeleteLocalRef (native_filename);
			}
		}

		/// <summary>
		/// Callback cache for the byte-array createDocument overload with metadata.
		/// </summary>
		static Delegate cb_createDocument_arrayBLjava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Lnet_eldarel_android_DocumentMetadata_;
#pragma warning disable 0169
		/// <summary>
		/// Registration hook for the four-argument byte-array overload.
		/// </summary>
		static Delegate GetCreateDocument_arrayBLjava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Lnet_eldarel_android_DocumentMetadata_Handler ()
		{
			if (cb_createDocument_arrayBLjava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Lnet_eldarel_android_DocumentMetadata_ == null)
				cb_createDocument_arrayBLjava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Lnet_eldarel_android_DocumentMetadata_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateDocument_arrayBLjava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Lnet_eldarel_android_DocumentMetadata_);
			return cb_createDocument_arrayBLjava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Lnet_eldarel_android_DocumentMetadata_;
		}

		/// <summary>
		/// Bridge for Java calls to that overload on managed subclasses; it copies the bytes in and
		/// back out around the override.
		/// </summary>
		static IntPtr n_CreateDocument_arrayBLjava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Lnet_eldarel_android_DocumentMetadata_ (IntPtr jnienv, IntPtr native__this, IntPtr native_document, IntPtr native_filename, IntPtr native_documentType, IntPtr native_documentMetadata)
		{
			global::Net.Eldarel.Android.DocumentTaskManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] document = (byte[]) JNIEnv.GetArray (native_document, JniHandleOwnership.DoNotTransfer, typeof (byte));
			string filename = JNIEnv.GetString (native_filename, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.DocumentTaskManager.DocumentType documentType = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentType> (native_documentType, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.DocumentMetadata documentMetadata = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentMetadata> (native_documentMetadata, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreateDocument (document, filename, documentType, documentMetadata));
			// The copy back to Java happens only after the override returns; an exception from the
			// override skips it.
			if (document != null)
				JNIEnv.CopyArray (document, native_document);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager']/method[@name='createDocument' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='net.eldarel.android.DocumentTaskManager.DocumentType'] and parameter[4][@type='net.eldarel.android.DocumentMetadata']]"
		[Register ("createDocument", "([BLjava/lang/String;Lnet/eldarel/android/DocumentTaskManager$DocumentType;Lnet/eldarel/android/DocumentMetadata;)Lbolts/Task;", "GetCreateDocument_arrayBLjava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Lnet_eldarel_android_DocumentMetadata_Handler")]
		public virtual unsafe global::Bolts.Task CreateDocument (byte[] document, string filename, global::Net.Eldarel.Android.DocumentTaskManager.DocumentType documentType, global::Net.Eldarel.Android.DocumentMetadata documentMetadata)
		{
			// Byte-array signature with a trailing DocumentMetadata parameter.
			const string __id = "createDocument.([BLjava/lang/String;Lnet/eldarel/android/DocumentTaskManager$DocumentType;Lnet/eldarel/android/DocumentMetadata;)Lbolts/Task;";
			// The whole buffer is copied here and again in finally, so cost grows with document
			// size.
			var native_document = JNIEnv.NewArray (document);
			var native_filename = JNIEnv.NewString (filename);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_document);
				__args [1] = new JniArgumentValue (native_filename);
				__args [2] = new JniArgumentValue ((documentType == null) ? IntPtr.Zero : ((global::Java.Lang.Object) documentType).Handle);
				// A null metadata object becomes a Java null; the caller's peer keeps ownership of
				// a non-null one.
				__args [3] = new JniArgumentValue ((documentMetadata == null) ? IntPtr.Zero : documentMetadata.Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Skipped for a null document, as in the three-argument form.
				if (document != null) {
					JNIEnv.CopyArray (native_document, document);
					JNIEnv.DeleteLocalRef (native_document);
				}
				// Freed after the array handling so the filename reference does not outlive the
				// call.
				JNIEnv.DeleteLocalRef (native_filename);
			}
		}

		/// <summary>
		/// Callback cache for createPartialDocument without metadata.
		/// </summary>
		static Delegate cb_createPartialDocument_arrayBLjava_lang_String_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_;
#pragma warning disable 0169
		/// <summary>
		/// Registration hook named in the four-argument createPartialDocument's Register attribute.
		/// </summary>
		static Delegate GetCreatePartialDocument_arrayBLjava_lang_String_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Handler ()
		{
			if (cb_createPartialDocument_arrayBLjava_lang_String_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_ == null)
				cb_createPartialDocument_arrayBLjava_lang_String_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_CreatePartialDocument_arrayBLjava_lang_String_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_);
			return cb_createPartialDocument_arrayBLjava_lang_String_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_;
		}

		/// <summary>
		/// Bridge for Java calls to createPartialDocument. Both contentType and filename arrive as
		/// Java strings and are copied to managed strings.
		/// </summary>
		static IntPtr n_CreatePartialDocument_arrayBLjava_lang_String_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_document, IntPtr native_contentType, IntPtr native_filename, IntPtr native_documentType)
		{
			global::Net.Eldarel.Android.DocumentTaskManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] document = (byte[]) JNIEnv.GetArray (native_document, JniHandleOwnership.DoNotTransfer, typeof (byte));
			string contentType = JNIEnv.GetString (native_contentType, JniHandleOwnership.DoNotTransfer);
			string filename = JNIEnv.GetString (native_filename, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.DocumentTaskManager.DocumentType documentType = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentType> (native_documentType, JniHandleOwnership.DoNotTransfer);
			// Arguments keep Java's order: bytes, content type, filename, type. Swapping the two
			// strings compiles but sends wrong values.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreatePartialDocument (document, contentType, filename, documentType));
			// Writes the override's byte changes back into the Java caller's array.
			if (document != null)
				JNIEnv.CopyArray (document, native_document);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager']/method[@name='createPartialDocument' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='net.eldarel.android.DocumentTaskManager.DocumentType']]"
		[Register ("createPartialDocument", "([BLjava/lang/String;Ljava/lang/String;Lnet/eldarel/android/DocumentTaskManager$DocumentType;)Lbolts/Task;", "GetCreatePartialDocument_arrayBLjava_lang_String_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Handler")]
		public virtual unsafe global::Bolts.Task CreatePartialDocument (byte[] document, string contentType, string filename, global::Net.Eldarel.Android.DocumentTaskManager.DocumentType documentType)
		{
			// The content type and filename are both strings, so the compiler cannot catch them
			// being passed in swapped order.
			const string __id = "createPartialDocument.([BLjava/lang/String;Ljava/lang/String;Lnet/eldarel/android/DocumentTaskManager$DocumentType;)Lbolts/Task;";
			// Three temporary references are created before the try; each is released in finally.
			var native_document = JNIEnv.NewArray (document);
			var native_contentType = JNIEnv.NewString (contentType);
			var native_filename = JNIEnv.NewString (filename);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_document);
				__args [1] = new JniArgumentValue (native_contentType);
				__args [2] = new JniArgumentValue (native_filename);
				// The type is passed as a borrowed handle, so it is not in the cleanup list.
				__args [3] = new JniArgumentValue ((documentType == null) ? IntPtr.Zero : ((global::Java.Lang.Object) documentType).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Copy-back and delete only when a managed array exists to receive the bytes.
				if (document != null) {
					JNIEnv.CopyArray (native_document, document);
					JNIEnv.DeleteLocalRef (native_document);
				}
				// Both strings are freed in finally; a null string gave a zero handle here.
				JNIEnv.DeleteLocalRef (native_contentType);
				JNIEnv.DeleteLocalRef (native_filename);
			}
		}

		/// <summary>
		/// Callback cache for createPartialDocument with metadata.
		/// </summary>
		static Delegate cb_createPartialDocument_arrayBLjava_lang_String_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Lnet_eldarel_android_DocumentMetadata_;
#pragma warning disable 0169
		/// <summary>
		/// Registration hook for the five-argument createPartialDocument.
		/// </summary>
		static Delegate GetCreatePartialDocument_arrayBLjava_lang_String_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Lnet_eldarel_android_DocumentMetadata_Handler ()
		{
			if (cb_createPartialDocument_arrayBLjava_lang_String_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Lnet_eldarel_android_DocumentMetadata_ == null)
				cb_createPartialDocument_arrayBLjava_lang_String_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Lnet_eldarel_android_DocumentMetadata_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_CreatePartialDocument_arrayBLjava_lang_String_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Lnet_eldarel_android_DocumentMetadata_);
			return cb_createPartialDocument_arrayBLjava_lang_String_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Lnet_eldarel_android_DocumentMetadata_;
		}

		/// <summary>
		/// Bridge for Java calls to the five-argument createPartialDocument on managed subclasses.
		/// </summary>
		static IntPtr n_CreatePartialDocument_arrayBLjava_lang_String_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Lnet_eldarel_android_DocumentMetadata_ (IntPtr jnienv, IntPtr native__this, IntPtr native_document, IntPtr native_contentType, IntPtr native_filename, IntPtr native_documentType, IntPtr native_documentMetadata)
		{
			global::Net.Eldarel.Android.DocumentTaskManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] document = (byte[]) JNIEnv.GetArray (native_document, JniHandleOwnership.DoNotTransfer, typeof (byte));
			string contentType = JNIEnv.GetString (native_contentType, JniHandleOwnership.DoNotTransfer);
			string filename = JNIEnv.GetString (native_filename, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.DocumentTaskManager.DocumentType documentType = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentType> (native_documentType, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.DocumentMetadata documentMetadata = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentMetadata> (native_documentMetadata, JniHandleOwnership.DoNotTransfer);
			// The override receives all five converted arguments; its Task goes back to Java as a
			// new local reference.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.CreatePartialDocument (document, contentType, filename, documentType, documentMetadata));
			if (document != null)
				JNIEnv.CopyArray (document, native_document);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager']/method[@name='createPartialDocument' and count(parameter)=5 and parameter[1][@type='byte[]'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='net.eldarel.android.DocumentTaskManager.DocumentType'] and parameter[5][@type='net.eldarel.android.DocumentMetadata']]"
		[Register ("createPartialDocument", "([BLjava/lang/String;Ljava/lang/String;Lnet/eldarel/android/DocumentTaskManager$DocumentType;Lnet/eldarel/android/DocumentMetadata;)Lbolts/Task;", "GetCreatePartialDocument_arrayBLjava_lang_String_Ljava_lang_String_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Lnet_eldarel_android_DocumentMetadata_Handler")]
		public virtual unsafe global::Bolts.Task CreatePartialDocument (byte[] document, string contentType, string filename, global::Net.Eldarel.Android.DocumentTaskManager.DocumentType documentType, global::Net.Eldarel.Android.DocumentMetadata documentMetadata)
		{
			// Signature adds DocumentMetadata after the DocumentType parameter.
			const string __id = "createPartialDocument.([BLjava/lang/String;Ljava/lang/String;Lnet/eldarel/android/DocumentTaskManager$DocumentType;Lnet/eldarel/android/DocumentMetadata;)Lbolts/Task;";
			var native_document = JNIEnv.NewArray (document);
			var native_contentType = JNIEnv.NewString (contentType);
			var native_filename = JNIEnv.NewString (filename);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (native_document);
				__args [1] = new JniArgumentValue (native_contentType);
				__args [2] = new JniArgumentValue (native_filename);
				__args [3] = new JniArgumentValue ((documentType == null) ? IntPtr.Zero : ((global::Java.Lang.Object) documentType).Handle);
				// Metadata is passed through its own Handle; null becomes a Java null.
				__args [4] = new JniArgumentValue ((documentMetadata == null) ? IntPtr.Zero : documentMetadata.Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Same copy-back rule as the other byte-array methods: the Java array's final
				// contents overwrite the caller's array.
				if (document != null) {
					JNIEnv.CopyArray (native_document, document);
					JNIEnv.DeleteLocalRef (native_document);
				}
				// The three references created above are all released, so the method leaves no
				// local references behind.
				JNIEnv.DeleteLocalRef (native_contentType);
				JNIEnv.DeleteLocalRef (native_filename);
			}
		}

		#pragma warning disable 0169

		/// <summary>
		/// Callback cache for deleteDocument, which takes only a document ID string.
		/// </summary>
		static Delegate cb_deleteDocument_Ljava_lang_String_;
		#pragma warning restore 0169

		/// <summary>
		/// Registration hook named in DeleteDocument's Register attribute.
		/// </summary>
		static Delegate GetDeleteDocument_Ljava_lang_String_Handler ()
		{
			if (cb_deleteDocument_Ljava_lang_String_ == null)
				cb_deleteDocument_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_DeleteDocument_Ljava_lang_String_);
			return cb_deleteDocument_Ljava_lang_String_;
		}

		/// <summary>
		/// Bridge for Java calls to deleteDocument; the ID string is copied to managed form before
		/// dispatch.
		/// </summary>
		static IntPtr n_DeleteDocument_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_documentId)
		{
			global::Net.Eldarel.Android.DocumentTaskManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string documentId = JNIEnv.GetString (native_documentId, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.DeleteDocument (documentId));
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager']/method[@name='deleteDocument' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("deleteDocument", "(Ljava/lang/String;)Lbolts/Task;", "GetDeleteDocument_Ljava_lang_String_Handler")]
		public virtual unsafe global::Bolts.Task DeleteDocument (string documentId)
		{
			// The ID is passed as a Java string; any format rules for it are checked only by the
			// Java method.
			const string __id = "deleteDocument.(Ljava/lang/String;)Lbolts/Task;";
			// A null ID becomes a Java null rather than raising an exception here.
			var native_documentId = JNIEnv.NewString (documentId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_documentId);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Freed even if the Java call throws.
				JNIEnv.DeleteLocalRef (native_documentId);
			}
		}

		#pragma warning disable 0169

		/// <summary>
		/// Callback cache for deletePartialDocumentAndParents.
		/// </summary>
		static Delegate cb_deletePartialDocumentAndParents_Ljava_lang_String_;
		#pragma warning restore 0169

		/// <summary>
		/// Registration hook named in DeletePartialDocumentAndParents's Register attribute.
		/// </summary>
		static Delegate GetDeletePartialDocumentAndParents_Ljava_lang_String_Handler ()
		{
			if (cb_deletePartialDocumentAndParents_Ljava_lang_String_ == null)
				cb_deletePartialDocumentAndParents_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_DeletePartialDocumentAndParents_Ljava_lang_String_);
			return cb_deletePartialDocumentAndParents_Ljava_lang_String_;
		}

		/// <summary>
		/// Bridge for Java calls to deletePartialDocumentAndParents on managed subclasses.
		/// </summary>
		static IntPtr n_DeletePartialDocumentAndParents_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_documentId)
		{
			global::Net.Eldarel.Android.DocumentTaskManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string documentId = JNIEnv.GetString (native_documentId, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.DeletePartialDocumentAndParents (documentId));
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager']/method[@name='deletePartialDocumentAndParents' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("deletePartialDocumentAndParents", "(Ljava/lang/String;)Lbolts/Task;", "GetDeletePartialDocumentAndParents_Ljava_lang_String_Handler")]
		public virtual unsafe global::Bolts.Task DeletePartialDocumentAndParents (string documentId)
		{
			// Same shape as DeleteDocument: one string ID in, one Task out; the difference lies
			// entirely in the Java method.
			const string __id = "deletePartialDocumentAndParents.(Ljava/lang/String;)Lbolts/Task;";
			var native_documentId = JNIEnv.NewString (documentId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_documentId);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The only reference created by this method is the ID string.
				JNIEnv.DeleteLocalRef (native_documentId);
			}
		}

		/// <summary>
		/// Callback cache for the protected parser of extraction candidates.
		/// </summary>
		static Delegate cb_extractionCandidatesFromApiResponse_Lorg_json_JSONObject_;
#pragma warning disable 0169
		/// <summary>
		/// Registration hook named in ExtractionCandidatesFromApiResponse's Register attribute.
		/// </summary>
		static Delegate GetExtractionCandidatesFromApiResponse_Lorg_json_JSONObject_Handler ()
		{
			if (cb_extractionCandidatesFromApiResponse_Lorg_json_JSONObject_ == null)
				cb_extractionCandidatesFromApiResponse_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_ExtractionCandidatesFromApiResponse_Lorg_json_JSONObject_);
			return cb_extractionCandidatesFromApiResponse_Lorg_json_JSONObject_;
		}

		/// <summary>
		/// Lets Java code that parses candidates reach a managed override of this protected method.
		/// </summary>
		static IntPtr n_ExtractionCandidatesFromApiResponse_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_responseData)
		{
			global::Net.Eldarel.Android.DocumentTaskManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.Json.JSONObject responseData = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_responseData, JniHandleOwnership.DoNotTransfer);
			// Converts the override's managed dictionary into a Java map local reference for the
			// Java caller; a null dictionary becomes a Java null.
			IntPtr __ret = global::Android.Runtime.JavaDictionary<string, global::System.Collections.Generic.IList<global::Net.Eldarel.Android.Models.Extraction>>.ToLocalJniHandle (__this.ExtractionCandidatesFromApiResponse (responseData));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager']/method[@name='extractionCandidatesFromApiResponse' and count(parameter)=1 and parameter[1][@type='org.json.JSONObject']]"
		[Register ("extractionCandidatesFromApiResponse", "(Lorg/json/JSONObject;)Ljava/util/HashMap;", "GetExtractionCandidatesFromApiResponse_Lorg_json_JSONObject_Handler")]
		protected virtual unsafe global::System.Collections.Generic.IDictionary<string, global::System.Collections.Generic.IList<global::Net.Eldarel.Android.Models.Extraction>> ExtractionCandidatesFromApiResponse (global::Org.Json.JSONObject responseData)
		{
			// Protected and virtual, so a subclass can change how candidate lists are read from a
			// JSON response. The Java method returns a HashMap from string keys to lists of
			// Extraction.
			const string __id = "extractionCandidatesFromApiResponse.(Lorg/json/JSONObject;)Ljava/util/HashMap;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The JSONObject is borrowed from the caller and not freed here.
				__args [0] = new JniArgumentValue ((responseData == null) ? IntPtr.Zero : ((global::Java.Lang.Object) responseData).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned Java map as a managed IDictionary without copying it, taking
				// over the local reference.
				return global::Android.Runtime.JavaDictionary<string, global::System.Collections.Generic.IList<global::Net.Eldarel.Android.Models.Extraction>>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for the protected single-extraction parser.
		/// </summary>
		static Delegate cb_extractionFromApiResponse_Lorg_json_JSONObject_;
#pragma warning disable 0169
		/// <summary>
		/// Registration hook named in ExtractionFromApiResponse's Register attribute.
		/// </summary>
		static Delegate GetExtractionFromApiResponse_Lorg_json_JSONObject_Handler ()
		{
			if (cb_extractionFromApiResponse_Lorg_json_JSONObject_ == null)
				cb_extractionFromApiResponse_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_ExtractionFromApiResponse_Lorg_json_JSONObject_);
			return cb_extractionFromApiResponse_Lorg_json_JSONObject_;
		}

		/// <summary>
		/// Bridge for Java calls to extractionFromApiResponse on a managed subclass.
		/// </summary>
		static IntPtr n_ExtractionFromApiResponse_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_responseData)
		{
			global::Net.Eldarel.Android.DocumentTaskManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Org.Json.JSONObject responseData = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_responseData, JniHandleOwnership.DoNotTransfer);
			// The Extraction returned by the override goes back to Java as a new local reference.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ExtractionFromApiResponse (responseData));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager']/method[@name='extractionFromApiResponse' and count(parameter)=1 and parameter[1][@type='org.json.JSONObject']]"
		[Register ("extractionFromApiResponse", "(Lorg/json/JSONObject;)Lnet/eldarel/android/models/Extraction;", "GetExtractionFromApiResponse_Lorg_json_JSONObject_Handler")]
		protected virtual unsafe global::Net.Eldarel.Android.Models.Extraction ExtractionFromApiResponse (global::Org.Json.JSONObject responseData)
		{
			// Protected and virtual: turns one JSON object into one Extraction. Unlike most
			// methods here it returns the model directly, not a Task.
			const string __id = "extractionFromApiResponse.(Lorg/json/JSONObject;)Lnet/eldarel/android/models/Extraction;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((responseData == null) ? IntPtr.Zero : ((global::Java.Lang.Object) responseData).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The wrapper takes over the returned local reference; a null result stays null.
				return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Models.Extraction> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for getAllExtractions.
		/// </summary>
		static Delegate cb_getAllExtractions_Lnet_eldarel_android_models_Document_;
#pragma warning disable 0169
		/// <summary>
		/// Registration hook named in GetAllExtractions's Register attribute.
		/// </summary>
		static Delegate GetGetAllExtractions_Lnet_eldarel_android_models_Document_Handler ()
		{
			if (cb_getAllExtractions_Lnet_eldarel_android_models_Document_ == null)
				cb_getAllExtractions_Lnet_eldarel_android_models_Document_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetAllExtractions_Lnet_eldarel_android_models_Document_);
			return cb_getAllExtractions_Lnet_eldarel_android_models_Document_;
		}

		/// <summary>
		/// Bridge for Java calls to getAllExtractions on a managed subclass.
		/// </summary>
		static IntPtr n_GetAllExtractions_Lnet_eldarel_android_models_Document_ (IntPtr jnienv, IntPtr native__this, IntPtr native_document)
		{
			global::Net.Eldarel.Android.DocumentTaskManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Models.Document document = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Models.Document> (native_document, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetAllExtractions (document));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager']/method[@name='getAllExtractions' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.models.Document']]"
		[Register ("getAllExtractions", "(Lnet/eldarel/android/models/Document;)Lbolts/Task;", "GetGetAllExtractions_Lnet_eldarel_android_models_Document_Handler")]
		public virtual unsafe global::Bolts.Task GetAllExtractions (global::Net.Eldarel.Android.Models.Document document)
		{
			// Non-deprecated method taking the Document model; the deprecated GetExtractions below
			// has the same parameter and return types.
			const string __id = "getAllExtractions.(Lnet/eldarel/android/models/Document;)Lbolts/Task;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The Document is passed by handle; no conversion of its fields happens here.
				__args [0] = new JniArgumentValue ((document == null) ? IntPtr.Zero : ((global::Java.Lang.Object) document).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for the Uri overload of getDocument.
		/// </summary>
		static Delegate cb_getDocument_Landroid_net_Uri_;
#pragma warning disable 0169
		/// <summary>
		/// Registration hook for the Uri overload.
		/// </summary>
		static Delegate GetGetDocument_Landroid_net_Uri_Handler ()
		{
			if (cb_getDocument_Landroid_net_Uri_ == null)
				cb_getDocument_Landroid_net_Uri_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetDocument_Landroid_net_Uri_);
			return cb_getDocument_Landroid_net_Uri_;
		}

		/// <summary>
		/// Bridge for Java calls to getDocument(Uri) on a managed subclass.
		/// </summary>
		static IntPtr n_GetDocument_Landroid_net_Uri_ (IntPtr jnienv, IntPtr native__this, IntPtr native_documentUri)
		{
			global::Net.Eldarel.Android.DocumentTaskManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Net.Uri documentUri = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_documentUri, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetDocument (documentUri));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager']/method[@name='getDocument' and count(parameter)=1 and parameter[1][@type='android.net.Uri']]"
		[Register ("getDocument", "(Landroid/net/Uri;)Lbolts/Task;", "GetGetDocument_Landroid_net_Uri_Handler")]
		public virtual unsafe global::Bolts.Task GetDocument (global::Android.Net.Uri documentUri)
		{
			// The Uri overload; the string overload below takes a document ID. The two differ only
			// in JNI signature, which is why their __id keys differ.
			const string __id = "getDocument.(Landroid/net/Uri;)Lbolts/Task;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// An Android.Net.Uri is already a Java object, so its handle is passed directly
				// with no temporary reference.
				__args [0] = new JniArgumentValue ((documentUri == null) ? IntPtr.Zero : ((global::Java.Lang.Object) documentUri).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for the string overload of getDocument.
		/// </summary>
		static Delegate cb_getDocument_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Registration hook for the string overload.
		/// </summary>
		static Delegate GetGetDocument_Ljava_lang_String_Handler ()
		{
			if (cb_getDocument_Ljava_lang_String_ == null)
				cb_getDocument_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetDocument_Ljava_lang_String_);
			return cb_getDocument_Ljava_lang_String_;
		}

		/// <summary>
		/// Bridge for Java calls to getDocument(String) on a managed subclass.
		/// </summary>
		static IntPtr n_GetDocument_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_documentId)
		{
			global::Net.Eldarel.Android.DocumentTaskManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string documentId = JNIEnv.GetString (native_documentId, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetDocument (documentId));
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager']/method[@name='getDocument' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getDocument", "(Ljava/lang/String;)Lbolts/Task;", "GetGetDocument_Ljava_lang_String_Handler")]
		public virtual unsafe global::Bolts.Task GetDocument (string documentId)
		{
			// String overload: needs a temporary Java string, unlike the Uri overload.
			const string __id = "getDocument.(Ljava/lang/String;)Lbolts/Task;";
			// Created before the try so the finally block always has a value to delete.
			var native_documentId = JNIEnv.NewString (documentId);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_documentId);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Released whether or not the call throws.
				JNIEnv.DeleteLocalRef (native_documentId);
			}
		}

		#pragma warning disable 0169

		/// <summary>
		/// Callback cache for the deprecated getExtractions.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		static Delegate cb_getExtractions_Lnet_eldarel_android_models_Document_;
		#pragma warning restore 0169

		/// <summary>
		/// Registration hook for the deprecated getExtractions.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		static Delegate GetGetExtractions_Lnet_eldarel_android_models_Document_Handler ()
		{
			if (cb_getExtractions_Lnet_eldarel_android_models_Document_ == null)
				cb_getExtractions_Lnet_eldarel_android_models_Document_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetExtractions_Lnet_eldarel_android_models_Document_);
			return cb_getExtractions_Lnet_eldarel_android_models_Document_;
		}

		/// <summary>
		/// Bridge for Java calls to getExtractions on a managed subclass.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		static IntPtr n_GetExtractions_Lnet_eldarel_android_models_Document_ (IntPtr jnienv, IntPtr native__this, IntPtr native_document)
		{
			global::Net.Eldarel.Android.DocumentTaskManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Models.Document document = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Models.Document> (native_document, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetExtractions (document));
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager']/method[@name='getExtractions' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.models.Document']]"
		[Obsolete ("deprecated")]
		[Register ("getExtractions", "(Lnet/eldarel/android/models/Document;)Lbolts/Task;", "GetGetExtractions_Lnet_eldarel_android_models_Document_Handler")]
		public virtual unsafe global::Bolts.Task GetExtractions (global::Net.Eldarel.Android.Models.Document document)
		{
			// Marked Obsolete, so callers get a compiler warning; GetAllExtractions takes the same
			// Document argument.
			const string __id = "getExtractions.(Lnet/eldarel/android/models/Document;)Lbolts/Task;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((document == null) ? IntPtr.Zero : ((global::Java.Lang.Object) document).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for getLayout.
		/// </summary>
		static Delegate cb_getLayout_Lnet_eldarel_android_models_Document_;
#pragma warning disable 0169
		/// <summary>
		/// Registration hook named in GetLayout's Register attribute.
		/// </summary>
		static Delegate GetGetLayout_Lnet_eldarel_android_models_Document_Handler ()
		{
			if (cb_getLayout_Lnet_eldarel_android_models_Document_ == null)
				cb_getLayout_Lnet_eldarel_android_models_Document_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetLayout_Lnet_eldarel_android_models_Document_);
			return cb_getLayout_Lnet_eldarel_android_models_Document_;
		}

		/// <summary>
		/// Bridge for Java calls to getLayout on a managed subclass.
		/// </summary>
		static IntPtr n_GetLayout_Lnet_eldarel_android_models_Document_ (IntPtr jnienv, IntPtr native__this, IntPtr native_document)
		{
			global::Net.Eldarel.Android.DocumentTaskManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Models.Document document = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Models.Document> (native_document, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetLayout (document));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager']/method[@name='getLayout' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.models.Document']]"
		[Register ("getLayout", "(Lnet/eldarel/android/models/Document;)Lbolts/Task;", "GetGetLayout_Lnet_eldarel_android_models_Document_Handler")]
		public virtual unsafe global::Bolts.Task GetLayout (global::Net.Eldarel.Android.Models.Document document)
		{
			// Takes the Document model and returns a Task; what the Task yields is fixed by the
			// Java method.
			const string __id = "getLayout.(Lnet/eldarel/android/models/Document;)Lbolts/Task;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((document == null) ? IntPtr.Zero : ((global::Java.Lang.Object) document).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		#pragma warning disable 0169

		/// <summary>
		/// Callback cache for pollDocument.
		/// </summary>
		static Delegate cb_pollDocument_Lnet_eldarel_android_models_Document_;
		#pragma warning restore 0169

		/// <summary>
		/// Registration hook named in PollDocument's Register attribute.
		/// </summary>
		static Delegate GetPollDocument_Lnet_eldarel_android_models_Document_Handler ()
		{
			if (cb_pollDocument_Lnet_eldarel_android_models_Document_ == null)
				cb_pollDocument_Lnet_eldarel_android_models_Document_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_PollDocument_Lnet_eldarel_android_models_Document_);
			return cb_pollDocument_Lnet_eldarel_android_models_Document_;
		}

		/// <summary>
		/// Bridge for Java calls to pollDocument on a managed subclass.
		/// </summary>
		static IntPtr n_PollDocument_Lnet_eldarel_android_models_Document_ (IntPtr jnienv, IntPtr native__this, IntPtr native_document)
		{
			global::Net.Eldarel.Android.DocumentTaskManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Models.Document document = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Models.Document> (native_document, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.PollDocument (document));
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager']/method[@name='pollDocument' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.models.Document']]"
		[Register ("pollDocument", "(Lnet/eldarel/android/models/Document;)Lbolts/Task;", "GetPollDocument_Lnet_eldarel_android_models_Document_Handler")]
		public virtual unsafe global::Bolts.Task PollDocument (global::Net.Eldarel.Android.Models.Document document)
		{
			// Takes the same Document model as CancelDocumentPolling and returns a Task to chain
			// on.
			const string __id = "pollDocument.(Lnet/eldarel/android/models/Document;)Lbolts/Task;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The document handle is borrowed; it stays owned by the caller's peer.
				__args [0] = new JniArgumentValue ((document == null) ? IntPtr.Zero : ((global::Java.Lang.Object) document).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		#pragma warning disable 0169

		/// <summary>
		/// Callback cache for reportDocument.
		/// </summary>
		static Delegate cb_reportDocument_Lnet_eldarel_android_models_Document_Ljava_lang_String_Ljava_lang_String_;
		#pragma warning restore 0169

		/// <summary>
		/// Registration hook named in ReportDocument's Register attribute.
		/// </summary>
		static Delegate GetReportDocument_Lnet_eldarel_android_models_Document_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_reportDocument_Lnet_eldarel_android_models_Document_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_reportDocument_Lnet_eldarel_android_models_Document_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_ReportDocument_Lnet_eldarel_android_models_Document_Ljava_lang_String_Ljava_lang_String_);
			return cb_reportDocument_Lnet_eldarel_android_models_Document_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Bridge for Java calls to reportDocument; both text arguments are copied to managed
		/// strings.
		/// </summary>
		static IntPtr n_ReportDocument_Lnet_eldarel_android_models_Document_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_document, IntPtr native_summary, IntPtr native_description)
		{
			global::Net.Eldarel.Android.DocumentTaskManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Models.Document document = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Models.Document> (native_document, JniHandleOwnership.DoNotTransfer);
			string summary = JNIEnv.GetString (native_summary, JniHandleOwnership.DoNotTransfer);
			string description = JNIEnv.GetString (native_description, JniHandleOwnership.DoNotTransfer);
			// The override's Task is returned to Java as a new local reference.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.ReportDocument (document, summary, description));
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager']/method[@name='reportDocument' and count(parameter)=3 and parameter[1][@type='net.eldarel.android.models.Document'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[Register ("reportDocument", "(Lnet/eldarel/android/models/Document;Ljava/lang/String;Ljava/lang/String;)Lbolts/Task;", "GetReportDocument_Lnet_eldarel_android_models_Document_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe global::Bolts.Task ReportDocument (global::Net.Eldarel.Android.Models.Document document, string summary, string description)
		{
			// Takes a document plus two strings; summary and description share a type, so the
			// compiler cannot catch them being swapped.
			const string __id = "reportDocument.(Lnet/eldarel/android/models/Document;Ljava/lang/String;Ljava/lang/String;)Lbolts/Task;";
			// Both strings are created before the try and released in finally; a null string
			// becomes a Java null.
			var native_summary = JNIEnv.NewString (summary);
			var native_description = JNIEnv.NewString (description);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((document == null) ? IntPtr.Zero : ((global::Java.Lang.Object) document).Handle);
				__args [1] = new JniArgumentValue (native_summary);
				__args [2] = new JniArgumentValue (native_description);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_summary);
				// Both temporary strings are freed on every path.
				JNIEnv.DeleteLocalRef (native_description);
			}
		}

		#pragma warning disable 0169

		/// <summary>
		/// Callback cache for sendFeedbackForExtractions.
		/// </summary>
		static Delegate cb_sendFeedbackForExtractions_Lnet_eldarel_android_models_Document_Ljava_util_Map_;
		#pragma warning restore 0169

		/// <summary>
		/// Registration hook named in SendFeedbackForExtractions's Register attribute.
		/// </summary>
		static Delegate GetSendFeedbackForExtractions_Lnet_eldarel_android_models_Document_Ljava_util_Map_Handler ()
		{
			if (cb_sendFeedbackForExtractions_Lnet_eldarel_android_models_Document_Ljava_util_Map_ == null)
				cb_sendFeedbackForExtractions_Lnet_eldarel_android_models_Document_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_SendFeedbackForExtractions_Lnet_eldarel_android_models_Document_Ljava_util_Map_);
			return cb_sendFeedbackForExtractions_Lnet_eldarel_android_models_Document_Ljava_util_Map_;
		}

		/// <summary>
		/// Bridge for Java calls to sendFeedbackForExtractions on a managed subclass.
		/// </summary>
		static IntPtr n_SendFeedbackForExtractions_Lnet_eldarel_android_models_Document_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_document, IntPtr native_extractions)
		{
			global::Net.Eldarel.Android.DocumentTaskManager __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Net.Eldarel.Android.Models.Document document = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Models.Document> (native_document, JniHandleOwnership.DoNotTransfer);
			// Presents the Java map as a managed dictionary from string to SpecificExtraction
			// without copying it first.
			global::System.Collections.Generic.IDictionary<string, global::Net.Eldarel.Android.Models.SpecificExtraction> extractions = global::Android.Runtime.JavaDictionary<string, global::Net.Eldarel.Android.Models.SpecificExtraction>.FromJniHandle (native_extractions, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SendFeedbackForExtractions (document, extractions));
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager']/method[@name='sendFeedbackForExtractions' and count(parameter)=2 and parameter[1][@type='net.eldarel.android.models.Document'] and parameter[2][@type='java.util.Map&lt;java.lang.String, net.eldarel.android.models.SpecificExtraction&gt;']]"
		[Register ("sendFeedbackForExtractions", "(Lnet/eldarel/android/models/Document;Ljava/util/Map;)Lbolts/Task;", "GetSendFeedbackForExtractions_Lnet_eldarel_android_models_Document_Ljava_util_Map_Handler")]
		public virtual unsafe global::Bolts.Task SendFeedbackForExtractions (global::Net.Eldarel.Android.Models.Document document, global::System.Collections.Generic.IDictionary<string, global::Net.Eldarel.Android.Models.SpecificExtraction> extractions)
		{
			// Sends one map of named SpecificExtraction values for a document; the keys are passed
			// through unchanged.
			const string __id = "sendFeedbackForExtractions.(Lnet/eldarel/android/models/Document;Ljava/util/Map;)Lbolts/Task;";
			// Converts the managed dictionary to a Java map local reference, which this method
			// owns; null becomes a Java null.
			var native_extractions = global::Android.Runtime.JavaDictionary<string, global::Net.Eldarel.Android.Models.SpecificExtraction>.ToLocalJniHandle (extractions);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((document == null) ? IntPtr.Zero : ((global::Java.Lang.Object) document).Handle);
				__args [1] = new JniArgumentValue (native_extractions);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The map reference made above is released even if the Java call throws.
				JNIEnv.DeleteLocalRef (native_extractions);
			}
		}

		/// <summary>
		/// Per-class cache of JNI method and field IDs keyed by the __id strings, plus the class
		/// handle behind class_ref. The class name must match the Java class exactly or every call
		/// through it fails.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/DocumentTaskManager", typeof (DocumentTaskManager));

		/// <summary>
		///  Enum of document types.
		/// </summary>
		// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager.DocumentType']"
		[global::Android.Runtime.Register ("net/eldarel/android/DocumentTaskManager$DocumentType", DoNotGenerateAcw=true)]
		public sealed class DocumentType : global::Java.Lang.Enum {

			/// <summary><para>Documents that show an exact statement of transactions on a bank account.</para></summary>
			// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager.DocumentType']/field[@name='BANK_STATEMENT']"
			[Register ("BANK_STATEMENT")]
			public static global::Net.Eldarel.Android.DocumentTaskManager.DocumentType BankStatement {
				// Every read looks up the Java enum constant over JNI; nothing is cached on the
				// managed side, so store the value if it is read in a tight loop.
				get {
					// Field name plus its JNI type descriptor; the descriptor uses $ because
					// DocumentType is a nested Java class.
					const string __id = "BANK_STATEMENT.Lnet/eldarel/android/DocumentTaskManager$DocumentType;";
					// Returns a local reference to the enum constant.
					var __v = _members.StaticFields.GetObjectValue (__id);
					// The wrapper takes over that local reference and releases it after binding.
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary><para>Documents that show a legal agreement, e.g. work certificates</para></summary>
			// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager.DocumentType']/field[@name='CONTRACT']"
			[Register ("CONTRACT")]
			public static global::Net.Eldarel.Android.DocumentTaskManager.DocumentType Contract {
				// Same lookup pattern as BankStatement, keyed by CONTRACT.
				get {
					const string __id = "CONTRACT.Lnet/eldarel/android/DocumentTaskManager$DocumentType;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary><para>Documents that show a formal request for payment.</para></summary>
			// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager.DocumentType']/field[@name='INVOICE']"
			[Register ("INVOICE")]
			public static global::Net.Eldarel.Android.DocumentTaskManager.DocumentType Invoice {
				// Fetched from the Java INVOICE constant on each access.
				get {
					const string __id = "INVOICE.Lnet/eldarel/android/DocumentTaskManager$DocumentType;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary><para>Documents that are not suitable for one of the above types above.</para></summary>
			// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager.DocumentType']/field[@name='OTHER']"
			[Register ("OTHER")]
			public static global::Net.Eldarel.Android.DocumentTaskManager.DocumentType Other {
				// Fetched from the Java OTHER constant on each access.
				get {
					const string __id = "OTHER.Lnet/eldarel/android/DocumentTaskManager$DocumentType;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary><para>Documents that show a receipt / proof of purchase.</para></summary>
			// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager.DocumentType']/field[@name='RECEIPT']"
			[Register ("RECEIPT")]
			public static global::Net.Eldarel.Android.DocumentTaskManager.DocumentType Receipt {
				// Fetched from the Java RECEIPT constant on each access.
				get {
					const string __id = "RECEIPT.Lnet/eldarel/android/DocumentTaskManager$DocumentType;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary><para>Documents that show contact details, notification of legal consequences</para></summary>
			// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager.DocumentType']/field[@name='REMINDER']"
			[Register ("REMINDER")]
			public static global::Net.Eldarel.Android.DocumentTaskManager.DocumentType Reminder {
				// Fetched from the Java REMINDER constant on each access.
				get {
					const string __id = "REMINDER.Lnet/eldarel/android/DocumentTaskManager$DocumentType;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary><para>Documents that show a payment information, e.g. payment with a QR code</para></summary>
			// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager.DocumentType']/field[@name='REMITTANCE_SLIP']"
			[Register ("REMITTANCE_SLIP")]
			public static global::Net.Eldarel.Android.DocumentTaskManager.DocumentType RemittanceSlip {
				// Fetched from the Java REMITTANCE_SLIP constant on each access.
				get {
					const string __id = "REMITTANCE_SLIP.Lnet/eldarel/android/DocumentTaskManager$DocumentType;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary><para>Documents that show a report of business travel costs, travel expenses and accommodation costs</para></summary>
			// Metadata.xml XPath field reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager.DocumentType']/field[@name='TRAVEL_EXPENSE_REPORT']"
			[Register ("TRAVEL_EXPENSE_REPORT")]
			public static global::Net.Eldarel.Android.DocumentTaskManager.DocumentType TravelExpenseReport {
				// Fetched from the Java TRAVEL_EXPENSE_REPORT constant on each access.
				get {
					const string __id = "TRAVEL_EXPENSE_REPORT.Lnet/eldarel/android/DocumentTaskManager$DocumentType;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentType> (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
			/// <summary>
			/// Hides the inherited class_ref with the enum's own Java class handle.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Gives the base type the enum's own member cache instead of the outer class's.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Class handle that, with ThresholdType, steers invoke helpers between virtual and
			/// nonvirtual calls.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type compared against the instance's runtime type during dispatch.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal because Java enum constants cannot be created from outside; instances come
			/// only from the runtime wrapping existing constants.
			/// </summary>
			internal DocumentType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Read-only property over the Java getter getApiDoctypeHint; there is no setter.
			/// </summary>
			public unsafe string ApiDoctypeHint {
				// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager.DocumentType']/method[@name='getApiDoctypeHint' and count(parameter)=0]"
				[Register ("getApiDoctypeHint", "()Ljava/lang/String;", "")]
				get {
					// No parameters, so the signature is just the return type.
					const string __id = "getApiDoctypeHint.()Ljava/lang/String;";
					try {
						// Uses the abstract invoke kind with no arguments, which dispatches
						// virtually, so each constant's own implementation of the getter runs.
						var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
						// Copies the Java string into a managed one and releases the local
						// reference; a Java null gives null.
						return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
					} finally {
					}
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager.DocumentType']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lnet/eldarel/android/DocumentTaskManager$DocumentType;", "")]
			public static unsafe global::Net.Eldarel.Android.DocumentTaskManager.DocumentType ValueOf (string name)
			{
				// Maps a constant name to its enum value through Java's valueOf.
				const string __id = "valueOf.(Ljava/lang/String;)Lnet/eldarel/android/DocumentTaskManager$DocumentType;";
				// The name is turned into a Java string local reference that this method must
				// delete.
				var native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					// Static call, so no instance is passed. The name must match a constant
					// exactly: "INVOICE" returns Invoice, while "Invoice" makes Java's valueOf
					// throw IllegalArgumentException.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentType> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Released even when valueOf throws for an unknown name.
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager.DocumentType']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lnet/eldarel/android/DocumentTaskManager$DocumentType;", "")]
			public static unsafe global::Net.Eldarel.Android.DocumentTaskManager.DocumentType[] Values ()
			{
				// Calls the Java enum's values(), which yields a fresh array each time.
				const string __id = "values.()[Lnet/eldarel/android/DocumentTaskManager$DocumentType;";
				try {
					// Static call with no arguments.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					// Converts the Java array into a managed DocumentType[]. Its order follows the
					// Java declaration, not the order of the properties above.
					return (global::Net.Eldarel.Android.DocumentTaskManager.DocumentType[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Net.Eldarel.Android.DocumentTaskManager.DocumentType));
				} finally {
				}
			}

			/// <summary>
			/// Member cache for the nested Java enum; the $ in the name is how JNI spells a nested
			/// class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/DocumentTaskManager$DocumentType", typeof (DocumentType));
		}

		/// <summary>
		///  Use builder to configure details for uploading a document.
		/// </summary>
		// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager.DocumentUploadBuilder']"
		[global::Android.Runtime.Register ("net/eldarel/android/DocumentTaskManager$DocumentUploadBuilder", DoNotGenerateAcw=true)]
		public class DocumentUploadBuilder : global::Java.Lang.Object {
			/// <summary>
			/// Hides the inherited class_ref with the builder's own Java class handle.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Gives the base type the builder's member cache.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Class handle used, with ThresholdType, to choose virtual or nonvirtual dispatch for
			/// builder methods.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type compared with the runtime type so that managed subclasses of the
			/// builder get nonvirtual base calls.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Lets the runtime wrap a builder created on the Java side, such as one returned from
			/// a setter.
			/// </summary>
			protected DocumentUploadBuilder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager.DocumentUploadBuilder']/constructor[@name='DocumentTaskManager.DocumentUploadBuilder' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe DocumentUploadBuilder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creating a Java object when a handle is already bound to this peer.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// No-argument Java constructor, so null is passed for the argument list;
					// GetType() picks the Java class for managed subclasses.
					var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					// Binds the handle before the Java constructor runs, so callbacks from it can
					// find this peer.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					// Runs the Java no-argument constructor on the allocated instance.
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager.DocumentUploadBuilder']/constructor[@name='DocumentTaskManager.DocumentUploadBuilder' and count(parameter)=1 and parameter[1][@type='android.graphics.Bitmap']]"
			[Register (".ctor", "(Landroid/graphics/Bitmap;)V", "")]
			[global::System.Obsolete ("deprecated")]
			public unsafe DocumentUploadBuilder (global::Android.Graphics.Bitmap documentBitmap) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Deprecated constructor that starts from a bitmap; the same early return applies
				// when a handle already exists.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null bitmap becomes a Java null; the bitmap is passed by reference, not
					// copied.
					__args [0] = new JniArgumentValue ((documentBitmap == null) ? IntPtr.Zero : ((global::Java.Lang.Object) documentBitmap).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/graphics/Bitmap;)V", GetType (), __args);
					// Bound before FinishCreateInstance for the same callback reason as the
					// no-argument constructor.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Landroid/graphics/Bitmap;)V", this, __args);
				} finally {
				}
			}

			#pragma warning disable 0169

			/// <summary>
			/// Callback cache for the deprecated setCompressionRate.
			/// </summary>
			[global::System.Obsolete ("deprecated")]
			static Delegate cb_setCompressionRate_I;
			#pragma warning restore 0169

			/// <summary>
			/// Registration hook for setCompressionRate, marked Obsolete like the method.
			/// </summary>
			[global::System.Obsolete ("deprecated")]
			static Delegate GetSetCompressionRate_IHandler ()
			{
				if (cb_setCompressionRate_I == null)
					cb_setCompressionRate_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetCompressionRate_I);
				return cb_setCompressionRate_I;
			}

			/// <summary>
			/// Bridge for Java calls to setCompressionRate on a managed subclass; the int needs no
			/// conversion.
			/// </summary>
			[global::System.Obsolete ("deprecated")]
			static IntPtr n_SetCompressionRate_I (IntPtr jnienv, IntPtr native__this, int compressionRate)
			{
				global::Net.Eldarel.Android.DocumentTaskManager.DocumentUploadBuilder __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentUploadBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The builder returned by the override goes back to Java as a new local reference.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetCompressionRate (compressionRate));
				return __ret;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager.DocumentUploadBuilder']/method[@name='setCompressionRate' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setCompressionRate", "(I)Lnet/eldarel/android/DocumentTaskManager$DocumentUploadBuilder;", "GetSetCompressionRate_IHandler")]
			[Obsolete ("deprecated")]
			public virtual unsafe global::Net.Eldarel.Android.DocumentTaskManager.DocumentUploadBuilder SetCompressionRate (int compressionRate)
			{
				// Returns a builder so setters can be chained. No range check is done here;
				// DefaultCompression on the outer class is the offered default.
				const string __id = "setCompressionRate.(I)Lnet/eldarel/android/DocumentTaskManager$DocumentUploadBuilder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (compressionRate);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// If Java returns the same builder object, GetObject finds its
					// already-registered peer, so a chain of setters keeps working on one managed
					// instance.
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentUploadBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			#pragma warning disable 0169

			/// <summary>
			/// Callback cache for setDocumentBitmap.
			/// </summary>
			static Delegate cb_setDocumentBitmap_Landroid_graphics_Bitmap_;
			#pragma warning restore 0169

			/// <summary>
			/// Registration hook named in SetDocumentBitmap's Register attribute.
			/// </summary>
			static Delegate GetSetDocumentBitmap_Landroid_graphics_Bitmap_Handler ()
			{
				if (cb_setDocumentBitmap_Landroid_graphics_Bitmap_ == null)
					cb_setDocumentBitmap_Landroid_graphics_Bitmap_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetDocumentBitmap_Landroid_graphics_Bitmap_);
				return cb_setDocumentBitmap_Landroid_graphics_Bitmap_;
			}

			/// <summary>
			/// Bridge for Java calls to setDocumentBitmap on a managed subclass.
			/// </summary>
			static IntPtr n_SetDocumentBitmap_Landroid_graphics_Bitmap_ (IntPtr jnienv, IntPtr native__this, IntPtr native_documentBitmap)
			{
				global::Net.Eldarel.Android.DocumentTaskManager.DocumentUploadBuilder __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentUploadBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Android.Graphics.Bitmap documentBitmap = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_documentBitmap, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetDocumentBitmap (documentBitmap));
				return __ret;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager.DocumentUploadBuilder']/method[@name='setDocumentBitmap' and count(parameter)=1 and parameter[1][@type='android.graphics.Bitmap']]"
			[Register ("setDocumentBitmap", "(Landroid/graphics/Bitmap;)Lnet/eldarel/android/DocumentTaskManager$DocumentUploadBuilder;", "GetSetDocumentBitmap_Landroid_graphics_Bitmap_Handler")]
			public virtual unsafe global::Net.Eldarel.Android.DocumentTaskManager.DocumentUploadBuilder SetDocumentBitmap (global::Android.Graphics.Bitmap documentBitmap)
			{
				// Non-deprecated way to supply a bitmap, unlike the deprecated bitmap constructor.
				const string __id = "setDocumentBitmap.(Landroid/graphics/Bitmap;)Lnet/eldarel/android/DocumentTaskManager$DocumentUploadBuilder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The bitmap is passed by reference, so the builder holds the same Java bitmap
					// the caller has.
					__args [0] = new JniArgumentValue ((documentBitmap == null) ? IntPtr.Zero : ((global::Java.Lang.Object) documentBitmap).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentUploadBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Callback cache for setDocumentBytes.
			/// </summary>
			static Delegate cb_setDocumentBytes_arrayB;
#pragma warning disable 0169
			/// <summary>
			/// Registration hook named in SetDocumentBytes's Register attribute.
			/// </summary>
			static Delegate GetSetDocumentBytes_arrayBHandler ()
			{
				if (cb_setDocumentBytes_arrayB == null)
					cb_setDocumentBytes_arrayB = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetDocumentBytes_arrayB);
				return cb_setDocumentBytes_arrayB;
			}

			/// <summary>
			/// Bridge for Java calls to setDocumentBytes on a managed subclass.
			/// </summary>
			static IntPtr n_SetDocumentBytes_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_documentBytes)
			{
				global::Net.Eldarel.Android.DocumentTaskManager.DocumentUploadBuilder __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentUploadBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Copies the Java byte array into a new managed array before calling the override.
				byte[] documentBytes = (byte[]) JNIEnv.GetArray (native_documentBytes, JniHandleOwnership.DoNotTransfer, typeof (byte));
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetDocumentBytes (documentBytes));
				// Copies the override's changes back into the Java caller's array.
				if (documentBytes != null)
					JNIEnv.CopyArray (documentBytes, native_documentBytes);
				return __ret;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager.DocumentUploadBuilder']/method[@name='setDocumentBytes' and count(parameter)=1 and parameter[1][@type='byte[]']]"
			[Register ("setDocumentBytes", "([B)Lnet/eldarel/android/DocumentTaskManager$DocumentUploadBuilder;", "GetSetDocumentBytes_arrayBHandler")]
			public virtual unsafe global::Net.Eldarel.Android.DocumentTaskManager.DocumentUploadBuilder SetDocumentBytes (byte[] documentBytes)
			{
				// Supplies the document as raw bytes instead of a bitmap.
				const string __id = "setDocumentBytes.([B)Lnet/eldarel/android/DocumentTaskManager$DocumentUploadBuilder;";
				// Copies the bytes into a new Java array, so changing the managed array after this
				// call does not change what the builder holds.
				var native_documentBytes = JNIEnv.NewArray (documentBytes);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_documentBytes);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentUploadBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// For a null array no reference exists to copy from or free.
					if (documentBytes != null) {
						// Copies back before deleting; once the reference is deleted the Java
						// array can no longer be read through it.
						JNIEnv.CopyArray (native_documentBytes, documentBytes);
						JNIEnv.DeleteLocalRef (native_documentBytes);
					}
				}
			}

			#pragma warning disable 0169

			/// <summary>
			/// Callback cache for the deprecated string form of setDocumentType.
			/// </summary>
			[global::System.Obsolete ("deprecated")]
			static Delegate cb_setDocumentType_Ljava_lang_String_;
			#pragma warning restore 0169

			/// <summary>
			/// Registration hook for the string form of setDocumentType.
			/// </summary>
			[global::System.Obsolete ("deprecated")]
			static Delegate GetSetDocumentType_Ljava_lang_String_Handler ()
			{
				if (cb_setDocumentType_Ljava_lang_String_ == null)
					cb_setDocumentType_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetDocumentType_Ljava_lang_String_);
				return cb_setDocumentType_Ljava_lang_String_;
			}

			/// <summary>
			/// Bridge for Java calls to setDocumentType(String) on a managed subclass.
			/// </summary>
			[global::System.Obsolete ("deprecated")]
			static IntPtr n_SetDocumentType_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_documentType)
			{
				global::Net.Eldarel.Android.DocumentTaskManager.DocumentUploadBuilder __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentUploadBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string documentType = JNIEnv.GetString (native_documentType, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetDocumentType (documentType));
				return __ret;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager.DocumentUploadBuilder']/method[@name='setDocumentType' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setDocumentType", "(Ljava/lang/String;)Lnet/eldarel/android/DocumentTaskManager$DocumentUploadBuilder;", "GetSetDocumentType_Ljava_lang_String_Handler")]
			[Obsolete ("deprecated")]
			public virtual unsafe global::Net.Eldarel.Android.DocumentTaskManager.DocumentUploadBuilder SetDocumentType (string documentType)
			{
				// Deprecated string form. Calling SetDocumentType(null) does not compile, because
				// the null literal matches both this and the DocumentType overload; cast the null
				// to pick one.
				const string __id = "setDocumentType.(Ljava/lang/String;)Lnet/eldarel/android/DocumentTaskManager$DocumentUploadBuilder;";
				// The type string becomes a Java local reference released in finally.
				var native_documentType = JNIEnv.NewString (documentType);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_documentType);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentUploadBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_documentType);
				}
			}

			#pragma warning disable 0169

			/// <summary>
			/// Callback cache for the DocumentType form of setDocumentType.
			/// </summary>
			static Delegate cb_setDocumentType_Lnet_eldarel_android_DocumentTaskManager_DocumentType_;
			#pragma warning restore 0169

			/// <summary>
			/// Registration hook for the enum form of setDocumentType.
			/// </summary>
			static Delegate GetSetDocumentType_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Handler ()
			{
				if (cb_setDocumentType_Lnet_eldarel_android_DocumentTaskManager_DocumentType_ == null)
					cb_setDocumentType_Lnet_eldarel_android_DocumentTaskManager_DocumentType_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetDocumentType_Lnet_eldarel_android_DocumentTaskManager_DocumentType_);
				return cb_setDocumentType_Lnet_eldarel_android_DocumentTaskManager_DocumentType_;
			}

			/// <summary>
			/// Bridge for Java calls to setDocumentType with an enum constant.
			/// </summary>
			static IntPtr n_SetDocumentType_Lnet_eldarel_android_DocumentTaskManager_DocumentType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_documentType)
			{
				global::Net.Eldarel.Android.DocumentTaskManager.DocumentUploadBuilder __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentUploadBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Net.Eldarel.Android.DocumentTaskManager.DocumentType documentType = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentType> (native_documentType, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetDocumentType (documentType));
				return __ret;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager.DocumentUploadBuilder']/method[@name='setDocumentType' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.DocumentTaskManager.DocumentType']]"
			[Register ("setDocumentType", "(Lnet/eldarel/android/DocumentTaskManager$DocumentType;)Lnet/eldarel/android/DocumentTaskManager$DocumentUploadBuilder;", "GetSetDocumentType_Lnet_eldarel_android_DocumentTaskManager_DocumentType_Handler")]
			public virtual unsafe global::Net.Eldarel.Android.DocumentTaskManager.DocumentUploadBuilder SetDocumentType (global::Net.Eldarel.Android.DocumentTaskManager.DocumentType documentType)
			{
				// Enum form: passes the constant's handle, so no temporary reference is needed.
				const string __id = "setDocumentType.(Lnet/eldarel/android/DocumentTaskManager$DocumentType;)Lnet/eldarel/android/DocumentTaskManager$DocumentUploadBuilder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null type becomes a Java null; passing null here needs a cast to
					// DocumentType, as noted on the string overload.
					__args [0] = new JniArgumentValue ((documentType == null) ? IntPtr.Zero : ((global::Java.Lang.Object) documentType).Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentUploadBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Callback cache for setFilename.
			/// </summary>
			static Delegate cb_setFilename_Ljava_lang_String_;
#pragma warning disable 0169
			/// <summary>
			/// Registration hook named in SetFilename's Register attribute.
			/// </summary>
			static Delegate GetSetFilename_Ljava_lang_String_Handler ()
			{
				if (cb_setFilename_Ljava_lang_String_ == null)
					cb_setFilename_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetFilename_Ljava_lang_String_);
				return cb_setFilename_Ljava_lang_String_;
			}

			/// <summary>
			/// Bridge for Java calls to setFilename on a managed subclass.
			/// </summary>
			static IntPtr n_SetFilename_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_filename)
			{
				global::Net.Eldarel.Android.DocumentTaskManager.DocumentUploadBuilder __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentUploadBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				string filename = JNIEnv.GetString (native_filename, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetFilename (filename));
				return __ret;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager.DocumentUploadBuilder']/method[@name='setFilename' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setFilename", "(Ljava/lang/String;)Lnet/eldarel/android/DocumentTaskManager$DocumentUploadBuilder;", "GetSetFilename_Ljava_lang_String_Handler")]
			public virtual unsafe global::Net.Eldarel.Android.DocumentTaskManager.DocumentUploadBuilder SetFilename (string filename)
			{
				// Returns a builder for chaining, like the other setters.
				const string __id = "setFilename.(Ljava/lang/String;)Lnet/eldarel/android/DocumentTaskManager$DocumentUploadBuilder;";
				// A null filename becomes a Java null rather than an error here.
				var native_filename = JNIEnv.NewString (filename);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_filename);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentUploadBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// The filename reference is released after the Java builder has taken the
					// value.
					JNIEnv.DeleteLocalRef (native_filename);
				}
			}

			/// <summary>
			/// Callback cache for upload.
			/// </summary>
			static Delegate cb_upload_Lnet_eldarel_android_DocumentTaskManager_;
#pragma warning disable 0169
			/// <summary>
			/// Registration hook named in Upload's Register attribute.
			/// </summary>
			static Delegate GetUpload_Lnet_eldarel_android_DocumentTaskManager_Handler ()
			{
				if (cb_upload_Lnet_eldarel_android_DocumentTaskManager_ == null)
					cb_upload_Lnet_eldarel_android_DocumentTaskManager_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Upload_Lnet_eldarel_android_DocumentTaskManager_);
				return cb_upload_Lnet_eldarel_android_DocumentTaskManager_;
			}

			/// <summary>
			/// Bridge for Java calls to upload on a managed subclass; the manager handle is
			/// resolved to its managed peer.
			/// </summary>
			static IntPtr n_Upload_Lnet_eldarel_android_DocumentTaskManager_ (IntPtr jnienv, IntPtr native__this, IntPtr native_documentTaskManager)
			{
				global::Net.Eldarel.Android.DocumentTaskManager.DocumentUploadBuilder __this = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager.DocumentUploadBuilder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Net.Eldarel.Android.DocumentTaskManager documentTaskManager = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.DocumentTaskManager> (native_documentTaskManager, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Upload (documentTaskManager));
				return __ret;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android']/class[@name='DocumentTaskManager.DocumentUploadBuilder']/method[@name='upload' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.DocumentTaskManager']]"
			[Register ("upload", "(Lnet/eldarel/android/DocumentTaskManager;)Lbolts/Task;", "GetUpload_Lnet_eldarel_android_DocumentTaskManager_Handler")]
			public virtual unsafe global::Bolts.Task Upload (global::Net.Eldarel.Android.DocumentTaskManager documentTaskManager)
			{
				// Final step of the builder: passes what was set to the given manager and returns
				// the Task for the upload.
				const string __id = "upload.(Lnet/eldarel/android/DocumentTaskManager;)Lbolts/Task;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null manager is passed as a Java null; no check is done on this side.
					__args [0] = new JniArgumentValue ((documentTaskManager == null) ? IntPtr.Zero : documentTaskManager.Handle);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// The wrapper takes over the returned Task reference.
					return global::Java.Lang.Object.GetObject<global::Bolts.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			/// <summary>
			/// Member cache for the nested builder class; every builder call resolves its method
			/// IDs through it.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/DocumentTaskManager$DocumentUploadBuilder", typeof (DocumentUploadBuilder));
		}
	}
}
