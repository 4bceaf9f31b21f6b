// Stand-in for the framework's navigation: menus built by running every menu contributor.
using Microsoft.Extensions.Options;

namespace Ixtetor.Vcp.UI.Navigation;

public interface IMenuContributor
{
    Task ConfigureMenuAsync(MenuConfigurationContext context);
}

public class MenuConfigurationContext
{
    public ApplicationMenu Menu { get; }

    public MenuConfigurationContext(ApplicationMenu menu)
    {
        Menu = menu;
    }
}

public class ApplicationMenu
{
    public string Name { get; }

    public List<ApplicationMenuItem> Items { get; } = new();

    public ApplicationMenu(string name)
    {
        Name = name;
    }

    public ApplicationMenu AddItem(ApplicationMenuItem item)
    {
        Items.Add(item);
        return this;
    }
}

public class ApplicationMenuItem
{
    public string Name { get; }

    public string DisplayName { get; }

    public string? Url { get; }

    public string? Icon { get; }

    public ApplicationMenuItem(string name, string displayName, string? url = null, string? icon = null)
    {
        Name = name;
        DisplayName = displayName;
        Url = url;
        Icon = icon;
    }
}

public class VcpNavigationOptions
{
    public List<IMenuContributor> MenuContributors { get; } = new();
}

public interface IMenuManager
{
    Task<ApplicationMenu> GetAsync(string name);
}

public class MenuManager : IMenuManager
{
    private readonly VcpNavigationOptions _options;

    public MenuManager(IOptions<VcpNavigationOptions> options)
    {
        _options = options.Value;
    }

    public async Task<ApplicationMenu> GetAsync(string name)
    {
        var context = new MenuConfigurationContext(new ApplicationMenu(name));
        foreach (var contributor in _options.MenuContributors)
        {
            await contributor.ConfigureMenuAsync(context);
        }

        return context.Menu;
    }
}
