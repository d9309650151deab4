/*
 * Declares managed binding interfaces for Java types: a factory for Volley retry policies, a store
 * for user credentials, a session manager that hands out a Bolts task, and the Bolts app link
 * resolver and continuation contracts. Each interface's Register attribute maps it to a Java type
 * name and names an invoker type for wrapping Java objects that implement it. Each member's
 * attribute gives the Java method name, its JNI signature, and a connector that supplies the
 * native callback. Every interface extends IJavaObject, IDisposable and IJavaPeerable, so any
 * implementation is a Java peer object.
 */
using System;
using Android.Net;
using Android.Runtime;

namespace Net.Eldarel.Android.Requests
{
    /// <summary>
    /// The empty second argument and the invoker name in the third argument let a Java object with
    /// no managed class still be used through this interface.
    /// </summary>
    [global::Android.Runtime.Register("net/eldarel/android/requests/RetryPolicyFactory", "", "Net.Eldarel.Android.Requests.IRetryPolicyFactoryInvoker")]
    public interface IRetryPolicyFactory : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
    {
        /**
       Generates a Volley <a href="https://developer.android.com/reference/com/android/volley/RetryPolicy.html">RetryPolicy</>
       <p>
       The retry policy determines the request timeout and the number of retries.

       @return RetryPolicy
    */
        [RegisterAttribute("newRetryPolicy", "()Lcom/android/volley/RetryPolicy;", "GetNewRetryPolicyHandler:Net.Eldarel.Android.Requests.IRetryPolicyFactoryInvoker, Net.Eldarel.Android")]
        Volley.IRetryPolicy NewRetryPolicy();
    }
}

namespace Net.Eldarel.Android.Authorization
{
    [global::Android.Runtime.Register("net/eldarel/android/authorization/CredentialsStore", "", "Net.Eldarel.Android.Authorization.ICredentialsStoreInvoker")]
    public interface ICredentialsStore : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
    {
        /// <summary>
        /// The JNI signature takes one UserCredentials and returns a Java boolean, which surfaces
        /// here as bool.
        /// </summary>
        [RegisterAttribute("storeUserCredentials", "(Lnet/eldarel/android/authorization/UserCredentials;)Z", "GetStoreUserCredentials_Lnet_eldarel_android_authorization_UserCredentials_Handler:Net.Eldarel.Android.Authorization.ICredentialsStoreInvoker, Net.Eldarel.Android")]
        bool StoreUserCredentials(global::Net.Eldarel.Android.Authorization.UserCredentials p0);

        /// <summary>
        /// Exposed as a read-only property, while Java sees the getter method registered on the get
        /// accessor.
        /// </summary>
        Net.Eldarel.Android.Authorization.UserCredentials UserCredentials
        {
            [RegisterAttribute("getUserCredentials", "()Lnet/eldarel/android/authorization/UserCredentials;", "GetGetUserCredentialsHandler:Net.Eldarel.Android.Authorization.ICredentialsStoreInvoker, Net.Eldarel.Android")]
            get;
        }

        /// <summary>
        /// Takes no arguments and returns a Java boolean.
        /// </summary>
        [RegisterAttribute("deleteUserCredentials", "()Z", "GetDeleteUserCredentialsHandler:Net.Eldarel.Android.Authorization.ICredentialsStoreInvoker, Net.Eldarel.Android")]
        bool DeleteUserCredentials();
    }
}

namespace Net.Eldarel.Android.Authorization
{
    [global::Android.Runtime.Register("net/eldarel/android/authorization/SessionManager", "", "Net.Eldarel.Android.Authorization.ISessionManagerInvoker")]
    public interface ISessionManager : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
    {
        /// <summary>
        /// The Java generic result type is erased, so callers receive an untyped Bolts Task and
        /// must cast its result.
        /// </summary>
        global::Bolts.Task Session
        {
            [RegisterAttribute("getSession", "()Lbolts/Task;", "GetGetSessionHandler:Net.Eldarel.Android.Authorization.ISessionManagerInvoker, Net.Eldarel.Android")]
            get;
        }
    }
}


namespace Bolts
{
    /** An interface to provide a callback to resolve an AppLink for a specified Uri
    /**  returns  a Task  */
    [global::Android.Runtime.Register("bolts/AppLinkResolver", "", "Bolts.IAppLinkResolverInvoker")]
    public interface IAppLinkResolver : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
    {
        /// <summary>
        /// The method takes an Android Uri and returns an untyped Bolts Task whose result is
        /// produced in the background.
        /// </summary>
        [Android.Runtime.Register("getAppLinkFromUrlInBackground", "(Landroid/net/Uri;)Lbolts/Task;", "GetGetAppLinkFromUrlInBackground_Landroid_net_Uri_Handler:Bolts.IAppLinkResolverInvoker, Net.Eldarel.Android")]
        global::Bolts.Task GetAppLinkFromUrlInBackground(global::Android.Net.Uri p0);
    }


    /**
        A continuation to be executed once a task has finished.
        param < TTaskResult> The result type of the previous task.
        param < TContinuationResult> The result type of the continuation.
    */
    [global::Android.Runtime.Register("bolts/Continuation", "", "Bolts.IContinuationInvoker")]
    [global::Java.Interop.JavaTypeParametersAttribute(new string[] { "TTaskResult", "TContinuationResult" })]
    public interface IContinuation : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
    {

        // The Java type parameters are recorded only as metadata, so Then receives a raw Task and
        // returns a plain Java object that callers must cast.
        [Android.Runtime.Register("then", "(Lbolts/Task;)Ljava/lang/Object;", "GetThen_Lbolts_Task_Handler:Bolts.IContinuationInvoker, Net.Eldarel.Android")]
        global::Java.Lang.Object Then(global::Bolts.Task p0);
    }
}
