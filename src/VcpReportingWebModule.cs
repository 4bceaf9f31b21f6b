/*
 * Wires the reporting web layer into the host. It registers data-annotation localization and adds
 * this assembly as an MVC application part. It also contributes the reporting menu, exposes
 * embedded files and sets up validated object mapping. Finally it protects the viewer and designer
 * pages, adds a view location expander and defines the viewer and designer style and script
 * bundles.
 */
using Microsoft.AspNetCore.Mvc.Razor;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.Extensions.DependencyInjection;
using Ixtetor.Vcp.AspNetCore.Mvc.Localization;
using Ixtetor.Vcp.AspNetCore.Mvc.UI.Bundling;
using Ixtetor.Vcp.AspNetCore.Mvc.UI.Theme.Shared;
using Ixtetor.Vcp.AutoMapper;
using Ixtetor.Vcp.GlobalFeatures;
using Ixtetor.Vcp.Modularity;
using Ixtetor.Vcp.Reporting.GlobalFeatures;
using Ixtetor.Vcp.Reporting.Localization;
using Ixtetor.Vcp.UI.Navigation;
using Ixtetor.Vcp.VirtualFileSystem;

namespace Ixtetor.Vcp.Reporting.Web;

[DependsOn(
    typeof(VcpReportingApplicationContractsModule),
    typeof(VcpReportingAspNetCoreModule),
    typeof(VcpReportingUiNavigationModule),
    typeof(VcpAspNetCoreMvcUiThemeSharedModule),
    typeof(VcpAutoMapperModule)
)]
public class VcpReportingWebModule : VcpModule
{
    public override void PreConfigureServices(ServiceConfigurationContext context)
    {
        // Validation and display messages declared in this assembly are localized with the
        // reporting resource.
        context.Services.PreConfigure<VcpMvcDataAnnotationsLocalizationOptions>(options =>
        {
            options.AddAssemblyResource(
                typeof(VcpReportingResource),
                typeof(VcpReportingWebModule).Assembly
            );
        });

        // Makes this assembly's pages and view components discoverable by MVC, without adding the
        // part again if it is already registered.
        PreConfigure<IMvcBuilder>(mvcBuilder =>
        {
            mvcBuilder.AddApplicationPartIfNotExists(typeof(VcpReportingWebModule).Assembly);
        });
    }

    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<VcpNavigationOptions>(options =>
        {
            // This contributor is what puts the Reporting item on the Main menu.
            options.MenuContributors.Add(new Menus.ReportingMenuContributor());
        });

        Configure<VcpVirtualFileSystemOptions>(options =>
        {
            // Exposes this assembly's embedded files through the virtual file system.
            options.FileSets.AddEmbedded<VcpReportingWebModule>();
        });

        context.Services.AddAutoMapperObjectMapper<VcpReportingWebModule>();
        Configure<VcpAutoMapperOptions>(options =>
        {
            // With validate: true, the mapping profiles found in this assembly are checked for
            // configuration errors.
            options.AddMaps<VcpReportingWebModule>(validate: true);
        });

        Configure<RazorPagesOptions>(options =>
        {
            // Viewer routes, with or without a report name, need only the default authorization.
            options.Conventions.AuthorizePage("/Pages/Vcp/Reporting/Viewer/{ReportName}");
            options.Conventions.AuthorizePage("/Pages/Vcp/Reporting/Viewer/");

            // Designer routes get the "Reports.Design" policy only when the global design feature
            // is on. The check runs while the options are configured, not on each request.
            if (GlobalFeatureManager.Instance.IsEnabled<ReportDesignFeature>())
            {
                options.Conventions.AuthorizePage("/Pages/Vcp/Reporting/Designer/{ReportName?}", "Reports.Design");
                options.Conventions.AuthorizePage("/Pages/Vcp/Reporting/Designer/", "Reports.Design");
            }
        });

        Configure<RazorViewEngineOptions>(options =>
        {
            // Adds the reporting expander to the locations the Razor view engine searches.
            options.ViewLocationExpanders.Add(new VcpReportingViewLocationExpander());
        });

        ConfigureBundles();
    }

    private void ConfigureBundles()
    {
        Configure<VcpBundlingOptions>(options =>
        {
            // Each bundle is named after a page constant: the viewer gets viewer.css and
            // viewer.js, and the designer gets designer.css and designer.js.
            options.StyleBundles.Configure(
                VcpReportPages.ViewerPageName,
                bundle =>
                {
                    bundle.AddFiles([
                      "/Pages/Vcp/Reporting/viewer.css"
                    ]);
                }
            );

            options.ScriptBundles.Configure(
                VcpReportPages.ViewerPageName,
                bundle =>
                {
                    bundle.AddFiles([
                     "/Pages/Vcp/Reporting/viewer.js"
                    ]);
                }
            );

            options.StyleBundles.Configure(
                VcpReportPages.DesignerPageName,
                bundle =>
                {
                    bundle.AddFiles([
                      "/Pages/Vcp/Reporting/designer.css"
                    ]);
                }
            );

            options.ScriptBundles.Configure(
                VcpReportPages.DesignerPageName,
                bundle =>
                {
                    bundle.AddFiles([
                     "/Pages/Vcp/Reporting/designer.js"
                    ]);
                }
            );
        });
    }
}
