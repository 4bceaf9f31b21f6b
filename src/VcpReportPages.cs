namespace Ixtetor.Vcp.Reporting.Web;

public static class VcpReportPages
{
    public const string ViewerPageName = "Ixtetor.Vcp.Reporting.Web.Pages.Viewer";
    public const string DesignerPageName = "Ixtetor.Vcp.Reporting.Web.Pages.Designer";

    public static string GetViewerReportPageName(string reportName)
    {
        return GetReportPageName(ViewerPageName, reportName);
    }

    public static string GetDesignerReportPageName(string reportName)
    {
        return GetReportPageName(DesignerPageName, reportName);
    }

    /// <summary>
    /// Joins the two with a slash. ViewerPageName and "Sales" give
    /// "Ixtetor.Vcp.Reporting.Web.Pages.Viewer/Sales". A null reportName leaves a trailing slash.
    /// </summary>
    public static string GetReportPageName(string modelName, string reportName)
    {
        return modelName + "/" + reportName;
    }
}
