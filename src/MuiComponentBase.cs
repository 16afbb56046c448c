/*
 * Base for library components. It collects every attribute that matches no declared parameter, and
 * each instance gets its own style and class builders, both created empty.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.AspNetCore.Components;

namespace SELVILOR.MuiBlazor;

[SuppressMessage("Usage", "BL0007:Component parameters should be auto properties")]
public abstract class MuiComponentBase : ComponentBase
{
    [Parameter(CaptureUnmatchedValues = true)]
    public IReadOnlyDictionary<string, object>? UserAttributes { get; set; }

    protected StyleBuilder StyleBuilder { get; set; } = StyleBuilder.Create();

    /// <summary>
    /// ClassBuilder is also a StyleBuilder: AddStyle(string) joins class names with spaces, while
    /// the property and value overload writes CSS declarations.
    /// </summary>
    protected StyleBuilder ClassBuilder { get; set; } = StyleBuilder.Create();
}
