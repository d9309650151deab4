/*
 * Binds a Java document interface that is also Parcelable: its identity, type, origin, MIME type,
 * display rotation, URI, intent and raw or JPEG bytes are read-only members. Each member's
 * Register attribute names the Java method, its JNI signature and the invoker type that supplies
 * the marshaling handler. Calls from managed code on a Java-backed document go through that
 * invoker to the Java object.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Net.Eldarel.Android.Vision {

	/// <summary>
	/// The third argument names the invoker class that wraps a Java object implementing this
	/// interface when no managed type is registered for it.
	/// </summary>
	[Register ("net/eldarel/android/vision/Document", "", "Net.Eldarel.Android.Vision.IDocumentInvoker")]
	public interface IDocument : global::Android.OS.IParcelable, IJavaObject, IJavaPeerable {
		string Id {
			[Register ("getId", "()Ljava/lang/String;", "GetGetIdHandler:Net.Eldarel.Android.Vision.IDocumentInvoker, Net.Eldarel.Android.Vision")] get;
		}

		global::Net.Eldarel.Android.Vision.DocumentImportMethod ImportMethod {
			[Register ("getImportMethod", "()Lnet/eldarel/android/vision/Document$ImportMethod;", "GetGetImportMethodHandler:Net.Eldarel.Android.Vision.IDocumentInvoker, Net.Eldarel.Android.Vision")] get;
		}

		global::Android.Content.Intent Intent {
			[Register ("getIntent", "()Landroid/content/Intent;", "GetGetIntentHandler:Net.Eldarel.Android.Vision.IDocumentInvoker, Net.Eldarel.Android.Vision")] get;
		}

		bool IsImported {
			[Register ("isImported", "()Z", "GetIsImportedHandler:Net.Eldarel.Android.Vision.IDocumentInvoker, Net.Eldarel.Android.Vision")] get;
		}

		bool IsReviewable {
			[Register ("isReviewable", "()Z", "GetIsReviewableHandler:Net.Eldarel.Android.Vision.IDocumentInvoker, Net.Eldarel.Android.Vision")] get;
		}

		string MimeType {
			[Register ("getMimeType", "()Ljava/lang/String;", "GetGetMimeTypeHandler:Net.Eldarel.Android.Vision.IDocumentInvoker, Net.Eldarel.Android.Vision")] get;
		}

		int RotationForDisplay {
			[Register ("getRotationForDisplay", "()I", "GetGetRotationForDisplayHandler:Net.Eldarel.Android.Vision.IDocumentInvoker, Net.Eldarel.Android.Vision")] get;
		}

		/// <summary>
		/// Document$Source in the signature is a nested Java class, bound here as the top-level
		/// managed type DocumentSource; Type and ImportMethod follow the same pattern.
		/// </summary>
		global::Net.Eldarel.Android.Vision.DocumentSource Source {
			[Register ("getSource", "()Lnet/eldarel/android/vision/Document$Source;", "GetGetSourceHandler:Net.Eldarel.Android.Vision.IDocumentInvoker, Net.Eldarel.Android.Vision")] get;
		}

		global::Net.Eldarel.Android.Vision.DocumentType Type {
			[Register ("getType", "()Lnet/eldarel/android/vision/Document$Type;", "GetGetTypeHandler:Net.Eldarel.Android.Vision.IDocumentInvoker, Net.Eldarel.Android.Vision")] get;
		}

		global::Android.Net.Uri Uri {
			[Register ("getUri", "()Landroid/net/Uri;", "GetGetUriHandler:Net.Eldarel.Android.Vision.IDocumentInvoker, Net.Eldarel.Android.Vision")] get;
		}

		/// <summary>
		/// GetData and GetJpeg are bound as methods rather than properties, and both return a Java
		/// byte[] as their ()[B signatures state.
		/// </summary>
		[Register ("getData", "()[B", "GetGetDataHandler:Net.Eldarel.Android.Vision.IDocumentInvoker, Net.Eldarel.Android.Vision")]
		byte[] GetData ();

		[Register ("getJpeg", "()[B", "GetGetJpegHandler:Net.Eldarel.Android.Vision.IDocumentInvoker, Net.Eldarel.Android.Vision")]
		byte[] GetJpeg ();
	}
}
