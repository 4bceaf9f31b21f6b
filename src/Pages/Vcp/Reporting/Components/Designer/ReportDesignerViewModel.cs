/*
 * Data handed to the designer view, fixed at construction except IsDesignFeatureEnabled, which
 * stays settable so the view component can fill it in with an object initializer.
 */
using System;

namespace Ixtetor.Vcp.Reporting.Web.Pages.Vcp.Reporting.Components.Designer;

public class ReportDesignerViewModel
{
    public Type ComponentType { get; }

    public string ReportName { get; }

    public Type? InputType { get; }

    public Type? OutputType { get; }

    public bool IsDesignFeatureEnabled { get; set; }

    public ReportDesignerViewModel(Type componentType, string reportName, Type? inputType, Type? outputType)
    {
        ComponentType = componentType;
        ReportName = reportName;
        InputType = inputType;
        OutputType = outputType;
    }
}
