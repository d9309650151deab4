/*
 * Wraps the Java class net/eldarel/android/vision/document/EldarelVisionMultiPageDocument so
 * managed code can drive it, forwarding every member over JNI to the Java object whose handle this
 * instance holds. A managed call turns its arguments into JNI values, invokes the Java method by
 * name and signature through the shared _members table, then frees any local references it created
 * in a finally block. Calls from Java arrive through the static n_ methods, which look up the
 * managed peer and call the virtual member, so an override in a managed subclass takes effect.
 * Each Get…Handler method builds that callback delegate on first use and caches it. The Java type
 * parameters T and E appear here as Java.Lang.Object.
 */
using System;
using Android.OS;
using Android.Runtime;
using Java.Interop;
using Net.Eldarel.Android.Vision;
using Java.Lang;
using System.Collections;
using System.Collections.Generic;

namespace Net.Eldarel.Android.Vision.Document
{

    	// Metadata.xml XPath class reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='EldarelVisionMultiPageDocument']"
	[global::Android.Runtime.Register ("net/eldarel/android/vision/document/EldarelVisionMultiPageDocument", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new string[]{"T extends net.eldarel.android.vision.document.EldarelVisionDocument", "E extends net.eldarel.android.vision.document.EldarelVisionDocumentError"})]
	public partial class EldarelVisionMultiPageDocument : global::Net.Eldarel.Android.Vision.Document.EldarelVisionDocument {

		// Peer member table for this Java class. Every static field read, method call and instance
		// creation below goes through it, so the class name string must match the Java class
		// exactly. The `new` modifier hides the base class's table, so lookups resolve against
		// this class and not EldarelVisionDocument.
		static new readonly JniPeerMembers _members = new XAPeerMembers ("net/eldarel/android/vision/document/EldarelVisionMultiPageDocument", typeof (EldarelVisionMultiPageDocument));

