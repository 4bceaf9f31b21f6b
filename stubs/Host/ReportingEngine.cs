// Host stand-in for a reporting engine: the viewer and designer components render what they are
// handed; the Sales report's input and output types.
using Microsoft.AspNetCore.Mvc;

namespace Host;

public class SalesInput
{
    public int Top { get; set; } = 10;

    public string? Region { get; set; }
}

public class SalesOutput
{
    public string? Region { get; set; }

    public decimal Amount { get; set; }
}

public class EngineViewerViewComponent : ViewComponent
{
    public IViewComponentResult Invoke(string reportName, object? input)
    {
        var values = input?.GetType().GetProperties().Select(p => $"{p.Name} {p.GetValue(input)}") ?? [];
        return Content($"Engine viewer: {reportName}; {string.Join("; ", values)}");
    }
}

public class EngineDesignerViewComponent : ViewComponent
{
    public IViewComponentResult Invoke(string reportName, Type? inputType, Type? outputType)
    {
        return Content($"Engine designer: {reportName}; input {inputType?.Name}; output {outputType?.Name}");
    }
}
