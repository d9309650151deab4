// Stands in for MvvmCross 5 (MvvmCross.Platform.Mvx): static access to the IoC container and to trace.
using System;
using MvvmCross.Platform.IoC;
using MvvmCross.Platform.Platform;

namespace MvvmCross.Platform
{
    public static class Mvx
    {
        const string DefaultTag = "mvx";

        static MvxSimpleIoCContainer Container => MvxSimpleIoCContainer.Instance;

        public static T Resolve<T>() where T : class
        {
            return (T)Container.Resolve(typeof(T));
        }

        public static bool TryResolve<T>(out T resolved) where T : class
        {
            object value;
            var found = Container.TryResolve(typeof(T), out value);
            resolved = value as T;
            return found;
        }

        public static void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom
        {
            Container.RegisterType(typeof(TFrom), typeof(TTo));
        }

        public static void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class
        {
            Container.RegisterSingleton(typeof(TInterface), theObject);
        }

        public static void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class
        {
            Container.RegisterLazySingleton(typeof(TInterface), () => theConstructor());
        }

        public static void LazyConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface
        {
            Container.RegisterLazySingleton(typeof(TInterface), () => Container.IoCConstruct(typeof(TType)));
        }

        public static void CallbackWhenRegistered<T>(Action<T> action) where T : class
        {
            Container.CallbackWhenRegistered(typeof(T), instance => action((T)instance));
        }

        public static void Trace(string message, params object[] args)
        {
            TaggedTrace(MvxTraceLevel.Diagnostic, DefaultTag, message, args);
        }

        public static void Warning(string message, params object[] args)
        {
            TaggedTrace(MvxTraceLevel.Warning, DefaultTag, message, args);
        }

        public static void Error(string message, params object[] args)
        {
            TaggedTrace(MvxTraceLevel.Error, DefaultTag, message, args);
        }

        public static void TaggedTrace(string tag, string message, params object[] args)
        {
            TaggedTrace(MvxTraceLevel.Diagnostic, tag, message, args);
        }

        public static void TaggedWarning(string tag, string message, params object[] args)
        {
            TaggedTrace(MvxTraceLevel.Warning, tag, message, args);
        }

        public static void TaggedError(string tag, string message, params object[] args)
        {
            TaggedTrace(MvxTraceLevel.Error, tag, message, args);
        }

        static void TaggedTrace(MvxTraceLevel level, string tag, string message, object[] args)
        {
            IMvxTrace trace;
            // Messages reach the registered IMvxTrace unchanged; MvvmCross's MvxTrace puts the
            // seconds since tracing started in front of each.
            if (TryResolve(out trace))
                trace.Trace(level, tag, message, args ?? new object[0]);
        }
    }
}
