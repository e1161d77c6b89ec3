/*
 * Resolves services by type from three tables: instances registered directly, factories registered
 * per type, and the cached results of those factories. GetService looks in the cache and the
 * instances first, runs a factory only on a miss, and caches what the factory returns. Any factory
 * failure or absence becomes a NotSupportedException. Override wraps a provider in a
 * DelegatingServiceProvider, which answers the types registered on it and forwards every other
 * request to the wrapped provider.
 */
using System;
using System.Collections.Generic;
using Welrotec.PatchPublisher.Core.Settings;

namespace Welrotec.PatchPublisher.Daemon
{
    public abstract class ServiceProvider : IServiceProvider, IDisposable
    {
        private readonly Dictionary<Type, Func<IServiceProvider, object>> providers = new Dictionary<Type, Func<IServiceProvider, object>>();
        private readonly Dictionary<Type, object>                         services = new Dictionary<Type, object>();
        private readonly Dictionary<Type, object>                         dynamicServices = new Dictionary<Type, object>();

        protected virtual void ValidateRegistration<T>(T service, string name)
        {
            if (service == null)
                throw new ArgumentNullException(name);
        }

        public void Register<T>(T service)
        {
            ValidateRegistration(service, nameof(service));
            // Dictionary.Add throws ArgumentException when the type is already present, so each
            // type can be registered only once per provider.
            services.Add(typeof(T), service);
        }

        public void Register<T>(Func<IServiceProvider, object> provider)
        {
            ValidateRegistration(provider, nameof(provider));
            providers.Add(typeof(T), provider);
        }

        public virtual object GetService(Type serviceType)
        {
            // The service thread and the service control handler (OnCustomCommand) resolve
            // services at the same time; one lock keeps a factory from running twice for a type.
            lock (dynamicServices)
            {
                return GetServiceLocked(serviceType);
            }
        }

        private object GetServiceLocked(Type serviceType)
        {
            // A stored null counts as a miss, so lookup moves on to the factories.
            if ((dynamicServices.TryGetValue(serviceType, out var service) ||
                services.TryGetValue(serviceType, out service)) && service != null)
            {
                DaemonLogger.Log.Trace($"GetService({serviceType.Name}) returning cached {service.GetType().Name}");
                return service;
            }

            if (providers.TryGetValue(serviceType, out var provider))
            {
                try
                {
                    // The factory receives this provider, so any dependencies it asks for resolve
                    // through the same layer. The nested GetService on the same thread re-enters
                    // the lock, which Monitor allows.
                    service = provider(this);
                }
                catch (Exception ex)
                {
                    DaemonLogger.Log.Trace($"GetService({serviceType.Name}): {ex.GetType().Name}");
                    // A NotSupportedException from a nested lookup passes through unwrapped;
                    // anything else is wrapped together with the service name.
                    if (ex is NotSupportedException) throw;
                    throw new NotSupportedException($"Error providing service {serviceType.Name}", ex);
                }
                // A null result is not cached, so this request throws below and the factory runs
                // again on the next request.
                if (service != null)
                {
                    dynamicServices.Add(serviceType, service);
                    DaemonLogger.Log.Trace($"GetService({serviceType.Name}) caching new {service.GetType().Name}");
                    return service;
                }
            }

            if (!(this is DelegatingServiceProvider))
                DaemonLogger.Log.Trace($"GetService({serviceType.Name}) not available");

            throw new NotSupportedException($"No registered service or provider for {serviceType.Name}");
        }

        public void ResetDynamicServices()
        {
            // Factory results are disposed and dropped, so the next request runs the factory
            // again. Directly registered instances stay in place.
            foreach (var disposable in dynamicServices.Values)
                if (disposable is IDisposable d)
                    d.Dispose();

            dynamicServices.Clear();
        }

        public void Dispose()
        {
            // Cached factory results are disposed before the registered instances.
            ResetDynamicServices();
            foreach (var disposable in services.Values)
                if (disposable is IDisposable disposable2)
                    disposable2.Dispose();

            services.Clear();
            providers.Clear();
        }

        public virtual ServiceProvider Override<T>(T service)
        {
            return new DelegatingServiceProvider(this).Override(service);
        }

        public virtual ServiceProvider Override<T>(Func<IServiceProvider, object> provider)
        {
            return new DelegatingServiceProvider(this).Override<T>(provider);
        }

        private sealed class DelegatingServiceProvider : ServiceProvider
        {
            private readonly IServiceProvider delegatingProvider;

            protected override void ValidateRegistration<T>(T service, string name)
            {
                // Overrides allow null returns.
            }

            public DelegatingServiceProvider(IServiceProvider serviceProvider)
            {
                delegatingProvider = serviceProvider;
            }

            public override ServiceProvider Override<T>(T service)
            {
                // Later overrides go into this same layer, so chaining Override calls builds one
                // wrapper rather than a stack.
                Register(service);
                return this;
            }

            public override ServiceProvider Override<T>(Func<IServiceProvider, object> provider)
            {
                Register<T>(provider);
                return this;
            }

            public override object GetService(Type serviceType)
            {
                // A type registered here is answered by this layer alone, even when its instance
                // is null. A null override with no factory therefore ends in NotSupportedException
                // instead of reaching the wrapped provider.
                if (services.ContainsKey(serviceType) || providers.ContainsKey(serviceType))
                    return base.GetService(serviceType);

                return delegatingProvider.GetService(serviceType);
            }
        }

    }
}
