/*
 * Renders a read-only text field that acts as a combobox over Items. The field shows Value turned
 * into text by ToStringFunc or ToString, and a listbox of all items opens under or above it. A
 * click on a row, or Enter or Tab on the keyboard highlight, sets Value, raises the base class's
 * value notification and closes the list. Arrow keys move a wrapping highlight on key-up and ask
 * the page to scroll that row into view. Picking and Escape are handled on key-down. _showResult
 * holds the open state shared by the list, the overlay and the toggle icon. _selectedIndex holds
 * the highlight and is cleared whenever CloseDropDownAsync runs.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace SELVILOR.MuiBlazor;

public class Select<T> : MuiInputBase<T>
{
    private enum InputOrigin
    {
        Internal,
        External,
    }

    /// <summary>
    /// Unique per instance, so the input's aria-controls names only this component's listbox.
    /// </summary>
    private readonly string _listboxId = $"wf-mui-select-listbox-{Guid.NewGuid()}";
    private bool _isFocused;
    /// <summary>
    /// Index into Items of the keyboard highlight, or null when nothing is highlighted. It is not
    /// kept within Items' bounds, which is why Enter and Tab check the range before use.
    /// </summary>
    private int? _selectedIndex;
    private ElementReference _searchField;
    /// <summary>
    /// Text shown in the field, kept apart from Value so that a new ToStringFunc can refresh it.
    /// </summary>
    private string _selectInputValue = string.Empty;

    private Converter<T, string?> _converter = (x) => x?.ToString();

    private T? _internalValue;
    private Func<T, string>? _toStringFunc;

    /// <summary>
    /// Single open flag read by the list, the overlay, the toggle icon, the "active" class and
    /// aria-expanded.
    /// </summary>
    private bool _showResult;

    /// <summary>
    /// Returning null drops the class attribute, so the label carries "hasValue" only while the
    /// field shows text.
    /// </summary>
    private string LabelClass => _selectInputValue.Length > 0 ? "hasValue" : null!;

    /// <summary>
    /// The placeholder shows only while the field has focus or when there is no label. Otherwise
    /// null leaves the attribute out.
    /// </summary>
    private string VisiblePlaceholder => (_isFocused || string.IsNullOrWhiteSpace(Label)) ? Placeholder : null!;

    [Parameter]
    public string DataTestId { get; set; } = string.Empty;

    [Parameter]
    public ColorCodeName Color { get; set; } = ColorCodes.Primary;

    [Inject]
    public IJSRuntime JsRuntime { get; set; } = null!;

    [Parameter]
    public string Id { get; set; } = Guid.NewGuid().ToString();

    [Parameter]
    [EditorRequired]
    public T[] Items { get; set; } = null!;

    [Parameter]
    public int MaxHeight { get; set; } = 250;

    [Parameter]
    public bool HideDropDownIcon { get; set; }

    [Parameter]
    public override T? Value
    {
        get => _internalValue!;

        set
        {
            _internalValue = value;

            var itemString = GetItemString(_internalValue);

            // Blazor runs this setter each time the parent supplies parameters. The text is
            // therefore refreshed and the list closed on every such update, not only on a real
            // change.
            SetSelectInputValue(itemString, InputOrigin.External);
        }
    }

    [Parameter]
    public Func<T, string> ToStringFunc
    {
        get => _toStringFunc!;
        set
        {
            _toStringFunc = value;
            // A null function falls back to each item's own ToString.
            var func = _toStringFunc ?? ((x) => x?.ToString()!);
            _converter = new Converter<T, string?>(func);
            // Written straight to the field rather than through SetSelectInputValue, so a new
            // formatter refreshes the text without closing the list. Whichever of Value and
            // ToStringFunc arrives last, the text ends up formatted by the current function.
            _selectInputValue = GetItemString(_internalValue);
        }
    }

    [Parameter]
    public bool Clearable { get; set; }

    [Parameter]
    public bool UseDropDownOrientationUp { get; set; }

    [Parameter]
    public string? HelperText { get; set; }

    [Parameter]
    public RenderFragment<T>? ResultTemplate { get; set; }

    [Parameter]
    public RenderFragment? HelpTemplate { get; set; }

    private string SelectInputValue
    {
        get => _selectInputValue;
        set
        {
            SetSelectInputValue(value ?? string.Empty, InputOrigin.Internal);
        }
    }

    private void SetSelectInputValue(string value, InputOrigin origin)
    {
        _selectInputValue = value;

        // External text comes from the Value setter, and it always closes the list.
        if (origin == InputOrigin.External)
        {
            CloseDropDownAsync().ConfigureAwait(false);
            return;
        }

        // Internal text keeps the list open only when it is non-empty and differs from Value's
        // ToString. An empty string, or text equal to Value.ToString(), closes it. The comparison
        // uses ToString, not the converter.
        if (_selectInputValue.Length > 0 &&
            _selectInputValue != Value?.ToString())
        {
            return;
        }

        CloseDropDownAsync().ConfigureAwait(false);
    }

    /// <summary>
    /// Exposes the height limit and theme colour as CSS custom properties. For example, the default
    /// MaxHeight of 250 gives "--MaxHeight:250px;".
    /// </summary>
    private string WrapperStyle => StyleBuilder
        .Create($"--MaxHeight:{MaxHeight}px;")
            .AddStyle("--Color:" + GetColorCode() + ";")
            .Build();

    private string GetColorCode()
    {
        if (Color == ColorCodes.Primary)
        {
            return !Theme.IsDarkMode ?
                    Theme.Light.Primary.HexValue
                    : Theme.Dark.Primary.HexValue;
        }

        if (Color == ColorCodes.Secondary)
        {
            return !Theme.IsDarkMode ?
                    Theme.Light.Secondary.HexValue
                    : Theme.Dark.Secondary.HexValue;
        }

        // Any colour other than primary or secondary falls back to the primary colour of the
        // current light or dark theme.
        return !Theme.IsDarkMode ?
                Theme.Light.Primary.HexValue
                : Theme.Dark.Primary.HexValue;
    }

    private string WrapperClass => ClassBuilder
        .Create("wf-mui-select")
        .Build();

    private string ClassName =>
        ClassBuilder
            .Create("wf-mui-field wf-mui-field-single-line flex align-content-center")
            .AddClass("wf-mui-field-" +
                (!Variant.HasValue ? Theme.LayoutProperties.DefaultVariant.ToString().ToLower() : Variant.ToString()!.ToLower()))
            .AddClass(Class, !string.IsNullOrEmpty(Class))
            .AddClass("active", _showResult)
            .AddClass("hasValue", Value != null)
            .AddClass("dense", Dense)
            .AddClass("wf-mui-field-error", HasErrors)
            .Build();

    private bool DropDownIsOpen { get; set; }

    private bool DropDownIsClosed => !DropDownIsOpen;

    private bool ShowHelperText => !string.IsNullOrWhiteSpace(HelperText);

    private bool ShowOverlay => _showResult;

    /// <summary>
    /// The clear button appears only when clearing is allowed and there is a value to clear.
    /// </summary>
    private bool ShowClearable => Clearable && Value != null;

    private string DropDownOrientation => UseDropDownOrientationUp ? " dropdown-container-up" : string.Empty;

    private async Task SetSelectedIndex(int? index)
    {
        _selectedIndex = index;

        if (_selectedIndex is null)
        {
            return;
        }

        // The id passed to the page's "scrollIntoView" function is built the same way as each
        // row's data-testid, so the two must stay in step. A null index skips the call.
        await JsRuntime.InvokeVoidAsync("scrollIntoView", DataTestId + "-" + InputAutoCompleteElements.ResultViewItem(_selectedIndex.Value));
    }

    private int? GetSelectedIndex() => _selectedIndex;

    /// <summary>
    /// The keyboard highlight wins and is then the only one shown; otherwise an item counts as
    /// selected when it equals Value.
    /// </summary>
    private string? SelectItemClass(int index, T item)
    {
        // With no highlight and no value, no row is marked.
        if (GetSelectedIndex() is null && Value is null)
        {
            return null;
        }

        if (GetSelectedIndex() is not null)
        {
            return GetSelectedIndex() == index ? "selected-item" : null;
        }

        if (item is null || Value is null)
        {
            return null;
        }

        // Uses T's default equality, so a reference type without its own Equals matches only the
        // same instance.
        return EqualityComparer<T>.Default.Equals(item, Value)
            ? "selected-item"
            : null;
    }

    private void ToggleDropDown() => _showResult = !_showResult;

    private async Task OpenDropDownAsync()
    {
        _showResult = true;
        // The render is requested through InvokeAsync so that it runs on the renderer's
        // dispatcher.
        await InvokeAsync(StateHasChanged);
    }

    private async Task CloseDropDownAsync()
    {
        _showResult = false;
        // Clearing the highlight here makes the next arrow press start over from the first or last
        // item.
        await SetSelectedIndex(null);
        await InvokeAsync(StateHasChanged);
    }

    private async Task ClearSearchField()
    {
        if (Disabled)
        {
            return;
        }
        // Goes through the Value setter. This empties the text for a reference or nullable T,
        // while a non-nullable value type shows its default, such as 0, as text.
        Value = default;
        await NotifyValueChangedAsync();
        await CloseDropDownAsync();
    }

    private void HandleOnClick()
    {
        if (Disabled)
        {
            return;
        }

        // A click only opens the list. Closing is left to the overlay, the toggle icon, Escape or
        // a pick.
        _showResult = true;
    }

    private void HandleInputFocus()
    {
        // Focus only affects whether the placeholder shows.
        _isFocused = true;
    }

    private void HandleInputBlur()
    {
        _isFocused = false;
    }

    private async Task HandleKeyDownAsync(KeyboardEventArgs args)
    {
        if (Disabled)
        {
            return;
        }
        switch (args.Key)
        {
            case "Tab":
            case "Enter":
                // Rejects an index that no longer fits Items, such as -1 left by ArrowUp on an
                // empty list or a highlight kept after Items shrank. In that case the key just
                // closes the list.
                if (GetSelectedIndex() is null || GetSelectedIndex() < 0 || GetSelectedIndex() > Items.Length - 1)
                {
                    await CloseDropDownAsync();
                    break;
                }
                var item = Items[GetSelectedIndex()!.Value];
                // Tab's default is not prevented, so after the pick focus still moves on.
                await HandleSelectAsync(item);
                break;
            case "Escape":
                await CloseDropDownAsync();
                break;
        }
    }

    private async Task HandleKeyUpAsync(KeyboardEventArgs args)
    {
        if (Disabled)
        {
            return;
        }
        // Read before the list may open below, and opening leaves the highlight unchanged.
        var selectedIdx = GetSelectedIndex();

        // An arrow key on a closed list opens it, so a highlight is always shown before Tab or
        // Enter picks it.
        if (!_showResult && args.Key is "ArrowDown" or "ArrowUp")
        {
            await OpenDropDownAsync();
        }

        switch (args.Key)
        {
            case "ArrowDown":
                // Down wraps. With 3 items, null becomes 0, and index 2 becomes 3, which resets to
                // 0.
                int? newIndex = selectedIdx is null ? 0 : selectedIdx + 1;
                if (newIndex >= Items.Length)
                {
                    newIndex = 0;
                }

                await SetSelectedIndex(newIndex);

                break;
            case "ArrowUp":
                // Up wraps the other way, so null or 0 goes to the last index, 2 for 3 items. With
                // no items, both keys end at 0 or -1, which the Enter and Tab check rejects.
                int? newArrowIndex = selectedIdx is null ? Items.Length - 1 : selectedIdx - 1;
                if (newArrowIndex < 0)
                {
                    newArrowIndex = Items.Length - 1;
                }

                await SetSelectedIndex(newArrowIndex);

                break;
        }
    }

    private string GetItemString(T item)
    {
        // A null item and a formatter that returns null both give an empty string.
        return item is null
                ? string.Empty
                : _converter.Invoke(item) ?? string.Empty;
    }

    private async Task HandleOutsideClickAsync() => await CloseDropDownAsync();

    private async Task HandleSelectAsync(T item)
    {
        if (Disabled)
        {
            return;
        }
        // Reached from a row click or from Enter or Tab. The setter refreshes the text before the
        // notification and the close.
        Value = item;
        await NotifyValueChangedAsync();
        await CloseDropDownAsync();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", WrapperClass);
        builder.AddAttribute(2, "style", WrapperStyle);
        builder.AddAttribute(3, "data-testid", DataTestId);

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", ClassName);

        builder.OpenElement(6, "input");
        builder.AddAttribute(7, "data-value", SelectInputValue);
        builder.AddAttribute(8, "type", "text");
        builder.AddAttribute(9, "id", Id);
        // The field is read-only, so its text changes through Value rather than by typing.
        builder.AddAttribute(10, "readonly");
        builder.AddAttribute(58, "disabled", Disabled);
        builder.AddAttribute(11, "placeholder", VisiblePlaceholder);
        builder.AddAttribute(12, "onfocus", EventCallback.Factory.Create<FocusEventArgs>(this, HandleInputFocus));
        builder.AddAttribute(13, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, HandleInputBlur));
        // Enter's default, the form's implicit submit, comes from its keypress; Tab and Escape fire
        // none, and the read-only field takes no typed keys, so this fixed flag stops Enter and
        // holds back no other key. A flag set by a key would reach the browser a render late.
        builder.AddEventPreventDefaultAttribute(14, "onkeypress", true);
        builder.AddAttribute(15, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleKeyUpAsync));
        builder.AddAttribute(16, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleKeyDownAsync));
        builder.AddAttribute(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleOnClick));
        builder.AddAttribute(18, "role", "combobox");
        builder.AddAttribute(19, "aria-expanded", _showResult.ToString().ToLowerInvariant());
        builder.AddAttribute(20, "aria-controls", _listboxId);
        builder.AddAttribute(21, "aria-haspopup", "listbox");
        builder.AddAttribute(22, "aria-invalid", HasErrors.ToString().ToLowerInvariant());
        builder.AddAttribute(23, "aria-describedby", ValidationAriaDescribedBy);
        builder.AddAttribute(24, "value", BindConverter.FormatValue(SelectInputValue));
        // The standard Blazor binder pairing with SetUpdatesAttributeName below. Input events
        // write through SelectInputValue, whose Internal rule may close the list.
        builder.AddAttribute(25, "oninput", EventCallback.Factory.CreateBinder(this, value => SelectInputValue = value, SelectInputValue));
        builder.SetUpdatesAttributeName("value");
        builder.AddElementReferenceCapture(26, value => _searchField = value);
        builder.CloseElement();

        if (!string.IsNullOrWhiteSpace(Label))
        {
            builder.OpenElement(27, "label");
            builder.AddAttribute(28, "for", Id);
            builder.AddAttribute(29, "class", LabelClass);
            builder.AddContent(30, Label);
            builder.CloseElement();
        }

        if (ShowClearable)
        {
            builder.OpenComponent<IconButton>(31);
            builder.AddComponentParameter(32, "Class", "pointer clear-button");
            builder.AddComponentParameter(33, "MaterialSymbol", MaterialSymbols.Clear);
            builder.AddComponentParameter(34, "Size", Sizes.Small);
            builder.AddComponentParameter(35, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearSearchField));
            builder.AddComponentParameter(59, "Disabled", Disabled);
            builder.CloseComponent();
        }

        if (!HideDropDownIcon)
        {
            builder.OpenComponent<ToggleIconButton>(36);
            builder.AddComponentParameter(37, "Class", "dropdown");
            builder.AddComponentParameter(38, "Icon", MaterialSymbols.ArrowDropDown);
            builder.AddComponentParameter(39, "ToggledIcon", MaterialSymbols.ArrowDropUp);
            builder.AddComponentParameter(40, "Toggled", _showResult);
            // The toggle sets _showResult directly and never to true while disabled. Closing this
            // way keeps the keyboard highlight, unlike CloseDropDownAsync.
            builder.AddComponentParameter(41, "ToggledChanged", EventCallback.Factory.Create<bool>(this, value => _showResult = value && !Disabled));
            builder.CloseComponent();
        }

        builder.CloseElement();

        if (_showResult)
        {
            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "id", _listboxId);
            // The caller's Class is applied to the list container as well as to the field.
            builder.AddAttribute(44, "class", Class + " dropdown-container" + DropDownOrientation);
            builder.AddAttribute(45, "role", "listbox");

            var index = 0;
            foreach (var item in Items)
            {
                builder.OpenElement(46, "div");
                // Each row's test id uses the same index that SetSelectedIndex scrolls to.
                builder.AddAttribute(47, "data-testid", DataTestId + "-" + InputAutoCompleteElements.ResultViewItem(index));
                // The lambda captures this iteration's item, so each row selects its own entry.
                builder.AddAttribute(48, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => HandleSelectAsync(item)));
                // index is read here and only then advanced, so the test id above and the class
                // use the same value.
                builder.AddAttribute(49, "class", SelectItemClass(index++, item));
                builder.AddAttribute(50, "role", "option");
                // aria-selected follows Value alone, while the class above follows the keyboard
                // highlight whenever there is one.
                builder.AddAttribute(51, "aria-selected", Value is not null && Value.Equals(item) ? "true" : "false");

                if (ResultTemplate != null)
                {
                    builder.AddContent(52, ResultTemplate(item));
                }
                else
                {
                    builder.AddContent(53, GetItemString(item));
                }

                builder.CloseElement();
            }

            builder.CloseElement();
        }

        builder.AddContent(54, ValidationErrorContent);
        builder.CloseElement();

        // The overlay is rendered after the wrapper while the list is open, and a click on it
        // closes the list through HandleOutsideClickAsync.
        if (ShowOverlay)
        {
            builder.OpenElement(55, "div");
            builder.AddAttribute(56, "class", "wf-mui-overlay");
            builder.AddAttribute(57, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleOutsideClickAsync));
            builder.CloseElement();
        }
    }
}
