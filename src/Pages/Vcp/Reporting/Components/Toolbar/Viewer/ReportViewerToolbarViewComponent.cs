/*
 * Renders the viewer toolbar for a report by passing the report name and its input object to the
 * toolbar view.
 */
using Microsoft.AspNetCore.Mvc;
using Ixtetor.Vcp.AspNetCore.Mvc;
using Ixtetor.Vcp.UI.Navigation;

namespace Ixtetor.Vcp.Reporting.Web.Pages.Vcp.Reporting.Components.Toolbar.Viewer;

public class ReportViewerToolbarViewComponent : VcpViewComponent
{
    protected IMenuManager MenuManager;

    public ReportViewerToolbarViewComponent(IMenuManager menuManager)
    {
        MenuManager = menuManager;
    }

    /// <summary>
    /// Runs synchronously and looks nothing up, so the view receives exactly the name and input it
    /// was given.
    /// </summary>
    public virtual IViewComponentResult Invoke(string reportName, object? input)
    {
        return View(
            "~/Pages/Vcp/Reporting/Components/Toolbar/Viewer/Default.cshtml",
            new ReportViewerToolbarViewModel(reportName, input));
    }
}
