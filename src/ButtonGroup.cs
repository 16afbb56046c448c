/*
 * Renders a div with role group around its child buttons, carrying the library's group class plus
 * any Class the caller passes.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SELVILOR.MuiBlazor;

/// <summary>
/// Groups buttons under one accessible name. Disabled is announced on the group; each child
/// button carries its own disabled state.
/// </summary>
public class ButtonGroup : MuiComponentsBase
{
    [Parameter]
    public string? Label { get; set; }

    [Parameter]
    public bool Disabled { get; set; }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    private string ClassName => ClassBuilder.Create("wf-mui-button-group")
        .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
        .Build();

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        // Splatted first, so the class, style, role and aria attributes written after it override
        // any caller attribute of the same name.
        __builder.AddMultipleAttributes(1, UserAttributes);
        __builder.AddAttribute(2, "class", ClassName);
        __builder.AddAttribute(3, "style", Style);
        __builder.AddAttribute(4, "role", "group");
        __builder.AddAttribute(5, "aria-label", Label);
        // Always written: bool.ToString gives True or False, lowered here to the ARIA values true
        // and false.
        __builder.AddAttribute(6, "aria-disabled", Disabled.ToString().ToLowerInvariant());
        __builder.AddContent(7, ChildContent);
        __builder.CloseElement();
    }
}
