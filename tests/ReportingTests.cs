/*
 * Runs the host in memory through WebApplicationFactory and checks the reporting module end to
 * end: the menu item, the viewer's query and form binding, the designer's permission and feature
 * gates, page names and how the input component picks its type. Most tests sign in first through
 * the host's query-string login, and the returned client keeps that cookie for later requests.
 * Tests that need another report or other configuration build a derived factory with
 * WithWebHostBuilder, so the shared fixture stays unchanged.
 */
using System.Net;
using System.Text.RegularExpressions;
using Host;
using Ixtetor.Vcp.Reporting.Reports;
using Ixtetor.Vcp.Reporting.Web.Pages.Vcp.Reporting.Components.Viewer.Input;
using Ixtetor.Vcp.UI.Navigation;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.Mvc.ViewComponents;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Xunit;

namespace Ixtetor.Vcp.Reporting.Web.Tests;

public class ReportingTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly WebApplicationFactory<Program> _factory;

    public ReportingTests(WebApplicationFactory<Program> factory)
    {
        _factory = factory;
    }

    /// <summary>
    /// Calls the host's login endpoint with a fixed user name and comma-separated permissions; an
    /// empty string signs in a user with no Permission claim. Redirects are not followed, so
    /// callers can inspect the 302 and its Location.
    /// </summary>
    private async Task<HttpClient> SignInAsync(string permissions = "", WebApplicationFactory<Program>? factory = null)
    {
        var client = (factory ?? _factory).CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
        await client.GetAsync("/Account/Login?userName=ann&permissions=" + permissions);
        return client;
    }

    [Fact]
    public async Task Main_menu_gets_the_reporting_item_and_other_menus_stay_empty()
    {
        var menuManager = _factory.Services.GetRequiredService<IMenuManager>();
        var item = Assert.Single((await menuManager.GetAsync("Main")).Items);
        Assert.Equal(("VcpReporting", "Reporting", "fa fa-globe", null), (item.Name, item.DisplayName, item.Icon, item.Url));
        Assert.Empty((await menuManager.GetAsync("Other")).Items);
    }

    [Fact]
    public async Task Viewer_renders_the_report_with_the_input_bound_from_the_query()
    {
        var client = await SignInAsync();
        // Top appears twice and the checks expect 4, so the prefixed ReportInput.Top wins over the
        // bare Top=3; Region=North still reaches both the engine viewer text and the designer
        // link.
        var response = await client.GetAsync("/Reporting/Viewer/Sales?Top=3&ReportInput.Top=4&Region=North");
        var html = await response.Content.ReadAsStringAsync();

        Assert.Contains("<title>Sales report</title>", html);
        Assert.Contains("<li id=\"VcpReporting\">", html);
        Assert.Contains("<input name=\"ReportInput.Top\" value=\"4\" />", html);
        Assert.Contains("href=\"/Vcp/Reporting/Designer/Sales?Top=4&amp;Region=North\"", html);
        Assert.Contains("Engine viewer: Sales; Top 4; Region North", html);
        Assert.Contains("<link rel=\"stylesheet\" href=\"/Pages/Vcp/Reporting/viewer.css\" />", html);
        Assert.Contains("<script src=\"/Pages/Vcp/Reporting/viewer.js\"></script>", html);
        // The viewer must start a session, since the response is expected to set a session cookie.
        Assert.Contains(response.Headers.GetValues("Set-Cookie"), cookie => cookie.StartsWith(".AspNetCore.Session="));
        Assert.Contains("#ReportViewerComponent", await client.GetStringAsync("/Pages/Vcp/Reporting/viewer.css"));
    }

    [Fact]
    public async Task Viewer_shows_an_unknown_report_without_parameters_and_sends_anonymous_users_to_sign_in()
    {
        // An unknown name is not an error: the raw name becomes the title and no input fields are
        // drawn, even with Top in the query.
        var html = await (await SignInAsync()).GetStringAsync("/Reporting/Viewer/Nope?Top=3");
        Assert.Contains("<title>Nope</title>", html);
        Assert.DoesNotContain("ReportInput.Top", html);

        // A client that never signed in is sent to the cookie scheme's default login path, which
        // the host's endpoint serves.
        var anonymous = _factory.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
        var response = await anonymous.GetAsync("/Reporting/Viewer/Sales");
        Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
        Assert.Equal("/Account/Login", response.Headers.Location!.AbsolutePath);
    }

    [Fact]
    public async Task Viewer_fails_for_a_report_whose_type_names_do_not_resolve()
    {
        // This derived factory adds a report whose type names cannot be loaded; the shared fixture
        // registers only Sales.
        var factory = _factory.WithWebHostBuilder(builder => builder.ConfigureTestServices(services =>
            services.Configure<VcpReportsOptions>(options => options.Reports.Add(
                new VcpReportInfo("Broken") { InputTypeName = "No.Such.Input", OutputTypeName = "No.Such.Output" }))));

        var response = await (await SignInAsync(factory: factory)).GetAsync("/Reporting/Viewer/Broken");
        Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        Assert.Contains("ArgumentNullException", await response.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task Posting_the_input_form_rebinds_the_input_and_shows_validation_messages()
    {
        var client = await SignInAsync();
        var form = await client.GetStringAsync("/Reporting/Viewer/Sales?Top=3");
        // Takes the anti-forgery token from the rendered form so the posts below pass validation;
        // the client's cookies carry the matching token cookie.
        var token = Regex.Match(form, "__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)").Groups[1].Value;

        async Task<string> PostAsync(string top)
        {
            var content = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["ReportInput.Top"] = top,
                ["__RequestVerificationToken"] = token
            });
            return await (await client.PostAsync("/Reporting/Viewer/Sales", content)).Content.ReadAsStringAsync();
        }

        Assert.Contains("Engine viewer: Sales; Top 9;", await PostAsync("9"));
        // A non-numeric Top fails model binding, and the message comes back HTML-encoded, hence
        // &#x27; for each quote.
        Assert.Contains("The value &#x27;abc&#x27; is not valid for Top.", await PostAsync("abc"));
    }

    [Fact]
    public async Task Designer_is_behind_its_permission_and_feature_and_redirects_a_missing_name()
    {
        var designer = await SignInAsync("Reports.Design");
        var redirect = await designer.GetAsync("/Vcp/Reporting/Designer?Top=10");
        // With no report name the designer redirects to NewReport and keeps the query string; the
        // expected Location has a slash before the query.
        Assert.Equal("/Vcp/Reporting/Designer/NewReport/?Top=10", redirect.Headers.Location!.OriginalString);

        var html = await designer.GetStringAsync("/Vcp/Reporting/Designer/Sales");
        Assert.Contains("Engine designer: Sales; input SalesInput; output SalesOutput", html);
        Assert.Contains("<link rel=\"stylesheet\" href=\"/Pages/Vcp/Reporting/designer.css\" />", html);

        var withoutPermission = await (await SignInAsync()).GetAsync("/Vcp/Reporting/Designer/Sales");
        // Without Reports.Design the host's cookie handler answers 403 instead of redirecting to
        // an access-denied page.
        Assert.Equal(HttpStatusCode.Forbidden, withoutPermission.StatusCode);

        // Only this factory turns the designer feature off through configuration; the feature
        // checker reads Features:<name> as a boolean and refuses with 403, not the 404 used for a
        // disabled global feature.
        var featureOff = _factory.WithWebHostBuilder(builder => builder.ConfigureAppConfiguration((_, configuration) =>
            configuration.AddInMemoryCollection(new Dictionary<string, string?> { ["Features:VcpReporting.ReportDesignEnable"] = "false" })));
        var refused = await (await SignInAsync("Reports.Design", featureOff)).GetAsync("/Vcp/Reporting/Designer/Sales");
        Assert.Equal(HttpStatusCode.Forbidden, refused.StatusCode);
    }

    [Fact]
    public async Task Index_page_renders_from_its_view()
    {
        // The client never signed in and follows redirects, so the index must render for anonymous
        // users.
        Assert.Contains("<h1>Reporting</h1>", await _factory.CreateClient().GetStringAsync("/Reporting"));
    }

    [Fact]
    public void Page_names_join_the_page_and_the_report()
    {
        // Each name is the page's full name, a slash and the report name; the viewer and designer
        // names differ only in the page part.
        Assert.Equal("Ixtetor.Vcp.Reporting.Web.Pages.Viewer/Sales", VcpReportPages.GetViewerReportPageName("Sales"));
        Assert.Equal("Ixtetor.Vcp.Reporting.Web.Pages.Designer/Sales", VcpReportPages.GetDesignerReportPageName("Sales"));
    }

    [Fact]
    public async Task Input_component_takes_the_passed_type_then_the_report_type_then_the_input_type()
    {
        // The component is built directly with default options and outside any request, so only
        // its InvokeAsync logic runs.
        var component = new ReportViewerInputViewComponent(Options.Create(new VcpReportingWebOptions()));

        async Task<Type?> ResolveAsync(Type? inputType, string inputTypeName)
        {
            var reportInfo = new VcpReportInfo("Sales") { InputTypeName = inputTypeName };
            var result = (ViewViewComponentResult)await component.InvokeAsync(reportInfo, "Sales", inputType, new SalesOutput());
            return ((ReportViewerInputViewModel)result.ViewData!.Model!).InputType;
        }

        // Traced precedence: a passed type wins even over a valid name; with none passed,
        // InputTypeName is loaded; when that name does not resolve, the output object's type,
        // SalesOutput, is used.
        Assert.Equal(typeof(string), await ResolveAsync(typeof(string), typeof(SalesInput).AssemblyQualifiedName!));
        Assert.Equal(typeof(SalesInput), await ResolveAsync(null, typeof(SalesInput).AssemblyQualifiedName!));
        Assert.Equal(typeof(SalesOutput), await ResolveAsync(null, "No.Such.Input"));
    }
}
