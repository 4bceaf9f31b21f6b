/*
 * Renders the report designer for a named report. It works out whether design is allowed and marks
 * the shared reporting context as being in designer mode. It then passes the configured designer
 * component type, the report name and the optional input and output types to the designer view.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;
using Ixtetor.Vcp.AspNetCore.Mvc;
using Ixtetor.Vcp.Features;
using Ixtetor.Vcp.GlobalFeatures;
using Ixtetor.Vcp.Reporting.GlobalFeatures;

namespace Ixtetor.Vcp.Reporting.Web.Pages.Vcp.Reporting.Components.Designer;

public class ReportDesignerViewComponent : VcpViewComponent
{
    protected VcpReportingWebOptions Options { get; }

    protected IVcpReportingContext VcpReportingContext => LazyServiceProvider.LazyGetRequiredService<IVcpReportingContext>();

    protected IFeatureChecker FeatureChecker => LazyServiceProvider.LazyGetRequiredService<IFeatureChecker>();

    public ReportDesignerViewComponent(IOptions<VcpReportingWebOptions> options)
    {
        Options = options.Value;
    }

    public virtual async Task<IViewComponentResult> InvokeAsync(string reportName, Type? inputType, Type? outputType)
    {
        // Design counts as enabled only when the application-wide ReportDesignFeature and the
        // "VcpReporting.ReportDesignEnable" feature are both on. The global check runs first, so
        // the async feature lookup is skipped when the global feature is off.
        var isDesignFeatureEnabled = GlobalFeatureManager.Instance.IsEnabled<ReportDesignFeature>()
            && (await FeatureChecker.IsEnabledAsync("VcpReporting.ReportDesignEnable").ConfigureAwait(false));

        // The designer flag is set even when design is disabled; in that case the view model
        // carries IsDesignFeatureEnabled = false.
        VcpReportingContext.SetAsDesigner(true);

        return View(
            "~/Pages/Vcp/Reporting/Components/Designer/Default.cshtml",
            new ReportDesignerViewModel(
                Options.DesignerComponentType,
                reportName,
                inputType,
                outputType)
            {
                IsDesignFeatureEnabled = isDesignFeatureEnabled
            });
    }
}
