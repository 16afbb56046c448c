/*
 * Renders a div with class wf-mui-tooltip that holds the child content, followed by a span with
 * role tooltip showing Text. The span's classes come from the base tooltip class, the lower-cased
 * Position name, and Class when it is not blank. Style and any UserAttributes are also placed on
 * the span.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SELVILOR.MuiBlazor;

public class Tooltip : MuiComponentsBase
{
    [Parameter]
    public RenderFragment ChildContent { get; set; } = default!;

    [Parameter]
    public string Text
    {
        get;
        set;
    }

    [Parameter]
    public TooltipPosition Position
    {
        get;
        set;
    }
    /// <summary>
    /// Position's enum name is lower-cased to form the position class, so the matching CSS rules
    /// must use lower-case names.
    /// </summary>
    private string ClassName =>
    ClassBuilder.Create("wf-mui-tooltip-text")
                    .AddClass(Position.ToString().ToLower())
                    .AddClass(Class, when: !string.IsNullOrWhiteSpace(Class))
                    .Build();
    
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "wf-mui-tooltip");
        __builder.AddContent(2, ChildContent);
        __builder.AddMarkupContent(3, "\n    ");
        __builder.OpenElement(4, "span");
        __builder.AddAttribute(5, "role", "tooltip");
        // Text serves both as the accessible label and as the visible content.
        __builder.AddAttribute(6, "aria-label", Text);
        __builder.AddAttribute(7, "class", ClassName);
        __builder.AddAttribute(8, "style", Style);
        // UserAttributes are added after class and style, so a class or style key among them
        // replaces those values.
        __builder.AddMultipleAttributes(9, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(((global::System.Collections.Generic.IEnumerable<global::System.Collections.Generic.KeyValuePair<string, object>>)(UserAttributes))));
        __builder.AddContent(10, Text);
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
