/*
 * Renders child content in a span whose classes combine the color, variant and size values, plus
 * any caller Class. Unless IsInteractive is set, the whole chip is marked aria-hidden, so
 * assistive technology skips its content.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SELVILOR.MuiBlazor;

public class Chip : MuiComponentsBase
{
    [Parameter] public RenderFragment? ChildContent { get; set; }
    [Parameter] public Variant? Variant { get; set; } = Variants.Filled;
    [Parameter] public ColorCodeName Color { get; set; } = ColorCodes.Primary;
    [Parameter] public Size Size { get; set; } = Sizes.Medium;
    [Parameter] public bool IsInteractive { get; set; } = false;

    
    
    private string ClassName {
        get {
            return ClassBuilder.Create("wf-mui-chip")
                .AddClass("wf-mui-chip-" + Color.Value)
                .AddClass("wf-mui-chip-" + (Variant?.Value ?? Variants.Filled.Value))
                .AddClass("wf-mui-chip-" + Size.Value)
                .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
                .Build();
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "span");
        __builder.AddMultipleAttributes(1, UserAttributes);
        __builder.AddAttribute(2, "class", ClassName);
        __builder.AddAttribute(3, "aria-hidden", IsInteractive ? null : "true");
        __builder.AddContent(4, ChildContent);
        __builder.CloseElement();
    }
}
