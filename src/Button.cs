using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor;

/// <summary>
/// A text button. Without a Variant it takes the theme's DefaultButtonVariant, so one setting
/// styles every button of an app.
/// </summary>
public class Button : MuiComponentsBase
{
    [Parameter]
    public ButtonVariant? Variant { get; set; }

    [Parameter]
    public ButtonType Type { get; set; } = ButtonType.Button;

    [Parameter]
    public EventCallback<MouseEventArgs> OnClick { get; set; }

    [Parameter]
    public string? AriaLabel { get; set; }

    [Parameter]
    public bool Disabled { get; set; }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    private ButtonVariant EffectiveVariant => Variant ?? Theme.LayoutProperties.DefaultButtonVariant;

    private string ClassName => ClassBuilder.Create("wf-mui-button")
        .AddClass($"wf-mui-button-{EffectiveVariant.ToString().ToLowerInvariant()}")
        .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
        .Build();

    /// <summary>
    /// The browser raises no click on a disabled button, but a click dispatched by other code
    /// still reaches here, so Disabled is checked again.
    /// </summary>
    private Task OnClickHandler(MouseEventArgs args) => Disabled ? Task.CompletedTask : OnClick.InvokeAsync(args);

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "button");
        __builder.AddMultipleAttributes(1, UserAttributes);
        // The enum names the HTML type attribute's values, which HTML writes in lower case.
        __builder.AddAttribute(2, "type", Type.ToString().ToLowerInvariant());
        __builder.AddAttribute(3, "class", ClassName);
        __builder.AddAttribute(4, "style", Style);
        __builder.AddAttribute(5, "aria-label", AriaLabel);
        __builder.AddAttribute(6, "disabled", Disabled);
        __builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClickHandler));
        __builder.AddContent(8, ChildContent);
        __builder.CloseElement();
    }
}
