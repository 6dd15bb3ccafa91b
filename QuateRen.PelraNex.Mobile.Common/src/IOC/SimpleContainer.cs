/*
 * Provides a small dependency container that stores fixed instances and factory delegates per
 * service type, and an IOCResolver that reads them back. Registrations append to one of two
 * dictionaries keyed by service type. The resolver holds the container's ResolveAll method, so it
 * always sees the current registrations. Resolution returns stored instances first, then the
 * output of each factory, computed lazily while the sequence is enumerated. Single-object lookups
 * take the first element, so an instance registration wins over any factory registered for the
 * same type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using QuateRen.PelraNex.Mobile.Common.Interfaces;

namespace QuateRen.PelraNex.Mobile.Common.IOC
{
    public class SimpleContainer : IDependencyContainer
    {
        /// <summary>
        /// Built once in the constructor and handed both to callers and to every factory
        /// invocation, so factories can resolve their own dependencies.
        /// </summary>
        readonly IResolver _resolver;
        /// <summary>
        /// Ready-made objects, keyed by the generic argument they were registered under rather than
        /// their runtime type; a lookup by an implementation type will not find an object
        /// registered under its interface.
        /// </summary>
        readonly Dictionary<Type, List<object>> _services;
        /// <summary>
        /// Factories run anew on every resolution, so each enumeration can yield fresh objects.
        /// </summary>
        readonly Dictionary<Type, List<Func<IResolver, object>>> _registeredServices;

        public SimpleContainer()
        {
            _resolver           = new IOCResolver(ResolveAll);
            _services           = new Dictionary<Type, List<object>>();
            _registeredServices = new Dictionary<Type, List<Func<IResolver, object>>>();
        }

        public IResolver GetResolver()
        {
            return _resolver;
        }

        /// <summary>
        /// Appends rather than replaces: registering twice for the same type keeps both, and
        /// Resolve returns the earlier one.
        /// </summary>
        public IDependencyContainer Register<T>(T instance) where T : class
        {
            var type = typeof(T);
            List<object>? instances;
            if (!_services.TryGetValue(type, out instances))
            {
                instances = new List<object>();
                _services.Add(type, instances);
            }

            instances.Add(instance);

            return this;
        }
        public IDependencyContainer Register<T, TImpl>() where T : class where TImpl : class, T
        {
            // Wraps TImpl in a factory that ignores the resolver and builds a new TImpl on each
            // resolution; TImpl needs a public parameterless constructor, and a missing one only
            // fails at resolve time.
            return this.Register(new Func<IResolver, T>(t =>
            {
                return (T) Activator.CreateInstance<TImpl>();
            }));
        }

        /// <summary>
        /// Unlike Register&lt;T, TImpl&gt;, the object is created here, at registration, and stored
        /// as an instance, so every resolution returns that same object and construction errors
        /// surface immediately.
        /// </summary>
        public IDependencyContainer RegisterSingle<T, TImpl>() where T : class where TImpl : class, T
        {
            var type = typeof(T);

            List<object>? instances;
            if (!_services.TryGetValue(type, out instances))
            {
                instances = new List<object>();
                _services.Add(type, instances);
            }

            TImpl instance = (TImpl)Activator.CreateInstance(typeof(TImpl));

            instances.Add(instance);

            return this;
        }

        public IDependencyContainer Register<T>(Type type) where T : class
        {
            return Register(typeof(T), type);
        }

        /// <summary>
        /// Nothing checks that impl is assignable to type; a mismatch shows up as an
        /// InvalidCastException when ResolveAll&lt;T&gt; enumerates the result.
        /// </summary>
        public IDependencyContainer Register(Type type, Type impl)
        {
            List<Func<IResolver, object>>? funcs;
            if (!_registeredServices.TryGetValue(type, out funcs))
            {
                funcs = new List<Func<IResolver, object>>();
                _registeredServices.Add(type, funcs);
            }

            funcs.Add(new Func<IResolver, object>(t => Activator.CreateInstance(impl)));

            return this;
        }

        public IDependencyContainer Register<T>(Func<IResolver, T> func) where T : class
        {
            var type = typeof(T);
            List<Func<IResolver, object>>? funcs;
            if (!_registeredServices.TryGetValue(type, out funcs))
            {
                funcs = new List<Func<IResolver, object>>();
                _registeredServices.Add(type, funcs);
            }

            funcs.Add(func);

            return this;
        }


        /// <summary>
        /// Order is all stored instances in registration order, then factory results in
        /// registration order; an unknown type yields an empty sequence, never null.
        /// </summary>
        IEnumerable<object> ResolveAll(Type type)
        {
            List<object>? instances;
            List<Func<IResolver, object>>? funcs;
            if (_services.TryGetValue(type, out instances))
            {
                foreach (var obj in instances)
                {
                    yield return obj;
                }
            }

            if (_registeredServices.TryGetValue(type, out funcs))
            {
                foreach (var f in funcs)
                {
                    // Runs only when the consumer pulls this element, so Resolve, which stops
                    // after the first element, invokes at most the first factory.
                    yield return f.Invoke(_resolver);
                }
            }
        }

        public IDependencyContainer RegisterSingle<T>(T instance) where T : class
        {
            var type = typeof(T);
            List<object>? instances;
            if (!_services.TryGetValue(type, out instances))
            {
                instances = new List<object>();
                _services.Add(type, instances);
            }

            instances.Add(instance);

            return this;
        }
    }

    public class IOCResolver : IResolver
    {
        /// <summary>
        /// ResolveObjectDelegate
        /// </summary>
        private readonly Func<Type, IEnumerable<object>> _resolveObjectDelegate;


        /// <summary>
        /// Constructor
        /// </summary>
        internal IOCResolver(Func<Type, IEnumerable<object>> resolveObjectDelegate)
        {
            _resolveObjectDelegate = resolveObjectDelegate;
        }

        /// <summary>
        /// Resolve
        /// </summary>
        public T Resolve<T>() where T : class
        {
            // Returns null when nothing is registered for T, because FirstOrDefault on an empty
            // sequence gives the default of a reference type.
            return ResolveAll<T>().FirstOrDefault<T>();
        }

        /// <summary>
        /// Resolve
        /// </summary>
        public object Resolve(Type type)
        {
            return ResolveAll(type).FirstOrDefault();
        }

        /// <summary>
        /// Resolve collections
        /// </summary>
        public IEnumerable<T> ResolveAll<T>() where T : class
        {
            return _resolveObjectDelegate(typeof(T)).Cast<T>();
        }

        /// <summary>
        /// Resolve collections
        /// </summary>
        public IEnumerable<object> ResolveAll(Type type)
        {
            return _resolveObjectDelegate(type);
        }

        /// <summary>
        /// Is Registered
        /// </summary>
        public bool IsRegistered(Type type)
        {
            // Resolving to test registration may run a factory and create an object as a side
            // effect.
            return (Resolve(type) != null);
        }

        /// <summary>
        /// Is Registered
        /// </summary>
        public bool IsRegistered<T>() where T : class
        {
            return (Resolve<T>() != null);
        }
    }
}
