// Stand-in for the framework's modularity: modules ordered by DependsOn, pre-configuration and
// application parts.
using System.Reflection;
using Ixtetor.Vcp.Modularity;
using Microsoft.AspNetCore.Mvc.ApplicationParts;

namespace Ixtetor.Vcp.Modularity
{
    [AttributeUsage(AttributeTargets.Class)]
    public class DependsOnAttribute : Attribute
    {
        public Type[] DependedTypes { get; }

        public DependsOnAttribute(params Type[] dependedTypes)
        {
            DependedTypes = dependedTypes;
        }
    }

    public class ServiceConfigurationContext
    {
        public IServiceCollection Services { get; }

        public ServiceConfigurationContext(IServiceCollection services)
        {
            Services = services;
        }
    }

    public abstract class VcpModule
    {
        protected internal ServiceConfigurationContext ServiceConfigurationContext { get; internal set; } = null!;

        public virtual void PreConfigureServices(ServiceConfigurationContext context)
        {
        }

        public virtual void ConfigureServices(ServiceConfigurationContext context)
        {
        }

        protected void PreConfigure<T>(Action<T> action)
        {
            ServiceConfigurationContext.Services.PreConfigure(action);
        }

        protected void Configure<T>(Action<T> action) where T : class
        {
            ServiceConfigurationContext.Services.Configure(action);
        }
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    public static class VcpModularityServiceCollectionExtensions
    {
        /// <summary>
        /// Loads TModule and its dependencies, each once and dependencies first, then runs every
        /// PreConfigureServices before every ConfigureServices.
        /// </summary>
        public static IServiceCollection AddApplication<TModule>(this IServiceCollection services) where TModule : VcpModule
        {
            var modules = new List<VcpModule>();
            AddModule(typeof(TModule), new HashSet<Type>(), modules);

            var context = new ServiceConfigurationContext(services);
            modules.ForEach(module => module.ServiceConfigurationContext = context);
            modules.ForEach(module => module.PreConfigureServices(context));
            modules.ForEach(module => module.ConfigureServices(context));
            return services;
        }

        private static void AddModule(Type moduleType, HashSet<Type> visited, List<VcpModule> modules)
        {
            if (!visited.Add(moduleType))
            {
                return;
            }

            foreach (var dependency in moduleType.GetCustomAttributes<DependsOnAttribute>().SelectMany(a => a.DependedTypes))
            {
                AddModule(dependency, visited, modules);
            }

            modules.Add((VcpModule)Activator.CreateInstance(moduleType)!);
        }

        public static void PreConfigure<T>(this IServiceCollection services, Action<T> action)
        {
            var actions = GetPreConfigureActions<T>(services);
            if (actions == null)
            {
                services.AddSingleton(actions = new List<Action<T>>());
            }

            actions.Add(action);
        }

        public static T ExecutePreConfiguredActions<T>(this IServiceCollection services, T value)
        {
            GetPreConfigureActions<T>(services)?.ForEach(action => action(value));
            return value;
        }

        private static List<Action<T>>? GetPreConfigureActions<T>(IServiceCollection services)
        {
            return (List<Action<T>>?)services
                .FirstOrDefault(d => d.ServiceType == typeof(List<Action<T>>))?.ImplementationInstance;
        }

        public static IMvcBuilder AddApplicationPartIfNotExists(this IMvcBuilder mvcBuilder, Assembly assembly)
        {
            if (!mvcBuilder.PartManager.ApplicationParts.OfType<AssemblyPart>().Any(p => p.Assembly == assembly))
            {
                foreach (var part in ApplicationPartFactory.GetApplicationPartFactory(assembly).GetApplicationParts(assembly))
                {
                    mvcBuilder.PartManager.ApplicationParts.Add(part);
                }
            }

            return mvcBuilder;
        }
    }
}
