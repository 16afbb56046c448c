/*
 * Renders one carousel slide as a div with a group role and the "slide" role description. The
 * caller's Label is its aria-label, and it wraps ChildContent.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SELVILOR.MuiBlazor;

public class CarouselItem : MuiComponentsBase
{
    [Parameter]
    [EditorRequired]
    public string Label { get; set; } = string.Empty;

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    /// <summary>
    /// A caller's Class is appended to the base item class only when it is not blank.
    /// </summary>
    private string ClassName => ClassBuilder.Create("wf-mui-carousel-item")
        .AddClass(Class, !string.IsNullOrWhiteSpace(Class)).Build();

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddMultipleAttributes(1, UserAttributes);
        __builder.AddAttribute(2, "class", ClassName);
        __builder.AddAttribute(3, "style", Style);
        __builder.AddAttribute(4, "role", "group");
        __builder.AddAttribute(5, "aria-roledescription", "slide");
        __builder.AddAttribute(6, "aria-label", Label);
        __builder.AddContent(7, ChildContent);
        __builder.CloseElement();
    }
}
