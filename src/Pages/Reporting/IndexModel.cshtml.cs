/*
 * Page model for the reporting index page; its GET handler does no work.
 */
namespace Ixtetor.Vcp.Reporting.Web.Pages.Reporting;

public class IndexModel : VcpReportingPageModel
{
    public void OnGet()
    {

    }
}
