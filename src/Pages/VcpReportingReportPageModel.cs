/*
 * Shared page model for report pages that loads a report by name and prepares a bound instance of
 * its input type. A GET starts the initial load on the reporting context, then loads the report.
 * The viewer page calls LoadReportAsync again on POST. Loading checks that the report exists,
 * fetches its info, resolves the input and output types, creates and binds the input, and stores
 * the info and input on the HttpContext.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Ixtetor.Vcp.Features;
using Ixtetor.Vcp.Json;
using Ixtetor.Vcp.Localization;
using Ixtetor.Vcp.Reporting.Reports;

namespace Ixtetor.Vcp.Reporting.Web.Pages;

public abstract class VcpReportingReportPageModel : VcpReportingPageModel
{

    [BindProperty(SupportsGet = true)]
    public string? ReportName { get; set; }

    public string? ReportDisplayName { get; set; }

    public VcpReportInfo? ReportInfo { get; set; }

    public Type? ReportInputType { get; set; }

    public Type? ReportResultType { get; set; }

    [BindProperty(SupportsGet = true)]
    public object? ReportInput { get; set; }

    protected IVcpReportsIntegrationService ReportsAppService { get; }

    protected IJsonSerializer JsonSerializer => LazyServiceProvider.LazyGetRequiredService<IJsonSerializer>();

    protected IFeatureChecker FeatureChecker => LazyServiceProvider.LazyGetRequiredService<IFeatureChecker>();

    protected IVcpReportingContext VcpReportingContext => LazyServiceProvider.GetRequiredService<IVcpReportingContext>();

    public VcpReportingReportPageModel(
        IVcpReportsIntegrationService reportsAppService)
    {
        ReportsAppService = reportsAppService;
    }

    public virtual async Task<IActionResult> OnGetAsync()
    {
        VcpReportingContext.StartInitialLoad();

        await LoadReportAsync();

        return Page();
    }

    protected virtual async Task LoadReportAsync(bool tryUpdateInput = false)
    {
        var findResult = await ReportsAppService.FindReportByNameAsync(ReportName).ConfigureAwait(false);

        // An unknown name is not an error. A placeholder info built from the name alone supplies
        // the display name, and the load returns before any types or input are set.
        if (!findResult.Success)
        {
            ReportInfo = new VcpReportInfo(ReportName);
            ReportDisplayName = await ReportInfo.GetDisplayName().LocalizeAsync(StringLocalizerFactory).ConfigureAwait(false);
            return;
        }

        ReportInfo = await ReportsAppService.GetReportAsync(new GetReportInput()
        {
            Name = ReportName
        }).ConfigureAwait(false);

        // Store for next request 
        HttpContext.SetReportInfo(ReportInfo);

        ReportDisplayName = await ReportInfo.GetDisplayName().LocalizeAsync(StringLocalizerFactory).ConfigureAwait(false);

        // Both type names must be present and loadable. Type.GetType returns null for a name it
        // cannot load, and the NotNull checks below reject that.
        Check.NotNullOrWhiteSpace(ReportInfo.InputTypeName, "ReportInfo.InputTypeName");
        Check.NotNullOrWhiteSpace(ReportInfo.OutputTypeName, "ReportInfo.OutputTypeName");

        ReportInputType = Type.GetType(ReportInfo.InputTypeName);
        ReportResultType = Type.GetType(ReportInfo.OutputTypeName);

        Check.NotNull(ReportInputType, nameof(ReportInputType));
        Check.NotNull(ReportResultType, nameof(ReportResultType));
        // CreateInstance needs a public parameterless constructor on the input type. Binding then
        // runs twice. The empty prefix fills properties from plain keys such as Year. The
        // ReportInput prefix fills them from keys such as ReportInput.Year, and a value found by
        // the second pass overwrites one set by the first.
        ReportInput = Activator.CreateInstance(ReportInputType);

        // Simple types
        await TryUpdateModelAsync(ReportInput!, ReportInputType, string.Empty).ConfigureAwait(false);

        // Explicit
        await TryUpdateModelAsync(ReportInput!, ReportInputType, nameof(ReportInput)).ConfigureAwait(false);

        // Store for next request 
        HttpContext.SetReportInput(ReportInput, overwrite: true);
    }
}
