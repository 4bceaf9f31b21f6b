using Microsoft.Extensions.DependencyInjection;
using Ixtetor.Vcp.Modularity;
using Ixtetor.Vcp.Reporting.Reports;

namespace Ixtetor.Vcp.Reporting;

/// <summary>
/// Registers the reports integration service over the reports of VcpReportsOptions.
/// </summary>
public class VcpReportingApplicationContractsModule : VcpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddOptions<VcpReportsOptions>();
        context.Services.AddTransient<IVcpReportsIntegrationService, VcpReportsIntegrationService>();
    }
}

/// <summary>
/// Registers the reporting context, one per request.
/// </summary>
public class VcpReportingAspNetCoreModule : VcpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddScoped<IVcpReportingContext, VcpReportingContext>();
    }
}

/// <summary>
/// Reporting navigation; the menu itself is contributed by the web module.
/// </summary>
public class VcpReportingUiNavigationModule : VcpModule
{
}
