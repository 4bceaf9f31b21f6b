/*
 * Loads a named report's metadata and its active input so the Razor page can render the report
 * viewer. OnGetAsync looks up the report, localizes its display name, then asks the active-result
 * manager for the input that matches the optional content string. Pending unit-of-work changes are
 * saved whether loading succeeds or throws.
 */
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;
using Localization.Resources.AbpUi;
using Ixtetor.Vcp.Reporting;
using Ixtetor.Vcp;
using Ixtetor.Vcp.Reporting.Web.Pages.Reporting;
using Ixtetor.Vcp.AspNetCore.Mvc.UI.Layout;
using Ixtetor.Vcp.Reporting.Localization;
using Ixtetor.Vcp.Identity;
using Ixtetor.Vcp.Reporting.OperationResults;
using System;
using Ixtetor.Vcp.Uow;


namespace Ixtetor.Vcp.Reporting.Web.Pages.Reporting
{
    public class ViewerModel : VcpReportingPageModel
    {

        public string ReportName { get; set; }

        public VcpReportInfo ReportInfo { get; set; }

        public string ReportInputContent { get; set; }


        public Type ReportInputType { get; set; }

        /// <summary>
        /// Declared dynamic because each report has its own input type, which ReportInputType
        /// records.
        /// </summary>
        public dynamic ReportInput { get; set; }

        public string ReportDisplayName { get; set; }


        /// <summary>
        /// Resolved through the lazy provider, so the service is only fetched when this property is
        /// first read.
        /// </summary>
        protected IVcpReportActiveResultManager ReportActiveResultManager => LazyServiceProvider.LazyGetRequiredService<IVcpReportActiveResultManager>();

        protected IVcpReportingPageManager ReportPageManager => LazyServiceProvider.LazyGetRequiredService<IVcpReportingPageManager>();

        protected IVcpCurrentUser CurrentUser => LazyServiceProvider.LazyGetRequiredService<IVcpCurrentUser>();

        public virtual async Task<IActionResult> OnGetAsync(string reportName, string content)
        {
            try
            {
                ReportName = reportName;

                ReportInfo = await ReportManager.GetAsync(reportName);
                ReportInputType = ReportInfo.ReportInputType;

                ReportDisplayName = ReportInfo.DisplayName.Localize(StringLocalizerFactory);

                // The query's content is only passed along; the page shows the input content
                // returned by the manager.
                var activeResult = await ReportActiveResultManager.GetAsync(ReportName, inputContent: content);
                ReportInput = activeResult.Input;

                ReportInputContent = activeResult.InputContent;


                return Page();
            }
            finally
            {
                // Runs after Page() is built or after an exception, so changes made while loading
                // are still saved.
                await CurrentUnitOfWork.SaveChangesAsync();
            }

        }


    }
}
