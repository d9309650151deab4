using System;
using Android.Runtime;
using Net.Eldarel.Android.Authorization;
using Net.Eldarel.Android.Requests;
using Xunit;

namespace Net.Eldarel.Android.Tests
{
	// The SDK calls a credentials store and a retry-policy factory the app implements in C#; the binding's
	// connectors carry those Java-side calls to the managed objects and their answers back.
	public class CredentialsStoreCallbackTests
	{
		/// <summary>
		/// Keeps whatever Java stores and always reports success; deletion always reports failure.
		/// </summary>
		sealed class MemoryCredentialsStore : Java.Lang.Object, ICredentialsStore
		{
			public UserCredentials Stored;

			public bool StoreUserCredentials (UserCredentials p0)
			{
				Stored = p0;
				return true;
			}

			public UserCredentials UserCredentials => Stored;

			public bool DeleteUserCredentials () => false;
		}

		sealed class RetryPolicy : Java.Lang.Object, Volley.IRetryPolicy
		{
		}

		/// <summary>
		/// Hands out the same policy on every call, so the test can compare its handle with the
		/// answer.
		/// </summary>
		sealed class FixedRetryPolicyFactory : Java.Lang.Object, IRetryPolicyFactory
		{
			public readonly RetryPolicy Policy = new RetryPolicy ();

			public Volley.IRetryPolicy NewRetryPolicy () => Policy;
		}

		// What the runtime registers for a Java method of a managed peer: the handler named in the interface's [Register] connector.
		static Delegate JavaCallback<T> (string javaMethod) => JNIEnv.RegisterJniNatives (typeof (T)) [javaMethod];

		[Fact]
		public void StoreCallFromJavaReachesTheManagedStoreWithItsCredentials ()
		{
			var store = new MemoryCredentialsStore ();
			var credentials = new UserCredentials ("anonymous@example.com", "secret");

			// The JNI environment pointer is passed as zero; the handler finds both managed
			// objects from the two handles that follow. The key is the Java name and signature
			// exactly as written in the connector.
			var stored = (bool) JavaCallback<MemoryCredentialsStore> ("storeUserCredentials.(Lnet/eldarel/android/authorization/UserCredentials;)Z").DynamicInvoke (IntPtr.Zero, store.Handle, credentials.Handle);

			Assert.True (stored);
			// Same, not equal: the handler must hand over the managed object that already owns
			// this handle, not a new wrapper around it.
			Assert.Same (credentials, store.Stored);
		}

		[Fact]
		public void GetCallFromJavaAnswersWithTheHandleOfTheStoredCredentials ()
		{
			var credentials = new UserCredentials ("anonymous@example.com", "secret");
			var store = new MemoryCredentialsStore { Stored = credentials };

			// Java receives a JNI handle, not a managed object, so the answer is compared with the
			// handle of the credentials the property returns.
			var answer = (IntPtr) JavaCallback<MemoryCredentialsStore> ("getUserCredentials.()Lnet/eldarel/android/authorization/UserCredentials;").DynamicInvoke (IntPtr.Zero, store.Handle);

			Assert.Equal (credentials.Handle, answer);
		}

		// The SDK asks the app's factory (handed to ApiCommunicator) for the retry policy of each request.
		[Fact]
		public void RetryPolicyCallFromJavaAnswersWithTheHandleOfTheFactorysPolicy ()
		{
			var factory = new FixedRetryPolicyFactory ();

			// The factory is reached through its handle alone, just as the SDK would call it for a
			// request.
			var answer = (IntPtr) JavaCallback<FixedRetryPolicyFactory> ("newRetryPolicy.()Lcom/android/volley/RetryPolicy;").DynamicInvoke (IntPtr.Zero, factory.Handle);

			Assert.Equal (factory.Policy.Handle, answer);
		}
	}
}
