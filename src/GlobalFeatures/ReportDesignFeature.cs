namespace Ixtetor.Vcp.Reporting.GlobalFeatures;

/// <summary>
/// Global switch for report design: GlobalFeatureManager.Instance.Enable&lt;ReportDesignFeature&gt;().
/// </summary>
public class ReportDesignFeature
{
}
