/*
 * Carries a report name and its possibly null input object to the viewer toolbar view.
 */
namespace Ixtetor.Vcp.Reporting.Web.Pages.Vcp.Reporting.Components.Toolbar.Viewer;

public class ReportViewerToolbarViewModel
{
    public string ReportName { get; }

    public object? Input { get; }

    public ReportViewerToolbarViewModel(string reportName, object? input)
    {
        ReportName = reportName;
        Input = input;
    }
}
