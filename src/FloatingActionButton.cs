using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor;

/// <summary>
/// A native-button floating action trigger with an optional descriptive label.
/// </summary>
public class FloatingActionButton : MuiComponentsBase
{
    /// <summary>
    /// Gets or sets the Material Symbol shown in the button.
    /// </summary>
    [Parameter]
    public MaterialSymbol? Icon { get; set; }

    /// <summary>
    /// Gets or sets the permitted FAB footprint.
    /// </summary>
    [Parameter]
    public Size Size { get; set; } = Sizes.Medium;

    /// <summary>
    /// Gets or sets whether to use the wider extended treatment.
    /// </summary>
    [Parameter]
    public bool Extended { get; set; }

    /// <summary>
    /// Gets or sets the label text shown in the extended treatment.
    /// </summary>
    [Parameter]
    public string? Label { get; set; }

    /// <summary>
    /// Gets or sets the custom visible content.
    /// </summary>
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    /// <summary>
    /// Gets or sets the accessible name.
    /// </summary>
    [Parameter]
    public string? AriaLabel { get; set; }

    /// <summary>
    /// Gets or sets whether user interaction is disabled.
    /// </summary>
    [Parameter]
    public bool Disabled { get; set; }

    /// <summary>
    /// Gets or sets the mouse-click callback.
    /// </summary>
    [Parameter]
    public EventCallback<MouseEventArgs> OnClick { get; set; }

    private string ClassName =>
        ClassBuilder.Create("wf-mui-fab")
            .AddClass($"wf-mui-fab-{Size}")
            .AddClass("wf-mui-fab-extended", Extended)
            .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
            .Build();

    /// <summary>
    /// Checks Disabled as well, in case the native disabled attribute does not block the event.
    /// </summary>
    private Task HandleClickAsync(MouseEventArgs args) =>
        Disabled ? Task.CompletedTask : OnClick.InvokeAsync(args);

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
#pragma warning disable BL0006
        __builder.OpenElement(0, "button");
        __builder.AddMultipleAttributes(1, UserAttributes);
        __builder.AddAttribute(2, "type", "button");
        __builder.AddAttribute(3, "class", ClassName);
        __builder.AddAttribute(4, "style", Style);
        // The disabled attribute is applied after UserAttributes, so it overrides any caller value
        // with the same name.
        __builder.AddAttribute(5, "disabled", Disabled);
        // When AriaLabel is null the attribute is left out and the name comes from the content.
        __builder.AddAttribute(6, "aria-label", AriaLabel);
        __builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClickAsync));
        if (Icon is not null)
        {
            __builder.OpenComponent<Icon>(8);
            __builder.AddComponentParameter(9, "MaterialSymbol", Icon);
            __builder.AddComponentParameter(10, "IsDecorative", true);
            __builder.CloseComponent();
        }
        // Label and ChildContent are rendered only in the extended treatment; otherwise only the
        // icon is visible, so AriaLabel must provide the name.
        if (Extended)
        {
            __builder.OpenElement(11, "span");
            __builder.AddAttribute(12, "class", "wf-mui-fab-label");
            __builder.AddContent(13, Label);
            __builder.AddContent(14, ChildContent);
            __builder.CloseElement();
        }
        __builder.CloseElement();
#pragma warning restore BL0006
    }
}
