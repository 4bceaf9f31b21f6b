/*
 * Viewer page model that requires authorization under the default policy. A POST calls
 * ValidateModel, then reloads the report so the input is bound again, and then renders the page.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Ixtetor.Vcp.Reporting.Reports;

namespace Ixtetor.Vcp.Reporting.Web.Pages.Reporting;

[Authorize]
public class ViewerModel : VcpReportingReportPageModel
{
    public ViewerModel(IVcpReportsIntegrationService reportsAppService) : base(reportsAppService)
    {
    }

    public virtual async Task<IActionResult> OnPostAsync()
    {
        ValidateModel();

        // Get again if it's changed
        await LoadReportAsync(tryUpdateInput: true);

        return Page();
    }
}
