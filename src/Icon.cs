/*
 * Renders a Material Symbols glyph in a span whose classes select the symbol font and a size.
 * Decorative icons are hidden from assistive technology. Otherwise the span is exposed as an image
 * labeled by AriaLabel.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor;
// https://m3.material.io/styles/icons/applying-icons
// material-symbols https://fonts.google.com/icons?icon.size=24&icon.color=%235f6368&icon.set=Material+Symbols


public class Icon : MuiComponentsBase
{
    [Parameter] [EditorRequired] public required MaterialSymbol MaterialSymbol { get; set; }
    [Parameter] public Size Size { get; set; } = Sizes.Medium;
    [Parameter] public bool IsDecorative { get; set; } = true;
    [Parameter] public string? AriaLabel { get; set; }
    [Parameter] public string? Title { get; set; }

    private string Classname => ClassBuilder.Create("wf-mui-icon material-symbols-outlined")
        .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
        .AddClass($"wf-mui-icon-{Size}")
        .Build();

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "span");
        __builder.AddAttribute(1, "class", Classname);
        // aria-hidden and role switch together. A decorative icon gets aria-hidden="true" and no
        // role; a non-decorative one gets role="img" and no aria-hidden.
        __builder.AddAttribute(3, "aria-hidden", IsDecorative ? "true" : null);
        __builder.AddAttribute(4, "role", IsDecorative ? null : "img");
        __builder.AddAttribute(5, "aria-label", AriaLabel);
        __builder.AddAttribute(6, "title", Title);
        // The symbol is written as the span's content, from which the symbol font draws the glyph.
        __builder.AddContent(7, MaterialSymbol);
        __builder.CloseElement();
    }
}
