namespace Ixtetor.Vcp.Reporting.Localization;

/// <summary>
/// Texts of the reporting module, in VcpReportingResource.resx beside this class.
/// </summary>
public class VcpReportingResource
{
}
