/*
 * Renders the input form for a report viewer. When the caller passes no input type, it resolves
 * one. It then hands the report info, name, type, type name and input object to the input view.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;
using Ixtetor.Vcp.AspNetCore.Mvc;

namespace Ixtetor.Vcp.Reporting.Web.Pages.Vcp.Reporting.Components.Viewer.Input;

public class ReportViewerInputViewComponent : VcpViewComponent
{
    protected VcpReportingWebOptions Options { get; }

    public ReportViewerInputViewComponent(IOptions<VcpReportingWebOptions> options)
    {
        Options = options.Value;
    }

    public virtual Task<IViewComponentResult> InvokeAsync(VcpReportInfo reportInfo, string reportName,
        Type? inputType, object? input)
    {
        // A passed-in type always wins. Otherwise the type named in the report info is loaded,
        // falling back to the runtime type of the input object. If the info names no type, or both
        // lookups fail, the type and its name stay null.
        if (inputType == null && !string.IsNullOrWhiteSpace(reportInfo.InputTypeName))
        {
            inputType = Type.GetType(reportInfo.InputTypeName) ?? input?.GetType();
        }

        return Task.FromResult<IViewComponentResult>(View("~/Pages/Vcp/Reporting/Components/Viewer/Input/Default.cshtml",
            new ReportViewerInputViewModel(
                reportInfo,
                reportName,
                inputType,
                inputType?.Name,
                input)));
    }
}
