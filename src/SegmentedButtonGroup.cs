/*
 * Coordinates segmented buttons that share one selection: a single Value, or a set of Values when
 * Multiple is on. Register and Unregister keep the button list, and TabIndex picks the single tab
 * stop from it. Focused records the focused button, and SelectAsync raises ValueChanged or
 * ValuesChanged without storing the choice. After the first render a JavaScript module is imported
 * and attached to the root element. Later renders send it an update, and disposal detaches and
 * disposes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace SELVILOR.MuiBlazor;

public class SegmentedButtonGroup<T> : MuiComponentsBase, IAsyncDisposable
{
    [Inject]
    private IJSRuntime JS { get; set; } = default!;

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    [Parameter]
    public T? Value { get; set; }

    [Parameter]
    public EventCallback<T> ValueChanged { get; set; }

    [Parameter]
    public IReadOnlyCollection<T> Values { get; set; } = [];

    [Parameter]
    public EventCallback<IReadOnlyCollection<T>> ValuesChanged { get; set; }

    [Parameter]
    public bool Multiple { get; set; }

    [Parameter]
    public bool Disabled { get; set; }

    [Parameter]
    public bool? RightToLeft { get; set; }

    [Parameter]
    public string? AriaLabel { get; set; }

    private string? Direction => RightToLeft is null ? null : RightToLeft.Value ? "rtl" : "ltr";
    private readonly List<SegmentedButton<T>> _buttons = [];
    private SegmentedButton<T>? _focused;
    private bool _disposed;
    private ElementReference _element;
    private IJSObjectReference? _keyboardModule;

    private string ClassName => ClassBuilder.Create("wf-mui-segmented-group")
        .AddClass(Class, !string.IsNullOrWhiteSpace(Class)).Build();

    /// <summary>
    /// Single mode uses the default equality comparer, so a null Value matches no non-null button
    /// value.
    /// </summary>
    internal bool IsSelected(T value) =>
        Multiple
            ? Values.Contains(value)
            : EqualityComparer<T>.Default.Equals(Value, value);

    internal void Register(SegmentedButton<T> button)
    {
        _buttons.Add(button);
        StateHasChanged();
    }

    internal void Unregister(SegmentedButton<T> button)
    {
        _buttons.Remove(button);
        if (!_disposed)
        {
            StateHasChanged();
        }
    }

    /// <summary>
    /// Among enabled buttons, the last focused one keeps the tab stop while it is still enabled.
    /// Otherwise the first selected one gets it, and failing that the first enabled one. With no
    /// enabled buttons, current is null and every button gets -1.
    /// </summary>
    internal int TabIndex(SegmentedButton<T> button)
    {
        var enabled = _buttons.Where(b => !b.IsDisabled).ToArray();
        var current = _focused is not null && enabled.Contains(_focused)
            ? _focused
            : enabled.FirstOrDefault(b => IsSelected(b.Value)) ?? enabled.FirstOrDefault();
        return ReferenceEquals(button, current) ? 0 : -1;
    }

    internal void Focused(SegmentedButton<T> button)
    {
        _focused = button;
        StateHasChanged();
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            var module = await JS.InvokeAsync<IJSObjectReference>(
                "import", "./_content/SELVILOR.MuiBlazor/js/SegmentedButtons.js");
            // Set only once the module is stored in _keyboardModule. Otherwise the finally block
            // detaches and disposes it, so a module imported during disposal is released.
            var ownershipTransferred = false;

            try
            {
                // Disposal can happen during the import await, so attach is skipped then, and the
                // check is repeated after attach for the same reason.
                if (!_disposed)
                {
                    await module.InvokeVoidAsync("attach", _element);
                }

                if (_disposed)
                {
                    return;
                }

                _keyboardModule = module;
                ownershipTransferred = true;
            }
            catch (JSDisconnectedException) when (_disposed)
            {
            }
            finally
            {
                if (!ownershipTransferred)
                {
                    await ReleaseKeyboardModuleAsync(module);
                }
            }
        }

        // Also runs right after the first attach, so the module gets an update call with the root
        // element after every render.
        if (!_disposed && _keyboardModule is not null)
        {
            await _keyboardModule.InvokeVoidAsync("update", _element);
        }
    }

    internal Task SelectAsync(SegmentedButton<T> button)
    {
        if (Disabled || button.IsDisabled)
        {
            return Task.CompletedTask;
        }

        if (!Multiple)
        {
            // Clicking the already selected button raises nothing, so a single selection cannot be
            // cleared here.
            return IsSelected(button.Value) ? Task.CompletedTask : ValueChanged.InvokeAsync(button.Value);
        }

        // Toggles on a de-duplicated copy and passes out a new array. For example, Values [a, b,
        // a] with a click on b gives [a], and a click on c gives [a, b, c].
        var next = Values.Distinct().ToList();
        if (!next.Remove(button.Value))
        {
            next.Add(button.Value);
        }

        return ValuesChanged.InvokeAsync(next.ToArray());
    }

    public async ValueTask DisposeAsync()
    {
        if (_disposed)
        {
            return;
        }

        // Set first, so later Unregister calls skip StateHasChanged and a first-render import
        // still in flight releases its module.
        _disposed = true;
        _buttons.Clear();

        var module = _keyboardModule;
        _keyboardModule = null;

        if (module is not null)
        {
            await ReleaseKeyboardModuleAsync(module);
        }

        GC.SuppressFinalize(this);
    }

    private async ValueTask ReleaseKeyboardModuleAsync(IJSObjectReference module)
    {
        // A disconnected circuit is ignored at each step. If detach throws anything else, the
        // finally block still disposes the module before the exception propagates.
        try
        {
            await module.InvokeVoidAsync("detach", _element);
        }
        catch (JSDisconnectedException)
        {
        }
        finally
        {
            try
            {
                await module.DisposeAsync();
            }
            catch (JSDisconnectedException)
            {
            }
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddMultipleAttributes(1, UserAttributes);
        __builder.AddAttribute(2, "class", ClassName);
        __builder.AddAttribute(3, "style", Style);
        __builder.AddAttribute(4, "role", "group");
        __builder.AddAttribute(5, "data-wf-mui-segment-group");
        __builder.AddAttribute(6, "aria-label", AriaLabel);
        // Gives "true" or "false". dir is null when RightToLeft is unset, and Blazor omits
        // null-valued attributes.
        __builder.AddAttribute(7, "aria-disabled", Disabled.ToString().ToLowerInvariant());
        __builder.AddAttribute(8, "dir", Direction);
        __builder.AddElementReferenceCapture(9, __value => _element = __value);
        __builder.OpenComponent<CascadingValue<SegmentedButtonGroup<T>>>(10);
        __builder.AddComponentParameter(11, nameof(CascadingValue<SegmentedButtonGroup<T>>.Value), this);
        __builder.AddComponentParameter(12, nameof(CascadingValue<SegmentedButtonGroup<T>>.ChildContent), (RenderFragment)(__builder2 =>
        {
            __builder2.AddContent(13, ChildContent);
        }));
        __builder.CloseComponent();
        __builder.CloseElement();
    }
}
