using Microsoft.AspNetCore.Mvc.Razor;

namespace Ixtetor.Vcp.Reporting.Web;

/// <summary>
/// After the default view locations, views are also looked up in /Pages/Vcp/Reporting.
/// </summary>
public class VcpReportingViewLocationExpander : IViewLocationExpander
{
    public void PopulateValues(ViewLocationExpanderContext context)
    {
    }

    public IEnumerable<string> ExpandViewLocations(ViewLocationExpanderContext context, IEnumerable<string> viewLocations)
    {
        return viewLocations.Append("/Pages/Vcp/Reporting/{0}.cshtml");
    }
}