		// Registered as the Java static field CREATOR. Android's Parcelable protocol reads this
		// field to rebuild instances from a Parcel. `new` hides the base class's Creator, so this
		// class's own creator is used.
		[Register ("CREATOR")]
		public static new global::Android.OS.IParcelableCreator Creator {
			get {
				// The field is fetched on every access, never cached. The key joins the field name
				// and its JNI type descriptor. TransferLocalRef hands the returned local reference
				// to the wrapper, which then owns it and releases it.
				return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator>(_members.StaticFields.GetObjectValue ("CREATOR.Landroid/os/Parcelable$Creator;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
			}
		}
		

		// JNI class handle held by _members. `new` hides the base class's class_ref, so code in
		// this type gets its own Java class rather than the parent's.
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		// Returning this class's table makes inherited Java.Lang.Object machinery resolve members
		// against EldarelVisionMultiPageDocument rather than against the base class's table.
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		// Gives the base Java.Lang.Object this type's own Java class handle in place of the one
		// inherited from EldarelVisionDocument.
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		// The managed counterpart of ThresholdClass, taken from the same member table, so the two
		// always describe the same class.
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Wraps a Java object that already exists, given its handle. The transfer argument says
		// whether this wrapper takes over the reference or must leave it alone. GetObject uses
		// this path when it needs a managed peer for an instance it did not create.
		protected EldarelVisionMultiPageDocument (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='EldarelVisionMultiPageDocument']/constructor[@name='EldarelVisionMultiPageDocument' and count(parameter)=3 and parameter[1][@type='net.eldarel.android.vision.Document.Type'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='net.eldarel.android.vision.document.EldarelVisionDocument']]"
		[Register (".ctor", "(Lnet/eldarel/android/vision/Document$Type;Ljava/lang/String;Lnet/eldarel/android/vision/document/EldarelVisionDocument;)V", "")]
		public unsafe EldarelVisionMultiPageDocument (global::Net.Eldarel.Android.Vision.Document.DocumentType? type, string? mimeType, global::Java.Lang.Object? document) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call leaves Handle at zero, so a nonzero handle here means a Java object is
			// already bound to this wrapper. Going on would create a second Java instance and
			// overwrite that binding.
			if (Handle != IntPtr.Zero)
				return;

			// Converts the managed string into a Java String local reference. The finally block
			// deletes it.
			IntPtr native_mimeType = global::Android.Runtime.JNIEnv.NewString (mimeType);
			// Takes a fresh local reference for the document, so the finally block can delete it
			// without touching the caller's own reference.
			IntPtr native_document = global::Android.Runtime.JNIEnv.ToLocalJniHandle (document);
			try {
				// Stack buffer holding one JNI value per constructor parameter. The slot order
				// must follow the signature string below: type, then mimeType, then document.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// A null type sends a null Java reference. Otherwise the existing handle of the
				// type object is read directly. No new local reference is made for it, so there is
				// nothing to free.
				__args [0] = new JniArgumentValue ((type == null) ? IntPtr.Zero : ((global::Java.Lang.Object) type).Handle);
				__args [1] = new JniArgumentValue (native_mimeType);
				__args [2] = new JniArgumentValue (native_document);
				// Passing this.GetType() lets instance creation choose the Java class for the
				// actual runtime type. A managed subclass is therefore created as its own Java
				// counterpart and not as this class.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lnet/eldarel/android/vision/Document$Type;Ljava/lang/String;Lnet/eldarel/android/vision/document/EldarelVisionDocument;)V", this.GetType (), __args);
				// Binds the new Java object to this wrapper before FinishCreateInstance runs. Any
				// callback from the Java constructor into a registered method can then find this
				// managed peer.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Finishes creation with the same signature and arguments used to start it. The
				// two signature strings must stay identical.
				_members.InstanceMethods.FinishCreateInstance ("(Lnet/eldarel/android/vision/Document$Type;Ljava/lang/String;Lnet/eldarel/android/vision/document/EldarelVisionDocument;)V", this, __args);
			} finally {
				// Both local references are freed whether creation succeeded or threw. JNI local
				// references are a limited resource on the calling thread.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_mimeType);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_document);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='EldarelVisionMultiPageDocument']/constructor[@name='EldarelVisionMultiPageDocument' and count(parameter)=5 and parameter[1][@type='net.eldarel.android.vision.Document.Type'] and parameter[2][@type='net.eldarel.android.vision.Document.Source'] and parameter[3][@type='net.eldarel.android.vision.Document.ImportMethod'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='boolean']]"
		[Register (".ctor", "(Lnet/eldarel/android/vision/Document$Type;Lnet/eldarel/android/vision/Document$Source;Lnet/eldarel/android/vision/Document$ImportMethod;Ljava/lang/String;Z)V", "")]
		public unsafe EldarelVisionMultiPageDocument (global::Net.Eldarel.Android.Vision.Document.DocumentType? type, global::Net.Eldarel.Android.Vision.Document.DocumentSource? source, global::Net.Eldarel.Android.Vision.Document.DocumentImportMethod? importMethod, string? mimeType, bool isReviewable) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same guard as the three-argument constructor: an instance already bound to a Java
			// object must not create another one.
			if (Handle != IntPtr.Zero)
				return;

			// mimeType is the only argument here that needs a new local reference. The three
			// type-like arguments reuse their existing handles, and isReviewable is a primitive.
			IntPtr native_mimeType = global::Android.Runtime.JNIEnv.NewString (mimeType);
			try {
				// Five slots in signature order: type, source, importMethod, mimeType,
				// isReviewable.
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue ((type == null) ? IntPtr.Zero : ((global::Java.Lang.Object) type).Handle);
				// Same null handling as for type: a null source or importMethod becomes a null
				// Java reference.
				__args [1] = new JniArgumentValue ((source == null) ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
				__args [2] = new JniArgumentValue ((importMethod == null) ? IntPtr.Zero : ((global::Java.Lang.Object) importMethod).Handle);
				__args [3] = new JniArgumentValue (native_mimeType);
				// The bool is passed as a JNI boolean value, matching the trailing Z in the
				// signature.
				__args [4] = new JniArgumentValue (isReviewable);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lnet/eldarel/android/vision/Document$Type;Lnet/eldarel/android/vision/Document$Source;Lnet/eldarel/android/vision/Document$ImportMethod;Ljava/lang/String;Z)V", this.GetType (), __args);
				// As in the other constructor, the handle is bound before the Java constructor
				// body runs, so callbacks can reach this managed peer.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lnet/eldarel/android/vision/Document$Type;Lnet/eldarel/android/vision/Document$Source;Lnet/eldarel/android/vision/Document$ImportMethod;Ljava/lang/String;Z)V", this, __args);
			} finally {
				// Only mimeType's local reference needs freeing. Nothing else in this constructor
				// created one.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_mimeType);
			}
		}

		// Cached callback delegate for getDocuments. It stays null until Java first asks for the
		// handler.
		static Delegate? cb_getDocuments;
#pragma warning disable 0169
		// Named in the Register attribute on the Documents getter. It is consulted when a managed
		// subclass overriding Documents is registered with Java. The delegate is built once and
		// then reused from cb_getDocuments.
		static Delegate GetGetDocumentsHandler ()
		{
			if (cb_getDocuments == null)
				cb_getDocuments = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDocuments);
			return cb_getDocuments;
		}

		// Entry point when Java calls getDocuments on an instance whose managed class overrides
		// Documents. The managed peer is looked up with DoNotTransfer because the Java caller
		// still owns native__this. The list returned by the virtual Documents is converted into a
		// Java List local reference, which becomes the JNI return value.
		static IntPtr n_GetDocuments (IntPtr jnienv, IntPtr native__this)
		{
			EldarelVisionMultiPageDocument __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JavaList.ToLocalJniHandle (__this.Documents);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='EldarelVisionMultiPageDocument']/method[@name='getDocuments' and count(parameter)=0]"
		public virtual unsafe global::System.Collections.IList Documents {
			// Registering on the getter links the Java method getDocuments to this property. A
			// subclass override of Documents is what Java sees.
			[Register ("getDocuments", "()Ljava/util/List;", "GetGetDocumentsHandler")]
			get {
				// The key joins the Java method name and its JNI signature. _members resolves it
				// to a method id and reuses that id on later calls.
				const string __id = "getDocuments.()Ljava/util/List;";
				
				// Null argument pointer because getDocuments takes no parameters. The call
				// dispatches virtually on the Java side, so Java-level overrides apply.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Wraps the returned java.util.List and takes ownership of its local reference.
				// Elements come back untyped because the Java element type T is erased.
				return global::Android.Runtime.JavaList.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Cached callback delegate for addDocument. It stays null until its handler is first
		// requested.
		static Delegate? cb_addDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_;
#pragma warning disable 0169
		// Builds the addDocument callback delegate once and reuses it afterwards. The Register
		// attribute on AddDocument names this method.
		static Delegate GetAddDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_Handler ()
		{
			if (cb_addDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_ == null)
				cb_addDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_);
			return cb_addDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_;
		}

		// Java-to-managed entry for addDocument. Both handles are read with DoNotTransfer, since
		// the Java caller keeps ownership. The call then goes to the virtual AddDocument, so a
		// managed override runs.
		static void n_AddDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_ (IntPtr jnienv, IntPtr native__this, IntPtr native_document)
		{
			EldarelVisionMultiPageDocument __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			Java.Lang.Object? document = global::Java.Lang.Object.GetObject<Java.Lang.Object> (native_document, JniHandleOwnership.DoNotTransfer);
			__this.AddDocument (document);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='EldarelVisionMultiPageDocument']/method[@name='addDocument' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.document.EldarelVisionDocument']]"
		[Register ("addDocument", "(Lnet/eldarel/android/vision/document/EldarelVisionDocument;)V", "GetAddDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_Handler")]
		public virtual unsafe void AddDocument (global::Java.Lang.Object? document)
		{
			// Key joining addDocument with its signature. The parameter is typed as
			// EldarelVisionDocument on the Java side, though the managed parameter is a plain
			// Java.Lang.Object.
			const string __id = "addDocument.(Lnet/eldarel/android/vision/document/EldarelVisionDocument;)V";
			// A new local reference for the argument, released in the finally block once the call
			// returns or throws.
			IntPtr native_document = global::Android.Runtime.JNIEnv.ToLocalJniHandle (document);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_document);
				// Void virtual call. Any Java exception surfaces in managed code before the
				// finally block runs.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_document);
			}
		}

		// Cached callback delegate for addDocuments. It is built on first request.
		static Delegate? cb_addDocuments_Ljava_util_List_;
#pragma warning disable 0169
		// Creates the addDocuments callback delegate on first use and returns the cached one
		// afterwards.
		static Delegate GetAddDocuments_Ljava_util_List_Handler ()
		{
			if (cb_addDocuments_Ljava_util_List_ == null)
				cb_addDocuments_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddDocuments_Ljava_util_List_);
			return cb_addDocuments_Ljava_util_List_;
		}

