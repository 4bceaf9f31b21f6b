/*
 * Keeps three independent flags for initial load, viewer and designer, which callers set one by
 * one; nothing ties them together, so one context can be both viewer and designer.
 */
namespace Ixtetor.Vcp.Reporting;

/// <summary>
/// What the current request does with its report: initial load, viewer, designer.
/// </summary>
public interface IVcpReportingContext
{
    bool IsInitialLoad { get; }

    bool IsViewer { get; }

    bool IsDesigner { get; }

    void StartInitialLoad();

    void SetAsViewer(bool isViewer);

    void SetAsDesigner(bool isDesigner);
}

public class VcpReportingContext : IVcpReportingContext
{
    public bool IsInitialLoad { get; private set; }

    public bool IsViewer { get; private set; }

    public bool IsDesigner { get; private set; }

    /// <summary>
    /// This only turns the flag on, and nothing in this class ever sets IsInitialLoad back to
    /// false.
    /// </summary>
    public void StartInitialLoad()
    {
        IsInitialLoad = true;
    }

    public void SetAsViewer(bool isViewer)
    {
        IsViewer = isViewer;
    }

    public void SetAsDesigner(bool isDesigner)
    {
        IsDesigner = isDesigner;
    }
}
