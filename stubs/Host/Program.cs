// Host stand-in: the application that loads the reporting module, with a stand-in sign-in
// (/Account/Login?userName=&permissions=&ReturnUrl=, no password; each permission becomes a claim).
using System.Security.Claims;
using Host;
using Ixtetor.Vcp.GlobalFeatures;
using Ixtetor.Vcp.Reporting;
using Ixtetor.Vcp.Reporting.GlobalFeatures;
using Ixtetor.Vcp.Reporting.Reports;
using Ixtetor.Vcp.Reporting.Web;
using Ixtetor.Vcp.VirtualFileSystem;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Options;

GlobalFeatureManager.Instance.Enable<ReportDesignFeature>();

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddApplication<VcpReportingWebModule>();
builder.Services.Configure<VcpReportsOptions>(options => options.Reports.Add(new VcpReportInfo("Sales")
{
    DisplayName = "Sales report",
    InputTypeName = typeof(SalesInput).AssemblyQualifiedName,
    OutputTypeName = typeof(SalesOutput).AssemblyQualifiedName
}));
builder.Services.Configure<VcpReportingWebOptions>(options =>
{
    options.ViewerComponentType = typeof(EngineViewerViewComponent);
    options.DesignerComponentType = typeof(EngineDesignerViewComponent);
});
builder.Services.AddAuthentication(CookieAuthenticationDefaults.AuthenticationScheme).AddCookie(options =>
    options.Events.OnRedirectToAccessDenied = context =>
    {
        context.Response.StatusCode = StatusCodes.Status403Forbidden;
        return Task.CompletedTask;
    });
builder.Services.AddAuthorization(options =>
    options.AddPolicy("Reports.Design", policy => policy.RequireClaim("Permission", "Reports.Design")));
builder.Services.AddDistributedMemoryCache().AddSession();

var app = builder.Build();
var fileSets = app.Services.GetRequiredService<IOptions<VcpVirtualFileSystemOptions>>().Value.FileSets;
app.UseStaticFiles(new StaticFileOptions { FileProvider = new CompositeFileProvider(fileSets) });
app.UseSession();
app.UseAuthentication();
app.UseAuthorization();
app.MapGet("/Account/Login", async (HttpContext context, string? userName, string? permissions, string? returnUrl) =>
{
    if (string.IsNullOrWhiteSpace(userName))
    {
        return Results.Content("Sign in at /Account/Login?userName=ann&permissions=Reports.Design&ReturnUrl=/Reporting");
    }

    var claims = (permissions ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries)
        .Select(permission => new Claim("Permission", permission))
        .Append(new Claim(ClaimTypes.Name, userName));
    await context.SignInAsync(new ClaimsPrincipal(new ClaimsIdentity(claims, CookieAuthenticationDefaults.AuthenticationScheme)));
    return Results.LocalRedirect(returnUrl ?? "/Reporting");
});
app.MapRazorPages();
app.Run();
