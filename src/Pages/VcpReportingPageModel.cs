/*
 * Base for reporting pages that sets them to use the reporting localization resource and this
 * module's object-mapper context.
 */
using Ixtetor.Vcp.AspNetCore.Mvc.UI.RazorPages;
using Ixtetor.Vcp.Reporting.Localization;

namespace Ixtetor.Vcp.Reporting.Web.Pages;

public abstract class VcpReportingPageModel : VcpPageModel
{
    protected VcpReportingPageModel()
    {
        LocalizationResourceType = typeof(VcpReportingResource);
        ObjectMapperContext = typeof(VcpReportingWebModule);
    }
}
