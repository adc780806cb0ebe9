// Stand-in for MvvmCross 7 (MvvmCross, MvvmCross.IoC): the IoC container behind Mvx.IoCProvider, with constructor injection.
// MvxIoCProvider.Initialize() starts a fresh container (the setup calls it, so an app started again in one process starts clean).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.IoC;

namespace MvvmCross
{
    public static class Mvx
    {
        /// <summary>
        /// When no container exists, this starts one on first use. In MvvmCross this property gives
        /// null until setup has initialized the provider.
        /// </summary>
        public static IMvxIoCProvider IoCProvider => MvxIoCProvider.Instance ?? MvxIoCProvider.Initialize();

        public static void RegisterSingleton<TInterface>(TInterface service) where TInterface : class
            => IoCProvider.RegisterSingleton(service);

        public static void LazyConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface
            => IoCProvider.LazyConstructAndRegisterSingleton<TInterface, TType>();
    }
}

namespace MvvmCross.IoC
{
    public interface IMvxIoCProvider
    {
        T Resolve<T>() where T : class;
        bool TryResolve<T>(out T resolved) where T : class;
        void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class;
        void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class;
        // An extension in MvxIoCExtensions in MvvmCross 7; a member here, since teltaRo.cs calls it without importing MvvmCross.IoC.
        void LazyConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface;
        T IoCConstruct<T>() where T : class;
        object IoCConstruct(Type type);
    }

    public sealed class MvxIoCProvider : IMvxIoCProvider
    {
        private readonly Dictionary<Type, Func<object>> _resolvers = new Dictionary<Type, Func<object>>();

        public static IMvxIoCProvider Instance { get; private set; }

        public static IMvxIoCProvider Initialize() => Instance = new MvxIoCProvider();

        public T Resolve<T>() where T : class => (T)Resolve(typeof(T));

        public bool TryResolve<T>(out T resolved) where T : class
        {
            resolved = CanResolve(typeof(T)) ? Resolve<T>() : null;
            return resolved != null;
        }

        public void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class
            => Register(typeof(TInterface), () => theObject);

        public void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class
        {
            var gate = new object();
            TInterface instance = null;
            Register(typeof(TInterface), () =>
            {
                lock (gate)
                    return instance ??= theConstructor();
            });
        }

        public void LazyConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface
            => RegisterSingleton<TInterface>(() => IoCConstruct<TType>());

        public T IoCConstruct<T>() where T : class => (T)IoCConstruct(typeof(T));

        // The greediest public constructor whose parameters all resolve (or are optional).
        public object IoCConstruct(Type type)
        {
            foreach (var constructor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var parameters = constructor.GetParameters();
                if (parameters.All(p => CanResolve(p.ParameterType) || p.IsOptional))
                    return constructor.Invoke(BindingFlags.DoNotWrapExceptions, null,
                        parameters.Select(p => CanResolve(p.ParameterType) ? Resolve(p.ParameterType) : p.DefaultValue).ToArray(), null);
            }
            // This stub throws InvalidOperationException, where MvvmCross throws
            // MvxIoCResolveException.
            throw new InvalidOperationException("Failed to construct " + type + ": no constructor whose parameters can all be resolved");
        }

        private void Register(Type type, Func<object> resolver)
        {
            lock (_resolvers)
                _resolvers[type] = resolver;
        }

        private bool CanResolve(Type type)
        {
            lock (_resolvers)
                return _resolvers.ContainsKey(type);
        }

        private object Resolve(Type type)
        {
            Func<object> resolver;
            // An unregistered type throws InvalidOperationException in this stub, where MvvmCross
            // throws MvxIoCResolveException.
            lock (_resolvers)
                if (!_resolvers.TryGetValue(type, out resolver))
                    throw new InvalidOperationException("Failed to resolve type " + type);
            return resolver();
        }
    }

    /// <summary>
    /// This is an empty class in this stub, while the MvvmCross class implements property
    /// injection.
    /// </summary>
    public class MvxPropertyInjector
    {
    }
}
