using Ixtetor.Vcp.Localization;
using Ixtetor.Vcp.Reporting.Localization;

namespace Ixtetor.Vcp.Reporting;

/// <summary>
/// A report: its name, display name and the assembly-qualified names of its input and output types.
/// </summary>
public class VcpReportInfo
{
    public string Name { get; }

    public string? DisplayName { get; set; }

    public string? InputTypeName { get; set; }

    public string? OutputTypeName { get; set; }

    public VcpReportInfo(string name)
    {
        Name = name;
    }

    /// <summary>
    /// The VcpReportingResource text keyed by DisplayName, else by Name; a missing key shows itself.
    /// </summary>
    public ILocalizableString GetDisplayName()
    {
        return new LocalizableString(typeof(VcpReportingResource), DisplayName ?? Name);
    }
}
