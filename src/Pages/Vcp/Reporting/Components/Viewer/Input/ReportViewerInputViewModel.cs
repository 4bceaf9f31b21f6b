/*
 * Filled by the viewer input view component, which passes InputType's simple Name without
 * namespace as InputTypeName, so both are null together. ReportInput may be null when no input
 * object exists.
 */
using System;

namespace Ixtetor.Vcp.Reporting.Web.Pages.Vcp.Reporting.Components.Viewer.Input;

/// <summary>
/// Read-only data for the input form view.
/// </summary>
public class ReportViewerInputViewModel
{
    public Type? InputType { get; }

    public object? ReportInput { get; }

    public string? InputTypeName { get; }

    public VcpReportInfo ReportInfo { get; }

    public string ReportName { get; }

    public ReportViewerInputViewModel(VcpReportInfo reportInfo, string reportName, Type? inputType, string? inputTypeName, object? reportInput)
    {
        ReportInfo = reportInfo;
        ReportName = reportName;
        InputType = inputType;
        InputTypeName = inputTypeName;
        ReportInput = reportInput;
    }
}
