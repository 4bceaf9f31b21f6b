// Stand-in for the framework's shared theme module: Razor Pages with the pre-configured MVC builder
// actions, localization and the services of this stand-in.
using Ixtetor.Vcp.AspNetCore.Mvc.Localization;
using Ixtetor.Vcp.AspNetCore.Mvc.UI.Layout;
using Ixtetor.Vcp.Features;
using Ixtetor.Vcp.Json;
using Ixtetor.Vcp.Modularity;
using Ixtetor.Vcp.UI.Navigation;
using Microsoft.AspNetCore.Mvc;

namespace Ixtetor.Vcp.AspNetCore.Mvc.UI.Theme.Shared;

public class VcpAspNetCoreMvcUiThemeSharedModule : VcpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        var services = context.Services;
        var dataAnnotationsOptions = services.ExecutePreConfiguredActions(new VcpMvcDataAnnotationsLocalizationOptions());

        services.AddLocalization();
        var mvcBuilder = services.AddRazorPages()
            .AddDataAnnotationsLocalization(options => options.DataAnnotationLocalizerProvider = (type, factory) =>
                factory.Create(dataAnnotationsOptions.AssemblyResources.GetValueOrDefault(type.Assembly) ?? type))
            .AddApplicationPartIfNotExists(typeof(VcpAspNetCoreMvcUiThemeSharedModule).Assembly);
        services.ExecutePreConfiguredActions(mvcBuilder);

        Configure<MvcOptions>(options => options.Filters.Add<VcpFeaturePageFilter>());
        services.AddScoped<IPageLayout, PageLayout>();
        services.AddTransient<IMenuManager, MenuManager>();
        services.AddTransient<IFeatureChecker, ConfigurationFeatureChecker>();
        services.AddSingleton<IJsonSerializer, VcpSystemTextJsonSerializer>();
    }
}
