// Stands in for the Xamarin.Android host's Volley binding (com.android.volley) that 002 builds on.
// No network stack stands behind it: requests are never sent.
using System;
using Android.Runtime;

namespace Volley
{
	/// <summary>
	/// Only the JNI handle constructor is here; Volley's RequestQueue binding also has Add, Start,
	/// Stop and CancelAll.
	/// </summary>
	[Register ("com/android/volley/RequestQueue", DoNotGenerateAcw = true)]
	public class RequestQueue : Java.Lang.Object
	{
		protected RequestQueue (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	/// <summary>
	/// Empty here; Volley's RetryPolicy declares getCurrentTimeout, getCurrentRetryCount and retry.
	/// </summary>
	[Register ("com/android/volley/RetryPolicy", "", "Volley.IRetryPolicyInvoker")]
	public interface IRetryPolicy : IJavaObject
	{
	}

	[Register ("com/android/volley/VolleyError", DoNotGenerateAcw = true)]
	public class VolleyError : Java.Lang.Exception
	{
		protected VolleyError (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	[Register ("com/android/volley/Response", DoNotGenerateAcw = true)]
	public class Response : Java.Lang.Object
	{
		[Register ("com/android/volley/Response$Listener", "", "Volley.Response/IListenerInvoker")]
		public interface IListener : IJavaObject
		{
			void OnResponse (Java.Lang.Object response);
		}

		[Register ("com/android/volley/Response$ErrorListener", "", "Volley.Response/IErrorListenerInvoker")]
		public interface IErrorListener : IJavaObject
		{
			void OnErrorResponse (VolleyError error);
		}

		protected Response (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}

namespace Volley.Toolbox
{
	[Register ("com/android/volley/toolbox/JsonObjectRequest", DoNotGenerateAcw = true)]
	public class JsonObjectRequest : Java.Lang.Object
	{
		protected JsonObjectRequest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