		// Java-to-managed entry for addDocuments. It wraps the incoming java.util.List without
		// taking ownership and passes it to the virtual AddDocuments.
		static void n_AddDocuments_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_documents)
		{
			EldarelVisionMultiPageDocument __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The null-forgiving operator assumes Java passed a list. DoNotTransfer leaves the
			// reference owned by the Java caller.
			global::System.Collections.IList documents = global::Android.Runtime.JavaList.FromJniHandle (native_documents, JniHandleOwnership.DoNotTransfer)!;
			__this.AddDocuments (documents);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='EldarelVisionMultiPageDocument']/method[@name='addDocuments' and count(parameter)=1 and parameter[1][@type='java.util.List']]"
		[Register ("addDocuments", "(Ljava/util/List;)V", "GetAddDocuments_Ljava_util_List_Handler")]
		public virtual unsafe void AddDocuments (global::System.Collections.IList? documents)
		{
			const string __id = "addDocuments.(Ljava/util/List;)V";
			// Converts the managed list into a java.util.List local reference that the Java method
			// can read.
			IntPtr native_documents = global::Android.Runtime.JavaList.ToLocalJniHandle (documents);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_documents);
				// The Java side receives the converted list and performs the actual adding.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Frees the list's local reference after the call, on both success and exception.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_documents);
			}
		}

		// Cached callback delegate for getErrorForDocument. It is built lazily.
		static Delegate? cb_getErrorForDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_;
