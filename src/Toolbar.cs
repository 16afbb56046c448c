/*
 * Renders a toolbar with one action button per item and a single tab stop that follows focus and
 * arrow keys. OnParametersSet checks labels, sizes the element-reference array and repairs the
 * active index before each render. BuildRenderTree gives tabindex 0 to that index only. Focus
 * moves it through SetActive, and HandleKeyAsync moves it and focuses the next enabled button.
 * After the first render an ExpressiveKeyboardInterop is attached to the root, and it is disposed
 * with the component.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace SELVILOR.MuiBlazor;

public class Toolbar : MuiComponentsBase, IAsyncDisposable
{
    [Inject]
    private IJSRuntime JS { get; set; } = default!;

    private ElementReference _root;
    private ElementReference[] _buttons = [];
    private ExpressiveKeyboardInterop? _keyboard;
    private int _activeIndex = -1;
    private bool _disposed;

    [Parameter]
    public IReadOnlyList<ExpressiveAction> Items { get; set; } = [];

    [Parameter]
    public string Label { get; set; } = "Actions";

    [Parameter]
    public bool Disabled { get; set; }

    [Parameter]
    public bool Vertical { get; set; }

    [Parameter]
    public bool? RightToLeft { get; set; }

    private string ClassName => ClassBuilder.Create("wf-mui-toolbar")
        .AddClass("wf-mui-toolbar-vertical", Vertical)
        .AddClass(Class, !string.IsNullOrWhiteSpace(Class)).Build();

    protected override void OnParametersSet()
    {
        // Both checks throw ArgumentException while parameters are set, so a toolbar with a blank
        // label or blank action label does not render.
        if (string.IsNullOrWhiteSpace(Label))
        {
            throw new ArgumentException("A toolbar requires a label.", nameof(Label));
        }

        if (Items.Any(item => string.IsNullOrWhiteSpace(item.Label)))
        {
            throw new ArgumentException("Toolbar actions require a visible label.", nameof(Items));
        }

        // The reference array is sized to Items before render, because the capture callback writes
        // to _buttons[itemIndex]. It is resized in place, since a button that stays rendered is not
        // captured again.
        if (_buttons.Length != Items.Count)
        {
            Array.Resize(ref _buttons, Items.Count);
        }

        // With items [disabled, enabled, enabled] and index -1 the index becomes 1. With every
        // item disabled it stays -1, and no button is tabbable.
        if (_activeIndex < 0 || _activeIndex >= Items.Count || Items[_activeIndex].Disabled)
        {
            _activeIndex = Enumerable.Range(0, Items.Count).FirstOrDefault(i => !Items[i].Disabled, -1);
        }
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (!firstRender || _disposed)
        {
            return;
        }

        _keyboard = new ExpressiveKeyboardInterop(JS);
        await _keyboard.AttachAsync(_root);
    }

    public ValueTask DisposeAsync()
    {
        _disposed = true;
        return _keyboard?.DisposeAsync() ?? ValueTask.CompletedTask;
    }

    private void SetActive(int index)
    {
        // The focus event callback re-renders the component, so the new active index shows up in
        // tabindex.
        if (!Disabled && !Items[index].Disabled)
        {
            _activeIndex = index;
        }
    }

    private Task ActivateAsync(int index)
    {
        if (!Disabled && !Items[index].Disabled)
        {
            return Items[index].OnClick.InvokeAsync();
        }

        return Task.CompletedTask;
    }

    private async Task HandleKeyAsync(int index, KeyboardEventArgs args)
    {
        // Modified key presses and keys on a disabled item or toolbar are ignored. Because the
        // item is enabled, position below is never -1.
        if (Disabled || Items[index].Disabled || args.AltKey || args.CtrlKey || args.MetaKey)
        {
            return;
        }

        var enabled = Enumerable.Range(0, Items.Count).Where(i => !Items[i].Disabled).ToArray();
        if (enabled.Length == 0)
        {
            return;
        }

        var position = Array.IndexOf(enabled, index);
        // An explicit RightToLeft wins. Otherwise the interop is asked, and false is used before
        // it is attached. Disposal is rechecked because the query awaits.
        var rtl = RightToLeft ?? (_keyboard is not null && await _keyboard.IsRightToLeftAsync());
        if (_disposed)
        {
            return;
        }

        // Vertical toolbars use up and down in any direction. Horizontal ones swap left and right
        // in right-to-left layouts.
        var forward = Vertical ? "ArrowDown" : rtl ? "ArrowLeft" : "ArrowRight";
        var backward = Vertical ? "ArrowUp" : rtl ? "ArrowRight" : "ArrowLeft";
        // Steps wrap among enabled indices. With enabled [0, 2, 3], forward from item 3 gives 0,
        // and backward from item 0 gives (0 + 3 - 1) % 3 = 2, which is item 3. Other keys give -1
        // and change nothing.
        var next = args.Key switch
        {
            "Home" => enabled[0],
            "End" => enabled[^1],
            _ when args.Key == forward => enabled[(position + 1) % enabled.Length],
            _ when args.Key == backward => enabled[(position + enabled.Length - 1) % enabled.Length],
            _ => -1
        };

        if (next < 0)
        {
            return;
        }

        _activeIndex = next;
        // Focusing fires the button's onfocus handler too, which sets the same index.
        await _buttons[next].FocusAsync();
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddMultipleAttributes(1, UserAttributes);
        __builder.AddAttribute(2, "class", ClassName);
        __builder.AddAttribute(3, "style", Style);
        __builder.AddAttribute(4, "role", "toolbar");
        __builder.AddAttribute(5, "aria-label", Label);
        __builder.AddAttribute(6, "data-wf-mui-keyboard", Vertical ? "vertical" : "horizontal");
        __builder.AddAttribute(7, "aria-orientation", Vertical ? "vertical" : "horizontal");
        __builder.AddAttribute(8, "aria-disabled", Disabled.ToString().ToLowerInvariant());
        __builder.AddAttribute(9, "dir", RightToLeft is null ? null : RightToLeft.Value ? "rtl" : "ltr");
        __builder.AddElementReferenceCapture(10, __value => _root = __value);
        for (var index = 0; index < Items.Count; index++)
        {
            // A per-iteration copy, because otherwise the lambdas below would all capture the
            // single loop variable and see its final value.
            var itemIndex = index;
            var item = Items[itemIndex];
            __builder.OpenElement(11, "button");
            __builder.AddAttribute(12, "type", "button");
            __builder.AddAttribute(13, "class", "wf-mui-toolbar-action");
            __builder.AddAttribute(14, "disabled", Disabled || item.Disabled);
            // Only the active item gets tabindex 0, and none does while the toolbar is disabled.
            __builder.AddAttribute(15, "tabindex", itemIndex == _activeIndex && !Disabled ? "0" : "-1");
            __builder.AddAttribute(16, "onfocus", EventCallback.Factory.Create<FocusEventArgs>(this, () => SetActive(itemIndex)));
            __builder.AddAttribute(17, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, e => HandleKeyAsync(itemIndex, e)));
            __builder.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ActivateAsync(itemIndex)));
            __builder.AddElementReferenceCapture(19, __value => _buttons[itemIndex] = __value);
            if (item.Icon is not null)
            {
                __builder.OpenElement(20, "span");
                __builder.AddAttribute(21, "aria-hidden", "true");
                __builder.AddContent(22, item.Icon);
                __builder.CloseElement();
            }

            __builder.OpenElement(23, "span");
            __builder.AddContent(24, item.Label);
            __builder.CloseElement();
            __builder.CloseElement();
        }

        __builder.CloseElement();
    }
}
