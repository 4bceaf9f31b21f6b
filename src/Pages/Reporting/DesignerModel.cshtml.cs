/*
 * Page model for the report designer, reachable only when the global ReportDesignFeature, the
 * "VcpReporting.ReportDesignEnable" feature and the "Reports.Design" policy all allow it.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Ixtetor.Vcp.Features;
using Ixtetor.Vcp.GlobalFeatures;
using Ixtetor.Vcp.Reporting.GlobalFeatures;
using Ixtetor.Vcp.Reporting.Reports;

namespace Ixtetor.Vcp.Reporting.Web.Pages.Reporting;

[RequiresGlobalFeature(typeof(ReportDesignFeature))]
[RequiresFeature("VcpReporting.ReportDesignEnable")]
[Authorize("Reports.Design")]
public class DesignerModel : VcpReportingReportPageModel
{
    public DesignerModel(IVcpReportsIntegrationService reportsAppService) : base(reportsAppService)
    {
    }

    public override async Task<IActionResult> OnGetAsync()
    {
        // With no report name, the request is redirected to the new-report designer route and
        // keeps the current query string; otherwise the shared base load runs.
        if (string.IsNullOrWhiteSpace(ReportName))
        {
            return Redirect($"/Vcp/Reporting/Designer/NewReport/{Request.QueryString}");
        }

        return await base.OnGetAsync().ConfigureAwait(false);
    }
}
