/*
 * Renders an unordered list element whose class joins the fixed list class, any caller-supplied
 * Class and, when Dense is true, a dense modifier. Caller attributes are splatted first, so the
 * computed class and style written after them replace any same-named entries.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SELVILOR.MuiBlazor;

public class List : MuiComponentsBase
{
    [Parameter]
    public RenderFragment? ChildContent {
        get;
        set;
    }

    [Parameter]
    public bool Dense {
        get;
        set;
    }

    /// <summary>
    /// A null or whitespace-only Class is skipped, so Dense alone yields the base class plus the
    /// dense modifier.
    /// </summary>
    private string ClassName =>
        ClassBuilder.Create("wf-mui-list")
            .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
            .AddClass("wf-mui-list-dense", Dense)
            .Build();

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "ul");
        __builder.AddMultipleAttributes(1, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, object>>>(UserAttributes));
        __builder.AddAttribute(2, "class", ClassName);
        __builder.AddAttribute(3, "style", Style);
        __builder.AddContent(4, ChildContent);
        __builder.CloseElement();
    }
}
