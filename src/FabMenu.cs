/*
 * Renders a trigger button and, while open and enabled, a menu of action buttons; the parent owns
 * Open and changes it only through OpenChanged. OnParametersSet compares the new visibility with
 * the previous one and turns that change into focus intents, which OnAfterRenderAsync carries out
 * once the elements exist. All close paths go through RequestCloseAsync, which allows one close at
 * a time and records the parameter version so that a later reopen can cancel a pending focus
 * restore. On first render, the keyboard interop is attached to the root with a reference to this
 * component, so script can call OnCompositeFocusLeftAsync.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace SELVILOR.MuiBlazor;

/// <summary>
/// An accessible floating action trigger and action menu. The caller owns the open state.
/// </summary>
public class FabMenu : MuiComponentsBase, IAsyncDisposable
{
    [Inject]
    private IJSRuntime JS { get; set; } = default!;

    /// <summary>
    /// Gets or sets whether the action menu is open.
    /// </summary>
    [Parameter]
    public bool Open { get; set; }

    /// <summary>
    /// Gets or sets the trigger and menu label.
    /// </summary>
    [Parameter]
    public string Label { get; set; } = "Actions";

    /// <summary>
    /// Gets or sets the menu actions.
    /// </summary>
    [Parameter]
    public IReadOnlyList<ExpressiveAction> Items { get; set; } = [];

    /// <summary>
    /// Gets or sets the open-state callback.
    /// </summary>
    [Parameter]
    public EventCallback<bool> OpenChanged { get; set; }

    /// <summary>
    /// Gets or sets whether the menu and the trigger are disabled.
    /// </summary>
    [Parameter]
    public bool Disabled { get; set; }

    /// <summary>
    /// Gets or sets custom content that replaces the trigger's label.
    /// </summary>
    [Parameter]
    public RenderFragment? TriggerContent { get; set; }

    private ElementReference _trigger;
    private ElementReference _root;
    /// <summary>
    /// One slot per item, filled by element capture while the menu is rendered; a slot keeps its
    /// reference only while that button stays rendered.
    /// </summary>
    private ElementReference[] _buttons = [];
    /// <summary>
    /// Index of the item that has tabindex 0 and gets focus when the menu opens; -1 when no enabled
    /// item exists.
    /// </summary>
    private int _activeIndex = -1;
    private ExpressiveKeyboardInterop? _keyboard;
    private DotNetObjectReference<FabMenu>? _focusReceiver;
    /// <summary>
    /// Visibility seen at the previous OnParametersSet, used to detect open and close transitions.
    /// </summary>
    private bool _wasVisible;
    private bool _focusActions;
    /// <summary>
    /// The close came from Escape, so focus should go back to the trigger.
    /// </summary>
    private bool _restoreFocus;
    private bool _restoreOnClose;
    private bool _closeRequested;
    /// <summary>
    /// True while an action's click handler runs, so a focus-left callback during the handler does
    /// not start a second close.
    /// </summary>
    private bool _actionInProgress;
    private bool _disposed;
    // Tracks select/route-driven opens that arrive while an obsolete close request is still
    // unwinding; anything before a fresh close request belongs to the caller that closed it.
    private long _parameterRenderVersion;
    /// <summary>
    /// Value of _parameterRenderVersion when the last close was requested.
    /// </summary>
    private long _closeRequestParameterVersion;

    private bool IsVisible => Open && !Disabled;

    private string MenuId => $"wf-mui-fab-menu-{ComponentId:N}";

    private string ClassName =>
        ClassBuilder.Create("wf-mui-fab-menu")
            .AddClass("wf-mui-fab-menu-open", IsVisible)
            .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
            .Build();

    protected override void OnParametersSet()
    {
        _parameterRenderVersion++;
        // Outside a close in progress, a visible menu means nothing is waiting to restore focus to
        // the trigger.
        if (IsVisible && !_closeRequested)
        {
            // An external/select-driven open supersedes stale Escape focus restoration.
            _restoreOnClose = false;
        }
        if (string.IsNullOrWhiteSpace(Label))
        {
            throw new ArgumentException(
                "An action menu requires a label.",
                nameof(Label));
        }
        if (Items.Any(item => string.IsNullOrWhiteSpace(item.Label)))
        {
            throw new ArgumentException(
                "Menu actions require a visible label.",
                nameof(Items));
        }

        // Resized in place: a button that stays rendered is not captured again, so its reference
        // must be kept; a new button is captured when the menu renders.
        if (_buttons.Length != Items.Count)
        {
            // Array.Resize keeps existing entries up to the new length and drops entries past it.
            Array.Resize(ref _buttons, Items.Count);
        }
        if (_activeIndex < 0
            || _activeIndex >= Items.Count
            || Items[_activeIndex].Disabled)
        {
            // Picks the first enabled index, or -1 when there is none; for example, items
            // [disabled, enabled] give 1.
            _activeIndex = Enumerable
                .Range(0, Items.Count)
                .FirstOrDefault(i => !Items[i].Disabled, -1);
        }

        _focusActions = IsVisible && !_wasVisible;
        // Example: Escape sets _restoreOnClose, and the parent then sets Open to false. IsVisible
        // turns false while _wasVisible is true, so the trigger is focused after render. Becoming
        // disabled never restores focus.
        _restoreFocus = !IsVisible && _wasVisible && !Disabled && _restoreOnClose;
        if (_focusActions)
        {
            // A new owner has opened; stale Escape/roving-close bookkeeping must not close it.
            _closeRequested = false;
        }
        if (!IsVisible)
        {
            _restoreOnClose = false;
        }
        _wasVisible = IsVisible;
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (_disposed)
        {
            return;
        }
        if (firstRender)
        {
            _keyboard = new ExpressiveKeyboardInterop(JS);
            _focusReceiver = DotNetObjectReference.Create(this);
            // Awaited so that the module is attached before any focus work in this render.
            await _keyboard.AttachAsync(_root, _focusReceiver);
        }

        // Disposal can run while the attach is awaited.
        if (_disposed)
        {
            return;
        }
        if (_focusActions)
        {
            _focusActions = false;
            if (_activeIndex >= 0)
            {
                // This slot was captured during the render that just showed the menu.
                await _buttons[_activeIndex].FocusAsync();
            }
        }
        if (_restoreFocus)
        {
            _restoreFocus = false;
            await _trigger.FocusAsync();
        }
        // Example: Escape is pressed at version 5, so 5 is recorded. The parent reopens instead of
        // closing, which raises the version to 6. Because 6 > 5, the stale restore flag is
        // cleared.
        if (IsVisible
            && !_closeRequested
            && _parameterRenderVersion > _closeRequestParameterVersion)
        {
            _restoreOnClose = false;
        }
    }

    private Task ToggleAsync() =>
        Disabled
         ? Task.CompletedTask
         : Open
          ? RequestCloseAsync(false)
          : OpenChanged.InvokeAsync(true);

    private async Task HandleTriggerKeyAsync(KeyboardEventArgs args)
    {
        if (Disabled
            || args.AltKey
            || args.CtrlKey
            || args.MetaKey
            || args.Key is not ("ArrowDown" or "ArrowUp"))
        {
            return;
        }

        var enabled = Enumerable.Range(0, Items.Count).Where(i => !Items[i].Disabled).ToArray();
        if (enabled.Length > 0)
        {
            // ArrowUp picks the last enabled item and ArrowDown picks the first, as in a menu
            // opened from below or above.
            _activeIndex = args.Key == "ArrowUp" ? enabled[^1] : enabled[0];
        }

        if (!Open)
        {
            // The button does not exist yet; opening sets _focusActions, and the item is focused
            // after the menu renders.
            await OpenChanged.InvokeAsync(true);
        }
        else if (_activeIndex >= 0)
        {
            await _buttons[_activeIndex].FocusAsync();
        }
    }

    private Task HandleRootKeyAsync(KeyboardEventArgs args) =>
        args.Key == "Escape" && IsVisible
         ? RequestCloseAsync(true)
         : Task.CompletedTask;

    /// <summary>
    /// A close already in progress or a hidden menu makes this a no-op, so Escape, focus-left and
    /// action close cannot fire OpenChanged twice.
    /// </summary>
    private async Task RequestCloseAsync(bool restore)
    {
        if (!IsVisible || _closeRequested)
        {
            return;
        }

        _closeRequested = true;
        _restoreOnClose = restore;
        _closeRequestParameterVersion = _parameterRenderVersion;
        try
        {
            await OpenChanged.InvokeAsync(false);
        }
        finally
        {
            // Reset even if the callback throws, so later closes are not blocked.
            _closeRequested = false;
        }
    }

    [JSInvokable]
    public Task OnCompositeFocusLeftAsync()
    {
        if (_disposed || _actionInProgress)
        {
            return Task.CompletedTask;
        }

        // Do not take focus away from the control the user moved to.
        _restoreOnClose = false;
        return RequestCloseAsync(false);
    }

    private void SetActive(int index)
    {
        if (IsVisible && !Items[index].Disabled)
        {
            _activeIndex = index;
        }
    }

    private async Task ActivateAsync(int index)
    {
        if (!IsVisible || Items[index].Disabled)
        {
            return;
        }

        _actionInProgress = true;
        // Focus should stay wherever the action leaves it, not go back to the trigger.
        _restoreOnClose = false;
        try
        {
            await Items[index].OnClick.InvokeAsync();
            await RequestCloseAsync(false);
        }
        finally
        {
            _actionInProgress = false;
        }
    }

    private async Task HandleActionKeyAsync(int index, KeyboardEventArgs args)
    {
        if (!IsVisible || Items[index].Disabled || args.AltKey || args.CtrlKey || args.MetaKey)
        {
            return;
        }

        var enabled = Enumerable
            .Range(0, Items.Count)
            .Where(i => !Items[i].Disabled)
            .ToArray();
        if (enabled.Length == 0)
        {
            return;
        }

        // The index is enabled because of the check above, so position is always found.
        var position = Array.IndexOf(enabled, index);
        // Arrow keys wrap around. Example: enabled = [0, 2, 3]. ArrowDown from 3 gives (2+1)%3 =
        // 0, which is item 0. ArrowUp from 0 gives (0+3-1)%3 = 2, which is item 3.
        var next = args.Key switch
        {
            "Home" => enabled[0],
            "End" => enabled[^1],
            "ArrowDown" => enabled[(position + 1) % enabled.Length],
            "ArrowUp" => enabled[(position + enabled.Length - 1) % enabled.Length],
            _ => -1
        };
        if (next < 0)
        {
            return;
        }

        _activeIndex = next;
        await _buttons[next].FocusAsync();
    }

    public async ValueTask DisposeAsync()
    {
        _disposed = true;
        try
        {
            if (_keyboard is not null)
            {
                // The interop goes first so that its detach runs while the receiver still exists;
                // the receiver is freed in finally even if that disposal throws.
                await _keyboard.DisposeAsync();
            }
        }
        finally
        {
            _focusReceiver?.Dispose();
            _focusReceiver = null;
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
#pragma warning disable BL0006
        __builder.OpenElement(0, "div");
        __builder.AddMultipleAttributes(1, UserAttributes);
        __builder.AddAttribute(2, "class", ClassName);
        __builder.AddAttribute(3, "style", Style);
        __builder.AddAttribute(4, "data-wf-mui-keyboard", "menu");
        __builder.AddAttribute(5, "data-wf-mui-open", IsVisible.ToString().ToLowerInvariant());
        __builder.AddAttribute(6, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleRootKeyAsync));
        __builder.AddElementReferenceCapture(7, value => _root = value);

        __builder.OpenElement(8, "button");
        __builder.AddAttribute(9, "type", "button");
        __builder.AddAttribute(10, "class", "wf-mui-fab-menu-trigger");
        __builder.AddAttribute(11, "disabled", Disabled);
        __builder.AddAttribute(12, "aria-label", Label);
        __builder.AddAttribute(13, "aria-haspopup", "menu");
        __builder.AddAttribute(14, "aria-expanded", IsVisible.ToString().ToLowerInvariant());
        // The menu element, and so this id, exists only while visible.
        __builder.AddAttribute(15, "aria-controls", IsVisible ? MenuId : null);
        __builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleAsync));
        __builder.AddAttribute(17, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleTriggerKeyAsync));
        __builder.AddElementReferenceCapture(18, value => _trigger = value);
        if (TriggerContent is not null)
        {
            __builder.OpenElement(19, "span");
            // Custom content is hidden from assistive technology; the accessible name comes from
            // aria-label.
            __builder.AddAttribute(20, "aria-hidden", "true");
            __builder.AddContent(21, TriggerContent);
            __builder.CloseElement();
        }
        else
        {
            __builder.AddContent(22, Label);
        }
        __builder.CloseElement();

        if (IsVisible)
        {
            __builder.OpenElement(23, "div");
            __builder.AddAttribute(24, "id", MenuId);
            __builder.AddAttribute(25, "class", "wf-mui-fab-menu-actions");
            __builder.AddAttribute(26, "role", "menu");
            __builder.AddAttribute(27, "aria-label", Label);
            for (var i = 0; i < Items.Count; i++)
            {
                // A per-iteration copy, so each handler and capture uses its own index and not the
                // final value of the loop counter.
                var index = i;
                var action = Items[index];
                __builder.OpenElement(28, "button");
                __builder.AddAttribute(29, "type", "button");
                __builder.AddAttribute(30, "role", "menuitem");
                __builder.AddAttribute(31, "class", "wf-mui-fab-menu-action");
                __builder.AddAttribute(32, "disabled", action.Disabled);
                // Roving tabindex: only the active item is in the tab order, and the others are
                // reached with arrow keys.
                __builder.AddAttribute(33, "tabindex", index == _activeIndex ? "0" : "-1");
                __builder.AddAttribute(34, "onfocus", EventCallback.Factory.Create<FocusEventArgs>(this, () => SetActive(index)));
                __builder.AddAttribute(35, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, e => HandleActionKeyAsync(index, e)));
                __builder.AddAttribute(36, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ActivateAsync(index)));
                __builder.AddElementReferenceCapture(37, value => _buttons[index] = value);
                if (action.Icon is not null)
                {
                    __builder.OpenElement(38, "span");
                    __builder.AddAttribute(39, "aria-hidden", "true");
                    __builder.AddContent(40, action.Icon);
                    __builder.CloseElement();
                }
                __builder.OpenElement(41, "span");
                __builder.AddContent(42, action.Label);
                __builder.CloseElement();
                __builder.CloseElement();
            }
            __builder.CloseElement();
        }

        __builder.CloseElement();
#pragma warning restore BL0006
    }
}
