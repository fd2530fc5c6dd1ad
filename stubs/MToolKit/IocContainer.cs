// Stand-in for the maker's MToolKit toolkit (MVVM framework): written from SoltaRix's callers.
using System;
using System.Collections.Generic;

namespace MToolKit.MVVM.Framework
{
    /// <summary>
    /// Registers implementations by service type; each service and each named object is created once, on first use.
    /// </summary>
    public static class IocContainer
    {
        private static readonly Dictionary<Type, Type> registrations = new Dictionary<Type, Type>();
        private static readonly Dictionary<string, object> instances = new Dictionary<string, object>();

        public static void Register<TService, TImpl>() where TImpl : TService
        {
            lock (instances)
            {
                registrations[typeof(TService)] = typeof(TImpl);
                instances.Remove(typeof(TService).FullName);
            }
        }

        public static T Resolve<T>()
        {
            Type impl;
            lock (instances)
            {
                if (!registrations.TryGetValue(typeof(T), out impl))
                {
                    impl = typeof(T);
                }
            }
            return (T)GetOrCreate(typeof(T).FullName, impl);
        }

        public static T Resolve<T>(string name)
        {
            return (T)GetOrCreate(name, typeof(T));
        }

        private static object GetOrCreate(string key, Type type)
        {
            lock (instances)
            {
                if (instances.TryGetValue(key, out object instance))
                {
                    return instance;
                }
            }
            // created outside the lock: a constructor may resolve other objects
            object created = Activator.CreateInstance(type);
            lock (instances)
            {
                if (!instances.ContainsKey(key))
                {
                    instances[key] = created;
                }
                return instances[key];
            }
        }
    }
}