#pragma warning disable 0169
		// Builds the getErrorForDocument callback delegate on first use and reuses it afterwards.
		static Delegate GetGetErrorForDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_Handler ()
		{
			if (cb_getErrorForDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_ == null)
				cb_getErrorForDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetErrorForDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_);
			return cb_getErrorForDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_;
		}

		// Java-to-managed entry for getErrorForDocument. The result of the virtual
		// GetErrorForDocument is turned into a new local reference and returned to the Java
		// caller.
		static IntPtr n_GetErrorForDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_ (IntPtr jnienv, IntPtr native__this, IntPtr native_document)
		{
			EldarelVisionMultiPageDocument __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			Java.Lang.Object? document = global::Java.Lang.Object.GetObject<Java.Lang.Object> (native_document, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.GetErrorForDocument (document));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='EldarelVisionMultiPageDocument']/method[@name='getErrorForDocument' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.document.EldarelVisionDocument']]"
		[Register ("getErrorForDocument", "(Lnet/eldarel/android/vision/document/EldarelVisionDocument;)Lnet/eldarel/android/vision/document/EldarelVisionDocumentError;", "GetGetErrorForDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_Handler")]
		public virtual unsafe global::Java.Lang.Object? GetErrorForDocument (global::Java.Lang.Object? document)
		{
			// The signature shows the Java return type is EldarelVisionDocumentError. Here it is
			// surfaced as Java.Lang.Object because of the type parameter E.
			const string __id = "getErrorForDocument.(Lnet/eldarel/android/vision/document/EldarelVisionDocument;)Lnet/eldarel/android/vision/document/EldarelVisionDocumentError;";
			// The document's local reference lives only for this call and is deleted in the
			// finally block.
			IntPtr native_document = global::Android.Runtime.JNIEnv.ToLocalJniHandle (document);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_document);
				// Virtual object call. The result is a local reference that the next line takes
				// over.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// TransferLocalRef lets the returned wrapper own and release the reference. The
				// result is declared nullable, so callers should be ready for null.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_document);
			}
		}

		// Cached callback delegate for hasDocumentError. Unlike its neighbours, it is keyed to an
		// ImageDocument parameter.
		static Delegate? cb_hasDocumentError_Lnet_eldarel_android_vision_document_ImageDocument_;
