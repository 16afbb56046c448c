using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SELVILOR.MuiBlazor;

/// <summary>
/// What Container and FluidContainer share. Each cascades itself under its own type, since a
/// cascading parameter is matched by the value's type, so a SideMenu inside finds it and reports
/// its width. The class names avoid "wf-mui-container", the popover provider's class.
/// </summary>
public abstract class LayoutContainerBase<TSelf> : MuiComponentsBase
    where TSelf : LayoutContainerBase<TSelf>
{
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    /// <summary>
    /// The width in px of a SideMenu inside, which the content is offset by. Set by the SideMenu.
    /// </summary>
    public int MenuWidth { get; set; }

    /// <summary>
    /// The SideMenu sets MenuWidth after this container has rendered, so it asks for a new render.
    /// </summary>
    public void Rerender() => InvokeAsync(StateHasChanged);

    protected abstract string SizeClass { get; }

    private string ClassName => ClassBuilder.Create("wf-mui-layout-container")
        .AddClass(SizeClass)
        .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
        .Build();

    private string Styles => StyleBuilder.Create()
        .AddStyle("padding-inline-start", MenuWidth.ToPx(), MenuWidth > 0)
        .AddStyle(Style, !string.IsNullOrWhiteSpace(Style))
        .Build();

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddMultipleAttributes(1, UserAttributes);
        __builder.AddAttribute(2, "class", ClassName);
        __builder.AddAttribute(3, "style", Styles);
        __builder.OpenComponent<CascadingValue<TSelf>>(4);
        __builder.AddComponentParameter(5, "Value", (TSelf)this);
        __builder.AddComponentParameter(6, "IsFixed", true);
        __builder.AddComponentParameter(7, "ChildContent", ChildContent);
        __builder.CloseComponent();
        __builder.CloseElement();
    }
}

/// <summary>
/// A centred container whose maximum width is set by its Size.
/// </summary>
public class Container : LayoutContainerBase<Container>
{
    [Parameter]
    public ContainerSize Size { get; set; } = ContainerSizes.Lg;

    protected override string SizeClass => $"wf-mui-layout-container-{Size}";
}

/// <summary>
/// A container that spans the whole width.
/// </summary>
public class FluidContainer : LayoutContainerBase<FluidContainer>
{
    protected override string SizeClass => "wf-mui-layout-container-fluid";
}
