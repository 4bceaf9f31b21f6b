// Stand-in for the framework's MVC layer: the lazy service provider, the page model and view
// component bases, the page layout, the page toolbar and data-annotation localization options.
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using Ixtetor.Vcp.DependencyInjection;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Mvc.ViewComponents;
using Microsoft.Extensions.Localization;

namespace Ixtetor.Vcp.DependencyInjection
{
    /// <summary>
    /// Resolves from the request's services and keeps what it resolved.
    /// </summary>
    public class VcpLazyServiceProvider : IServiceProvider
    {
        private readonly IServiceProvider _serviceProvider;
        private readonly Dictionary<Type, object?> _cachedServices = new();

        public VcpLazyServiceProvider(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public object? GetService(Type serviceType)
        {
            if (!_cachedServices.TryGetValue(serviceType, out var service))
            {
                _cachedServices[serviceType] = service = _serviceProvider.GetService(serviceType);
            }

            return service;
        }

        public T LazyGetRequiredService<T>() where T : notnull
        {
            return this.GetRequiredService<T>();
        }
    }
}

namespace Ixtetor.Vcp.AspNetCore.Mvc.UI.RazorPages
{
    public abstract class VcpPageModel : PageModel
    {
        private VcpLazyServiceProvider? _lazyServiceProvider;

        protected VcpLazyServiceProvider LazyServiceProvider => _lazyServiceProvider ??= new(HttpContext.RequestServices);

        protected IStringLocalizerFactory StringLocalizerFactory => LazyServiceProvider.LazyGetRequiredService<IStringLocalizerFactory>();

        protected Type? LocalizationResourceType { get; set; }

        protected Type? ObjectMapperContext { get; set; }

        protected virtual void ValidateModel()
        {
            if (!ModelState.IsValid)
            {
                throw new ValidationException("ModelState is not valid: " + string.Join(" ",
                    ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)));
            }
        }
    }
}

namespace Ixtetor.Vcp.AspNetCore.Mvc
{
    public abstract class VcpViewComponent : ViewComponent
    {
        private VcpLazyServiceProvider? _lazyServiceProvider;

        protected VcpLazyServiceProvider LazyServiceProvider => _lazyServiceProvider ??= new(HttpContext.RequestServices);
    }
}

namespace Ixtetor.Vcp.AspNetCore.Mvc.UI.Layout
{
    public interface IPageLayout
    {
        ContentLayout Content { get; }
    }

    public class PageLayout : IPageLayout
    {
        public ContentLayout Content { get; } = new();
    }

    public class ContentLayout
    {
        public string? Title { get; set; }

        public List<string> BreadCrumb { get; } = new();

        public string? MenuItemName { get; set; }
    }
}

namespace Ixtetor.Vcp.AspNetCore.Mvc.UI.Theme.Shared.Pages.Shared.Components.VcpPageToolbar
{
    /// <summary>
    /// Nothing contributes toolbar items, so the toolbar of every page is empty.
    /// </summary>
    public class VcpPageToolbarViewComponent : ViewComponent
    {
        public IViewComponentResult Invoke(string pageName)
        {
            var toolbar = new TagBuilder("div");
            toolbar.AddCssClass("vcp-page-toolbar");
            toolbar.Attributes["data-page-name"] = pageName;
            return new HtmlContentViewComponentResult(toolbar);
        }
    }
}

namespace Ixtetor.Vcp.AspNetCore.Mvc.Localization
{
    /// <summary>
    /// Data-annotation texts of the models in an assembly are localized through its resource type.
    /// </summary>
    public class VcpMvcDataAnnotationsLocalizationOptions
    {
        public Dictionary<Assembly, Type> AssemblyResources { get; } = new();

        public void AddAssemblyResource(Type resourceType, params Assembly[] assemblies)
        {
            foreach (var assembly in assemblies)
            {
                AssemblyResources[assembly] = resourceType;
            }
        }
    }
}
