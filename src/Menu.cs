/*
 * Renders a div around the child content, whose class list joins the base menu class, an optional
 * dense modifier and the caller's Class.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SELVILOR.MuiBlazor;

public class Menu : MuiComponentsBase
{
    [Parameter]
    public RenderFragment? ChildContent { get; set; }
    
    [Parameter]
    public bool Dense { get; set; }
    
    /// <summary>
    /// Class is appended only when it holds non-whitespace text, so a blank value adds nothing.
    /// </summary>
    string ClassName => ClassBuilder.Create("wf-mui-menu")
        .AddClass("dense", Dense)
        .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
        .Build();

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", ClassName);
        __builder.AddContent(2, ChildContent);
        __builder.CloseElement();
    }
}
