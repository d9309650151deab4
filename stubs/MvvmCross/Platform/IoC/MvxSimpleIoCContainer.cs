// Stands in for MvvmCross 5 (MvvmCross.Platform.IoC): the IoC container behind Mvx.
// Types are built by constructor injection: the public constructor with the most parameters
// that can all be resolved (or have a default value) is used.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace MvvmCross.Platform.IoC
{
    public class MvxSimpleIoCContainer
    {
        static MvxSimpleIoCContainer _instance = new MvxSimpleIoCContainer();

        public static MvxSimpleIoCContainer Instance => _instance;

        /// <summary>Replaces the container by an empty one (a new app start, or a test).</summary>
        public static MvxSimpleIoCContainer Initialize()
        {
            _instance = new MvxSimpleIoCContainer();
            return _instance;
        }

        interface IResolver
        {
            object Resolve();
        }

        class SingletonResolver : IResolver
        {
            readonly object _instance;
            public SingletonResolver(object instance) { _instance = instance; }
            public object Resolve() => _instance;
        }

        class LazySingletonResolver : IResolver
        {
            readonly Func<object> _creator;
            readonly object _lock = new object();
            object _instance;
            bool _created;

            public LazySingletonResolver(Func<object> creator) { _creator = creator; }

            public object Resolve()
            {
                lock (_lock)
                {
                    if (!_created)
                    {
                        _instance = _creator();
                        _created = true;
                    }
                    return _instance;
                }
            }
        }

        class ConstructingResolver : IResolver
        {
            readonly MvxSimpleIoCContainer _container;
            readonly Type _type;
            public ConstructingResolver(MvxSimpleIoCContainer container, Type type) { _container = container; _type = type; }
            public object Resolve() => _container.IoCConstruct(_type);
        }

        readonly object _lock = new object();
        readonly Dictionary<Type, IResolver> _resolvers = new Dictionary<Type, IResolver>();
        readonly Dictionary<Type, List<Action<object>>> _waiters = new Dictionary<Type, List<Action<object>>>();

        public bool CanResolve(Type type)
        {
            lock (_lock)
                return _resolvers.ContainsKey(type);
        }

        /// <summary>False when the type is not registered or cannot be constructed.</summary>
        public bool TryResolve(Type type, out object resolved)
        {
            resolved = null;
            var resolver = ResolverOf(type);
            if (resolver == null)
                return false;
            try
            {
                resolved = resolver.Resolve();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public object Resolve(Type type)
        {
            var resolver = ResolverOf(type);
            if (resolver == null)
                throw new MvxIoCResolveException("Failed to resolve type " + type.FullName);
            return resolver.Resolve();
        }

        IResolver ResolverOf(Type type)
        {
            IResolver resolver;
            lock (_lock)
                _resolvers.TryGetValue(type, out resolver);
            return resolver;
        }

        public void RegisterType(Type interfaceType, Type constructType)
        {
            Register(interfaceType, new ConstructingResolver(this, constructType));
        }

        public void RegisterSingleton(Type interfaceType, object instance)
        {
            Register(interfaceType, new SingletonResolver(instance));
        }

        public void RegisterLazySingleton(Type interfaceType, Func<object> creator)
        {
            Register(interfaceType, new LazySingletonResolver(creator));
        }

        public void CallbackWhenRegistered(Type type, Action<object> action)
        {
            lock (_lock)
            {
                if (!_resolvers.ContainsKey(type))
                {
                    List<Action<object>> list;
                    if (!_waiters.TryGetValue(type, out list))
                        _waiters[type] = list = new List<Action<object>>();
                    list.Add(action);
                    return;
                }
            }
            action(Resolve(type));
        }

        void Register(Type type, IResolver resolver)
        {
            List<Action<object>> waiting;
            lock (_lock)
            {
                _resolvers[type] = resolver;
                if (_waiters.TryGetValue(type, out waiting))
                    _waiters.Remove(type);
            }
            if (waiting != null)
            {
                var instance = resolver.Resolve();
                foreach (var action in waiting)
                    action(instance);
            }
        }

        public object IoCConstruct(Type type)
        {
            var constructors = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                .OrderByDescending(c => c.GetParameters().Length);

            // Narrower constructors are tried when a wider one has a parameter that cannot be
            // resolved and has no default. MvvmCross itself takes only the constructor with the
            // most parameters and throws if one of them cannot be resolved.
            foreach (var constructor in constructors)
            {
                var parameters = constructor.GetParameters();
                if (!parameters.All(p => CanResolve(p.ParameterType) || p.HasDefaultValue))
                    continue;

                var arguments = parameters
                    .Select(p => CanResolve(p.ParameterType) ? Resolve(p.ParameterType) : p.DefaultValue)
                    .ToArray();
                try
                {
                    return constructor.Invoke(arguments);
                }
                catch (TargetInvocationException e) when (e.InnerException != null)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    throw;
                }
            }

            throw new MvxIoCResolveException("Failed to construct " + type.FullName + ": no public constructor whose parameters can all be resolved");
        }
    }

    public class MvxIoCResolveException : Exception
    {
        public MvxIoCResolveException(string message) : base(message) { }
        public MvxIoCResolveException(string message, Exception innerException) : base(message, innerException) { }
    }
}
