/*
 * Holds the name that the reporting menu contributor gives its top-level menu item.
 */
namespace Ixtetor.Vcp.Reporting.Web.Menus;

public class VcpReportingMenus
{
    public const string Prefix = "VcpReporting";

}
