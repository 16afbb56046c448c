/*
 * Base for the library's components: each instance gets its own Guid, the injected MuiTheme, and
 * optional Class and Style.
 */
using Microsoft.AspNetCore.Components;

namespace SELVILOR.MuiBlazor;

public partial class MuiComponentsBase : ComponentBase
{
    internal Guid ComponentId = Guid.NewGuid();

    [Inject] protected MuiTheme Theme { get; set; } = default!;

    [Parameter] public string? Class { get; set; }

    [Parameter] public string? Style { get; set; }

    /// <summary>
    /// Attributes not bound to a declared parameter are collected here.
    /// </summary>
    [Parameter(CaptureUnmatchedValues = true)]
    public Dictionary<string, object?> UserAttributes { get; set; } = new();
}
