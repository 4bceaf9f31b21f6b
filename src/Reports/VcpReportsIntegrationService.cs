/*
 * Looks up reports in the options' report list. FindReportByNameAsync only says whether a name is
 * registered, while GetReportAsync returns the report or throws KeyNotFoundException; both go
 * through the same overridable FindReport.
 */
using Microsoft.Extensions.Options;

namespace Ixtetor.Vcp.Reporting.Reports;

/// <summary>
/// The reports that the application registers.
/// </summary>
public class VcpReportsOptions
{
    public List<VcpReportInfo> Reports { get; } = new();
}

public class VcpReportsIntegrationService : IVcpReportsIntegrationService
{
    protected VcpReportsOptions Options { get; }

    public VcpReportsIntegrationService(IOptions<VcpReportsOptions> options)
    {
        Options = options.Value;
    }

    public virtual Task<FindReportResult> FindReportByNameAsync(string? name)
    {
        return Task.FromResult(new FindReportResult { Success = FindReport(name) != null });
    }

    public virtual Task<VcpReportInfo> GetReportAsync(GetReportInput input)
    {
        return Task.FromResult(FindReport(input.Name)
            ?? throw new KeyNotFoundException($"There is no report named '{input.Name}'."));
    }

    /// <summary>
    /// The match is exact and case-sensitive, and List.Find returns the first hit, so a duplicate
    /// name later in the list is never found.
    /// </summary>
    protected virtual VcpReportInfo? FindReport(string? name)
    {
        return Options.Reports.Find(report => report.Name == name);
    }
}
