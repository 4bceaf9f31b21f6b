/*
 * Adds one top-level "Reporting" item, named by the shared menu prefix and shown with a globe
 * icon, to the menu named "Main"; any other menu passes through unchanged.
 */
using System.Threading.Tasks;
using Ixtetor.Vcp.UI.Navigation;

namespace Ixtetor.Vcp.Reporting.Web.Menus;

public class ReportingMenuContributor : IMenuContributor
{
    public async Task ConfigureMenuAsync(MenuConfigurationContext context)
    {
        if (context.Menu.Name == "Main")
        {
            await ConfigureMainMenuAsync(context).ConfigureAwait(false);
        }
    }

    private Task ConfigureMainMenuAsync(MenuConfigurationContext context)
    {
        context.Menu.AddItem(
            new ApplicationMenuItem(
                VcpReportingMenus.Prefix,
                "Reporting",
                icon: "fa fa-globe")
        );

        return Task.CompletedTask;
    }
}
