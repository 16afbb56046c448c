using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SELVILOR.MuiBlazor;

/// <summary>
/// A surface that slides in from the start or the end of the page. The stylesheet keeps it off
/// screen until it carries wf-mui-drawer-open.
/// </summary>
public class Drawer : MuiComponentsBase
{
    [Parameter]
    public bool Opened { get; set; }

    [Parameter]
    public DrawerPosition Position { get; set; } = DrawerPosition.Start;

    /// <summary>
    /// A CSS length. Null takes the theme's drawer width for the position.
    /// </summary>
    [Parameter]
    public string? Width { get; set; }

    /// <summary>
    /// A modal drawer is announced as a dialog that keeps the rest of the page inert.
    /// </summary>
    [Parameter]
    public bool IsModal { get; set; }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    private string ClassName => ClassBuilder.Create("wf-mui-drawer")
        .AddClass(Position == DrawerPosition.End ? "wf-mui-drawer-end" : "wf-mui-drawer-start")
        .AddClass("wf-mui-drawer-open", Opened)
        .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
        .Build();

    private string Styles => StyleBuilder.Create()
        .AddStyle("width", Width ?? (Position == DrawerPosition.End ? Theme.Drawer.WidthEnd : Theme.Drawer.WidthStart))
        .AddStyle(Style, !string.IsNullOrWhiteSpace(Style))
        .Build();

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "aside");
        __builder.AddMultipleAttributes(1, UserAttributes);
        __builder.AddAttribute(2, "class", ClassName);
        __builder.AddAttribute(3, "style", Styles);
        __builder.AddAttribute(4, "role", IsModal ? "dialog" : null);
        __builder.AddAttribute(5, "aria-modal", IsModal ? "true" : null);
        __builder.AddAttribute(6, "aria-hidden", Opened ? null : "true");
        __builder.AddContent(7, ChildContent);
        __builder.CloseElement();
    }
}
