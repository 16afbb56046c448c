/*
 * Renders one option button of a typed segmented group. The option reads its selected state,
 * effective disabled state and tab stop from the cascading group. It registers with the group when
 * initialized and unregisters when disposed. A click passes the option to the group's SelectAsync,
 * and focus on an enabled option is reported to the group, which decides the resulting state. A
 * selected option shows a check icon in front of its own icon and content.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor;

/// <summary>
/// A single option in a <see cref="SegmentedButtonGroup{T}"/>.
/// </summary>
/// <typeparam name="T">The selectable value type.</typeparam>
public class SegmentedButton<T> : MuiComponentsBase, IDisposable
{
    /// <summary>
    /// Gets the cascading group.
    /// </summary>
    [CascadingParameter]
    public SegmentedButtonGroup<T>? Group { get; set; }

    /// <summary>
    /// Gets or sets the value this option represents.
    /// </summary>
    [Parameter, EditorRequired]
    public T Value { get; set; } = default!;

    /// <summary>
    /// Gets or sets the option's visible content.
    /// </summary>
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    /// <summary>
    /// Gets or sets an optional leading or supplementary Material Symbol.
    /// </summary>
    [Parameter]
    public MaterialSymbol? Icon { get; set; }

    /// <summary>
    /// Gets or sets the accessible name.
    /// </summary>
    [Parameter]
    public string? AriaLabel { get; set; }

    /// <summary>
    /// Gets or sets whether this option is disabled.
    /// </summary>
    [Parameter]
    public bool Disabled { get; set; }

    /// <summary>
    /// A disabled group disables every option whatever its own setting; the null-forgiving access
    /// depends on OnInitialized having rejected a missing group.
    /// </summary>
    internal bool IsDisabled => Disabled || Group!.Disabled;

    private bool Selected => Group!.IsSelected(Value);

    private string ClassName =>
        ClassBuilder.Create("wf-mui-segmented-button")
            .AddClass("wf-mui-segmented-button-selected", Selected)
            .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
            .Build();

    protected override void OnInitialized()
    {
        // The cascade is matched by type, so a group with a different T does not supply this value
        // and the component fails at initialization.
        if (Group is null)
        {
            throw new InvalidOperationException(
                "SegmentedButton requires a SegmentedButtonGroup of the same type.");
        }
        Group.Register(this);
    }

    /// <summary>
    /// No disabled check here, because the rendered button gets the native disabled attribute, and
    /// disabled buttons do not raise click events.
    /// </summary>
    private Task HandleClickAsync() => Group!.SelectAsync(this);

    private void HandleFocus()
    {
        if (!IsDisabled)
        {
            Group!.Focused(this);
        }
    }

    public void Dispose()
    {
        // Null-conditional because Dispose can run for a component whose initialization threw for
        // a missing group.
        Group?.Unregister(this);
        GC.SuppressFinalize(this);
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
#pragma warning disable BL0006
        __builder.OpenElement(0, "button");
        __builder.AddMultipleAttributes(1, UserAttributes);
        __builder.AddAttribute(2, "type", "button");
        __builder.AddAttribute(3, "class", ClassName);
        __builder.AddAttribute(4, "style", Style);
        // Added with no value, so it renders as a bare marker attribute.
        __builder.AddAttribute(5, "data-wf-mui-segment");
        __builder.AddAttribute(6, "disabled", IsDisabled);
        __builder.AddAttribute(7, "aria-label", AriaLabel);
        __builder.AddAttribute(8, "aria-pressed", Selected.ToString().ToLowerInvariant());
        // Only the option the group gives tab index 0 enters the tab order; every other option
        // gets -1.
        __builder.AddAttribute(9, "tabindex", Group!.TabIndex(this) == 0 ? "0" : "-1");
        __builder.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClickAsync));
        __builder.AddAttribute(11, "onfocus", EventCallback.Factory.Create<FocusEventArgs>(this, HandleFocus));
        // The check icon is decorative and comes before the optional icon, so a selected option
        // can show two icons.
        if (Selected)
        {
            __builder.OpenComponent<Icon>(12);
            __builder.AddComponentParameter(13, "MaterialSymbol", MaterialSymbols.Check);
            __builder.AddComponentParameter(14, "IsDecorative", true);
            __builder.CloseComponent();
        }
        if (Icon is not null)
        {
            __builder.OpenComponent<Icon>(15);
            __builder.AddComponentParameter(16, "MaterialSymbol", Icon);
            __builder.AddComponentParameter(17, "IsDecorative", true);
            __builder.CloseComponent();
        }
        __builder.AddContent(18, ChildContent);
        __builder.CloseElement();
#pragma warning restore BL0006
    }
}