#pragma warning disable 0169
		// Builds the hasDocumentError callback delegate once and returns the cached instance
		// afterwards.
		static Delegate GetHasDocumentError_Lnet_eldarel_android_vision_document_ImageDocument_Handler ()
		{
			if (cb_hasDocumentError_Lnet_eldarel_android_vision_document_ImageDocument_ == null)
				cb_hasDocumentError_Lnet_eldarel_android_vision_document_ImageDocument_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_HasDocumentError_Lnet_eldarel_android_vision_document_ImageDocument_);
			return cb_hasDocumentError_Lnet_eldarel_android_vision_document_ImageDocument_;
		}

		// Java-to-managed entry for hasDocumentError. It resolves the argument as the concrete
		// ImageDocument wrapper type, not Java.Lang.Object, and returns the managed bool straight
		// to JNI.
		static bool n_HasDocumentError_Lnet_eldarel_android_vision_document_ImageDocument_ (IntPtr jnienv, IntPtr native__this, IntPtr native_imageDocument)
		{
			EldarelVisionMultiPageDocument __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Net.Eldarel.Android.Vision.Document.ImageDocument? imageDocument = global::Java.Lang.Object.GetObject<global::Net.Eldarel.Android.Vision.Document.ImageDocument> (native_imageDocument, JniHandleOwnership.DoNotTransfer);
			return __this.HasDocumentError (imageDocument);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='EldarelVisionMultiPageDocument']/method[@name='hasDocumentError' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.document.ImageDocument']]"
		[Register ("hasDocumentError", "(Lnet/eldarel/android/vision/document/ImageDocument;)Z", "GetHasDocumentError_Lnet_eldarel_android_vision_document_ImageDocument_Handler")]
		public virtual unsafe bool HasDocumentError (global::Net.Eldarel.Android.Vision.Document.ImageDocument? imageDocument)
		{
			// Key for hasDocumentError. It takes an ImageDocument, not a general
			// EldarelVisionDocument, and returns a Java boolean (Z).
			const string __id = "hasDocumentError.(Lnet/eldarel/android/vision/document/ImageDocument;)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Passes the argument's existing handle, or null, without making a new local
			// reference. That is why this method needs no try/finally.
			__args [0] = new JniArgumentValue ((imageDocument == null) ? IntPtr.Zero : ((global::Java.Lang.Object) imageDocument).Handle);
			// The Java boolean comes back directly as a managed bool, with no wrapper to release.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			return __rm;
		}

		// Cached callback delegate for removeErrorForDocument. It stays null until first
		// requested.
		static Delegate? cb_removeErrorForDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_;
#pragma warning disable 0169
		// Creates the removeErrorForDocument callback delegate on first use and reuses it
		// afterwards.
		static Delegate GetRemoveErrorForDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_Handler ()
		{
			if (cb_removeErrorForDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_ == null)
				cb_removeErrorForDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveErrorForDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_);
			return cb_removeErrorForDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_;
		}

		// Java-to-managed entry for removeErrorForDocument. It resolves the peer and the document
		// without taking ownership, then calls the virtual method.
		static void n_RemoveErrorForDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_ (IntPtr jnienv, IntPtr native__this, IntPtr native_document)
		{
			EldarelVisionMultiPageDocument __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			Java.Lang.Object? document = global::Java.Lang.Object.GetObject<Java.Lang.Object> (native_document, JniHandleOwnership.DoNotTransfer);
			__this.RemoveErrorForDocument (document);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='EldarelVisionMultiPageDocument']/method[@name='removeErrorForDocument' and count(parameter)=1 and parameter[1][@type='net.eldarel.android.vision.document.EldarelVisionDocument']]"
		[Register ("removeErrorForDocument", "(Lnet/eldarel/android/vision/document/EldarelVisionDocument;)V", "GetRemoveErrorForDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_Handler")]
		public virtual unsafe void RemoveErrorForDocument (global::Java.Lang.Object? document)
		{
			// Key for removeErrorForDocument. It takes one document and returns nothing.
			const string __id = "removeErrorForDocument.(Lnet/eldarel/android/vision/document/EldarelVisionDocument;)V";
			// A fresh local reference for the document, freed in the finally block.
			IntPtr native_document = global::Android.Runtime.JNIEnv.ToLocalJniHandle (document);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_document);
				// The Java side does the removal. This wrapper only marshals the argument and
				// propagates any Java exception.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_document);
			}
		}

		static Delegate? cb_removeImageDocumentAtPosition_I;
