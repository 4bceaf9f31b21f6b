/*
 * Options that name the component types rendered by the viewer and designer views.
 */
using System;

namespace Ixtetor.Vcp.Reporting.Web;

public class VcpReportingWebOptions
{
    public Type ViewerComponentType { get; set; }
    public Type DesignerComponentType { get; set; }
}
