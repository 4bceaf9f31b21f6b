namespace Ixtetor.Vcp.Reporting.Reports;

public interface IVcpReportsIntegrationService
{
    Task<FindReportResult> FindReportByNameAsync(string? name);

    /// <summary>
    /// Throws for a report name that is not registered.
    /// </summary>
    Task<VcpReportInfo> GetReportAsync(GetReportInput input);
}

public class GetReportInput
{
    public string? Name { get; set; }
}

public class FindReportResult
{
    public bool Success { get; set; }
}