#pragma warning disable 0169
		// Builds the callback delegate for the int-taking remove method once and returns the
		// cached one afterwards.
		static Delegate GetRemoveImageDocumentAtPosition_IHandler ()
		{
			if (cb_removeImageDocumentAtPosition_I == null)
				cb_removeImageDocumentAtPosition_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_RemoveImageDocumentAtPosition_I);
			return cb_removeImageDocumentAtPosition_I;
		}

		// Java-to-managed entry. The int arrives as a plain value, so only the peer needs
		// resolving before the virtual call.
		static void n_RemoveImageDocumentAtPosition_I (IntPtr jnienv, IntPtr native__this, int position)
		{
			EldarelVisionMultiPageDocument __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.RemoveImageDocumentAtPosition (position);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='EldarelVisionMultiPageDocument']/method[@name='removeImageDocumentAtPosition' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("removeImageDocumentAtPosition", "(I)V", "GetRemoveImageDocumentAtPosition_IHandler")]
		public virtual unsafe void RemoveImageDocumentAtPosition (int position)
		{
			// Key for removeImageDocumentAtPosition. The (I)V signature means it takes a Java int
			// and returns nothing.
			const string __id = "removeImageDocumentAtPosition.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// position is passed through unchanged. This wrapper applies no range check, so any
			// out-of-range value reaches the Java method as is.
			__args [0] = new JniArgumentValue (position);
			// Primitive arguments need no local references, so there is no finally block to
			// release anything.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		// Cached callback delegate for setErrorForDocument, which takes two object arguments.
		static Delegate? cb_setErrorForDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocumentError_;
#pragma warning disable 0169
		// Creates the setErrorForDocument callback delegate on first use and reuses it afterwards.
		static Delegate GetSetErrorForDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocumentError_Handler ()
		{
			if (cb_setErrorForDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocumentError_ == null)
				cb_setErrorForDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocumentError_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetErrorForDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocumentError_);
			return cb_setErrorForDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocumentError_;
		}

		// Java-to-managed entry for setErrorForDocument. It resolves both the document and the
		// error without taking ownership, then calls the virtual method in the same argument
		// order.
		static void n_SetErrorForDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocumentError_ (IntPtr jnienv, IntPtr native__this, IntPtr native_document, IntPtr native_error)
		{
			EldarelVisionMultiPageDocument __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			Java.Lang.Object? document = global::Java.Lang.Object.GetObject<Java.Lang.Object> (native_document, JniHandleOwnership.DoNotTransfer);
			Java.Lang.Object? error = global::Java.Lang.Object.GetObject<Java.Lang.Object> (native_error, JniHandleOwnership.DoNotTransfer);
			__this.SetErrorForDocument (document, error);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='EldarelVisionMultiPageDocument']/method[@name='setErrorForDocument' and count(parameter)=2 and parameter[1][@type='net.eldarel.android.vision.document.EldarelVisionDocument'] and parameter[2][@type='net.eldarel.android.vision.document.EldarelVisionDocumentError']]"
		[Register ("setErrorForDocument", "(Lnet/eldarel/android/vision/document/EldarelVisionDocument;Lnet/eldarel/android/vision/document/EldarelVisionDocumentError;)V", "GetSetErrorForDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocument_Lnet_eldarel_android_vision_document_EldarelVisionDocumentError_Handler")]
		public virtual unsafe void SetErrorForDocument (global::Java.Lang.Object? document, global::Java.Lang.Object? error)
		{
			// Key for setErrorForDocument. Its signature fixes the argument order as document
			// first, then error.
			const string __id = "setErrorForDocument.(Lnet/eldarel/android/vision/document/EldarelVisionDocument;Lnet/eldarel/android/vision/document/EldarelVisionDocumentError;)V";
			// Each argument gets its own local reference. Both are released together in the
			// finally block.
			IntPtr native_document = global::Android.Runtime.JNIEnv.ToLocalJniHandle (document);
			IntPtr native_error = global::Android.Runtime.JNIEnv.ToLocalJniHandle (error);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// The slot order must match the signature: document in slot 0, error in slot 1.
				__args [0] = new JniArgumentValue (native_document);
				__args [1] = new JniArgumentValue (native_error);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Both references are deleted even if the Java call throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_document);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_error);
			}
		}

		// Cached callback delegate for unloadAllDocumentData. It is built lazily.
		static Delegate? cb_unloadAllDocumentData;
#pragma warning disable 0169
		// Builds the unloadAllDocumentData callback delegate once and returns the cached one
		// afterwards.
		static Delegate GetUnloadAllDocumentDataHandler ()
		{
			if (cb_unloadAllDocumentData == null)
				cb_unloadAllDocumentData = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_UnloadAllDocumentData);
			return cb_unloadAllDocumentData;
		}

		// Java-to-managed entry for unloadAllDocumentData. It only needs the peer, since the
		// method has no arguments.
		static void n_UnloadAllDocumentData (IntPtr jnienv, IntPtr native__this)
		{
			EldarelVisionMultiPageDocument __this = global::Java.Lang.Object.GetObject<Net.Eldarel.Android.Vision.Document.EldarelVisionMultiPageDocument> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.UnloadAllDocumentData ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='net.eldarel.android.vision.document']/class[@name='EldarelVisionMultiPageDocument']/method[@name='unloadAllDocumentData' and count(parameter)=0]"
		[Register ("unloadAllDocumentData", "()V", "GetUnloadAllDocumentDataHandler")]
		public virtual unsafe void UnloadAllDocumentData ()
		{
			// Key for unloadAllDocumentData. It takes no arguments and returns nothing.
			const string __id = "unloadAllDocumentData.()V";
			// Null argument pointer because there are no parameters. The Java implementation
			// decides what unloading means.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

	}
}
