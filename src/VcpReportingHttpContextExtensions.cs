using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Ixtetor.Vcp.Json;

namespace Ixtetor.Vcp.Reporting;

/// <summary>
/// Keeps the report and its input in the session, as JSON, for the next request.
/// </summary>
public static class VcpReportingHttpContextExtensions
{
    public const string ReportInfoKey = "VcpReporting.ReportInfo";
    public const string ReportInputKey = "VcpReporting.ReportInput";

    public static void SetReportInfo(this HttpContext httpContext, VcpReportInfo reportInfo)
    {
        SetJson(httpContext, ReportInfoKey, reportInfo, overwrite: true);
    }

    /// <summary>
    /// Without overwrite, an input already in the session stays.
    /// </summary>
    public static void SetReportInput(this HttpContext httpContext, object? reportInput, bool overwrite = false)
    {
        SetJson(httpContext, ReportInputKey, reportInput, overwrite);
    }

    private static void SetJson(HttpContext httpContext, string key, object? value, bool overwrite)
    {
        if (!overwrite && httpContext.Session.Keys.Contains(key))
        {
            return;
        }

        httpContext.Session.SetString(key, httpContext.RequestServices.GetRequiredService<IJsonSerializer>().Serialize(value));
    }
}
