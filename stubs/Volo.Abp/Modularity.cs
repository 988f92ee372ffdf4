// Stand-in for the ABP Framework (Volo.Abp), which no registry here serves: only what the module calls.
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.EventBus.Distributed;
using Volo.Abp.Modularity;
using Volo.Abp.MultiTenancy;
using Volo.Abp.ObjectMapping;

namespace Volo.Abp.Modularity
{
    public abstract class AbpModule
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class DependsOnAttribute : Attribute
    {
        public Type[] DependedTypes { get; }

        public DependsOnAttribute(params Type[] dependedTypes)
        {
            DependedTypes = dependedTypes;
        }
    }
}

namespace Volo.Abp.Domain
{
    public class AbpDddDomainModule : AbpModule
    {
    }
}

namespace Volo.Abp.DependencyInjection
{
    public interface ITransientDependency
    {
    }

    public interface IAbpLazyServiceProvider : IServiceProvider
    {
    }

    public class AbpLazyServiceProvider : IAbpLazyServiceProvider
    {
        private readonly IServiceProvider serviceProvider;

        public AbpLazyServiceProvider(IServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        public object GetService(Type serviceType) => serviceProvider.GetService(serviceType);
    }
}

namespace Volo.Abp.Uow
{
    // Marker only: the in-memory store has no transactions.
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class)]
    public class UnitOfWorkAttribute : Attribute
    {
    }
}

namespace Volo.Abp
{
    // The host's start: registers the modules' services and the stand-in's own, and hands back the provider.
    public static class AbpApplicationFactory
    {
        /// <summary>
        /// ABP's Create returns an application object that must be initialized and that runs each
        /// module's configure and init steps; this stub returns a plain IServiceProvider and calls
        /// no module code.
        /// </summary>
        public static IServiceProvider Create<TStartupModule>() where TStartupModule : AbpModule
        {
            var modules = new List<Type>();
            AddModule(typeof(TStartupModule), modules);

            var services = new ServiceCollection();
            foreach (var type in modules.Select(m => m.Assembly).Distinct().SelectMany(a => a.GetTypes()))
            {
                if (type.IsClass && !type.IsAbstract && !type.IsGenericTypeDefinition && typeof(ITransientDependency).IsAssignableFrom(type))
                {
                    services.AddTransient(type);
                    // Every interface of the class is registered here, whereas ABP's default
                    // convention exposes the class and only the interfaces named after it.
                    foreach (var serviceType in type.GetInterfaces())
                    {
                        services.AddTransient(serviceType, type);
                    }
                }
            }

            services.AddSingleton<ICurrentTenant, CurrentTenant>();
            services.AddSingleton<IObjectMapper, MapsterObjectMapper>();
            services.AddSingleton(typeof(IRepository<,>), typeof(InMemoryRepository<,>));
            services.AddSingleton<IDistributedEventBus, InProcessDistributedEventBus>();
            services.AddTransient<IAbpLazyServiceProvider, AbpLazyServiceProvider>();
            return services.BuildServiceProvider();
        }

        private static void AddModule(Type moduleType, List<Type> modules)
        {
            if (modules.Contains(moduleType))
            {
                return;
            }
            modules.Add(moduleType);
            foreach (var dependedType in moduleType.GetCustomAttributes<DependsOnAttribute>().SelectMany(d => d.DependedTypes))
            {
                AddModule(dependedType, modules);
            }
        }
    }
}
