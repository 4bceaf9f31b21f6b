/*
 * Renders the report viewer. It marks the shared reporting context as being in viewer mode before
 * building the view model, then passes the configured viewer component type, the report name and
 * the input object to the viewer view.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;
using Ixtetor.Vcp.AspNetCore.Mvc;

namespace Ixtetor.Vcp.Reporting.Web.Pages.Vcp.Reporting.Components.Viewer;

public class ReportViewerViewComponent : VcpViewComponent
{
    protected VcpReportingWebOptions Options { get; }

    protected IVcpReportingContext VcpReportingContext => LazyServiceProvider.LazyGetRequiredService<IVcpReportingContext>();

    public ReportViewerViewComponent(IOptions<VcpReportingWebOptions> options)
    {
        Options = options.Value;
    }

    public virtual IViewComponentResult Invoke(string reportName, object? input)
    {
        VcpReportingContext.SetAsViewer(true);

        return View(
            "~/Pages/Vcp/Reporting/Components/Viewer/Default.cshtml",
            new ReportViewerViewModel(
                Options.ViewerComponentType,
                reportName,
                input));
    }
}
