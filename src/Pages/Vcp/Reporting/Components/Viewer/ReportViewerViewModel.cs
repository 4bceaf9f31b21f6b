/*
 * Data for the viewer view: which component type renders the report, for which report, and with
 * what input object.
 */
using System;

namespace Ixtetor.Vcp.Reporting.Web.Pages.Vcp.Reporting.Components.Viewer;

public class ReportViewerViewModel
{
    public Type ComponentType { get; }

    public string ReportName { get; }

    public object? Input { get; }

    public ReportViewerViewModel(Type componentType, string reportName, object? input)
    {
        ComponentType = componentType;
        ReportName = reportName;
        Input = input;
    }
}
