using System;
using System.Reflection;
using Android.Runtime;
using Net.Eldarel.Android.Authorization;
using Xunit;

namespace Net.Eldarel.Android.Tests
{
	// The SDK calls a credentials store the app implements in C#; the binding's connectors carry
	// those Java-side calls to the managed store and its answers back.
	public class CredentialsStoreCallbackTests
	{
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

		// What the runtime registers for a Java method: the handler named in the interface's [Register] connector.
		static Delegate JavaCallback (string member)
		{
			var attribute = typeof (ICredentialsStore).GetMember (member) [0] is PropertyInfo property
				? property.GetMethod.GetCustomAttribute<RegisterAttribute> ()
				: typeof (ICredentialsStore).GetMethod (member).GetCustomAttribute<RegisterAttribute> ();
			var parts = attribute.Connector.Split (':');
			var invoker = typeof (ICredentialsStore).Assembly.GetType (parts [1].Split (',') [0]);
			return (Delegate) invoker.GetMethod (parts [0], BindingFlags.Static | BindingFlags.NonPublic).Invoke (null, null);
		}

		[Fact]
		public void StoreCallFromJavaReachesTheManagedStoreWithItsCredentials ()
		{
			var store = new MemoryCredentialsStore ();
			var credentials = new UserCredentials ("anonymous@example.com", "secret");

			var stored = (bool) JavaCallback (nameof (ICredentialsStore.StoreUserCredentials)).DynamicInvoke (IntPtr.Zero, store.Handle, credentials.Handle);

			Assert.True (stored);
			Assert.Same (credentials, store.Stored);
		}

		[Fact]
		public void GetCallFromJavaAnswersWithTheHandleOfTheStoredCredentials ()
		{
			var credentials = new UserCredentials ("anonymous@example.com", "secret");
			var store = new MemoryCredentialsStore { Stored = credentials };

			var answer = (IntPtr) JavaCallback (nameof (ICredentialsStore.UserCredentials)).DynamicInvoke (IntPtr.Zero, store.Handle);

			Assert.Equal (credentials.Handle, answer);
		}
	}
}
