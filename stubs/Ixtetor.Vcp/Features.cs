// Stand-in for the framework's features and global features, with the page filter that enforces
// RequiresGlobalFeature (off: 404) and RequiresFeature (off: 403) on page models.
using System.Reflection;
using Ixtetor.Vcp.GlobalFeatures;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Configuration;

namespace Ixtetor.Vcp.Features
{
    public interface IFeatureChecker
    {
        Task<bool> IsEnabledAsync(string name);
    }

    /// <summary>
    /// A feature is on when configuration "Features:&lt;name&gt;" is true.
    /// </summary>
    public class ConfigurationFeatureChecker : IFeatureChecker
    {
        private readonly IConfiguration _configuration;

        public ConfigurationFeatureChecker(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        public Task<bool> IsEnabledAsync(string name)
        {
            return Task.FromResult(_configuration.GetValue<bool>("Features:" + name));
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequiresFeatureAttribute : Attribute
    {
        public string Name { get; }

        public RequiresFeatureAttribute(string name)
        {
            Name = name;
        }
    }

    public class VcpFeaturePageFilter : IAsyncPageFilter
    {
        private readonly IFeatureChecker _featureChecker;

        public VcpFeaturePageFilter(IFeatureChecker featureChecker)
        {
            _featureChecker = featureChecker;
        }

        public Task OnPageHandlerSelectionAsync(PageHandlerSelectedContext context)
        {
            return Task.CompletedTask;
        }

        public async Task OnPageHandlerExecutionAsync(PageHandlerExecutingContext context, PageHandlerExecutionDelegate next)
        {
            var pageType = context.HandlerInstance.GetType();
            if (pageType.GetCustomAttributes<RequiresGlobalFeatureAttribute>().Any(a => !GlobalFeatureManager.Instance.IsEnabled(a.FeatureType)))
            {
                context.Result = new NotFoundResult();
                return;
            }

            foreach (var attribute in pageType.GetCustomAttributes<RequiresFeatureAttribute>())
            {
                if (!await _featureChecker.IsEnabledAsync(attribute.Name))
                {
                    context.Result = new StatusCodeResult(StatusCodes.Status403Forbidden);
                    return;
                }
            }

            await next();
        }
    }
}

namespace Ixtetor.Vcp.GlobalFeatures
{
    public class GlobalFeatureManager
    {
        public static GlobalFeatureManager Instance { get; } = new();

        private readonly HashSet<Type> _enabledFeatures = new();

        public void Enable<TFeature>()
        {
            _enabledFeatures.Add(typeof(TFeature));
        }

        public bool IsEnabled<TFeature>()
        {
            return IsEnabled(typeof(TFeature));
        }

        public bool IsEnabled(Type featureType)
        {
            return _enabledFeatures.Contains(featureType);
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequiresGlobalFeatureAttribute : Attribute
    {
        public Type FeatureType { get; }

        public RequiresGlobalFeatureAttribute(Type featureType)
        {
            FeatureType = featureType;
        }
    }
}
