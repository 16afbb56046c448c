/*
 * Renders one div whose classes carry the alert's severity and variant, with the caller's style,
 * extra attributes and child content passed through. Defaults are Info and Filled.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SELVILOR.MuiBlazor;

public class Alert : MuiComponentsBase
{
    [Parameter]
    public Severity Severity { get; set; } = Severity.Info;

    [Parameter]
    public Variant Variant { get; set; } = Variants.Filled;

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    /// <summary>
    /// Severity and variant go in as their lowercased ToString text, so the default Severity.Info
    /// adds wf-mui-alert-info. A blank Class adds nothing.
    /// </summary>
    string ClassName =>
    ClassBuilder.Create("wf-mui-alert")
        .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
        .AddClass($"wf-mui-alert-{Severity.ToString().ToLower()}")
        .AddClass($"wf-mui-alert-{Variant.ToString().ToLower()}")
        .Build();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", ClassName);
        builder.AddAttribute(2, "style", Style);
        builder.AddMultipleAttributes(3, UserAttributes);
        builder.AddContent(4, ChildContent);
        builder.CloseElement();
    }
}
