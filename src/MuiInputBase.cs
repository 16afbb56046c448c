using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace SELVILOR.MuiBlazor;

/// <summary>
/// Provides base implementation to Blazor input Components
/// </summary>
public class MuiInputBase<T> : MuiComponentsBase, IDisposable
{
    /// <summary>
    /// The Label to display to the user for this element
    /// </summary>
    [Parameter]
    public string Label { get; set; } = string.Empty;

    /// <summary>
    /// Enable or disable dense mode
    /// </summary>
    [Parameter]
    public bool Dense { get; set; }

    /// <summary>
    /// Placeholder text to display for empty field
    /// </summary>
    [Parameter]
    public string Placeholder { get; set; }

    /// <summary>
    /// The variant of the input field
    /// </summary>
    [Parameter]
    public Variant? Variant { get; set; }

    /// <summary>
    /// The current value of the input
    /// </summary>
    [Parameter]
    public virtual T Value { get; set; }

    /// <summary>
    /// Callback which is invoked when the Value parameter is assigned
    /// </summary>
    [Parameter]
    public EventCallback<T> ValueChanged { get; set; }

    /// <summary>
    /// Whether the input is disabled or not
    /// </summary>
    [Parameter]
    public bool Disabled { get; set; }

    /// <summary>
    /// Whether the input is readonly or not
    /// </summary>
    [Parameter]
    public bool ReadOnly { get; set; }

    [CascadingParameter] private EditContext EditContext { get; set; }

    /// <summary>
    /// Whether or not the input value is changed immediately
    /// </summary>
    [Parameter]
    public bool Immediate { get; set; }

    /// <summary>
    /// The expression we should evaluate for validation
    /// </summary>
    [Parameter]
    public Expression<Func<T>> For { get; set; }

    /// <summary>
    /// The text to display for on error
    /// </summary>
    [Parameter]
    public string ErrorText { get; set; }

    /// <summary>
    /// Whether or not the input has an error
    /// </summary>
    [Parameter]
    public bool Error { get; set; }

    public bool IsForNull => For == null;

    public List<string> ValidationErrors { get; set; } = new();
    /// <summary>
    /// True when the Error parameter is set or the form holds any message for this field.
    /// </summary>
    public bool HasErrors => Error || ValidationErrors.Count > 0;
    protected string StringValue;

    /// <summary>
    /// Blur always converts and reports the value, so inputs without Immediate still reach
    /// ValueChanged and the form here.
    /// </summary>
    protected async Task HandleBlur()
    {
        ConvertValue();
        await NotifyValueChangedAsync();
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Without Immediate, Value changes but neither the parent nor the form is told until blur.
    /// </summary>
    protected async Task OnInput(ChangeEventArgs args)
    {
        // A non-string event value becomes null.
        StringValue = args.Value as string;
        ConvertValue();
        if (Immediate)
        {
            await NotifyValueChangedAsync();
        }
    }

    protected async Task OnChange(ChangeEventArgs args)
    {
        StringValue = args.Value as string;
        ConvertValue();
        if (Immediate)
        {
            await NotifyValueChangedAsync();
        }
    }

    /// <summary>
    /// Convert uses the current culture. Null text gives 0 or DateTime.MinValue, and that also
    /// holds for nullable T. Text that does not convert, such as an emptied or half-typed number,
    /// leaves Value as it was, so an input event cannot break the field.
    /// </summary>
    protected void ConvertValue()
    {
        try
        {
            if (typeof(T) == typeof(int) || typeof(T) == typeof(int?))
            {
                Value = Convert.ToInt32(StringValue).As<T>();
            }
            else if (typeof(T) == typeof(decimal) || typeof(T) == typeof(decimal?))
            {
                Value = Convert.ToDecimal(StringValue).As<T>();
            }
            else if (typeof(T) == typeof(double) || typeof(T) == typeof(double?))
            {
                Value = Convert.ToDouble(StringValue).As<T>();
            }
            else if (typeof(T) == typeof(DateTime) || typeof(T) == typeof(DateTime?))
            {
                Value = Convert.ToDateTime(StringValue).As<T>();
            }
            else if (typeof(T) == typeof(DateOnly) || typeof(T) == typeof(DateOnly?))
            {
                Value = DateOnly.FromDateTime(Convert.ToDateTime(StringValue)).As<T>();
            }
            else
            {
                Value = StringValue.As<T>();
            }
        }
        catch (Exception e) when (e is FormatException or OverflowException)
        {
            // Value keeps the last text that converted.
        }
    }

    private void OnValidationStateChanged(object sender,
        ValidationStateChangedEventArgs e)
    {
        RefreshValidationErrors();
        // Re-renders through InvokeAsync so the update runs on the renderer's dispatcher.
        InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Error alone shows no text unless ErrorText is non-blank.
    /// </summary>
    private bool HasVisibleErrorMessages => ValidationErrors.Count > 0 || Error && !string.IsNullOrWhiteSpace(ErrorText);
    private Expression<Func<T>>? _currentFor;
    private EditContext? _currentEditContext;
    private FieldIdentifier _fieldIdentifier;
    /// <summary>
    /// The classes of a single-line picker field, shared by the date and time pickers: the variant
    /// comes from Variant, else the theme's DefaultVariant.
    /// </summary>
    protected string PickerClassName(string pickerClass) => ClassBuilder.Create("wf-mui-field wf-mui-field-single-line")
        .AddClass(pickerClass)
        .AddClass($"wf-mui-field-{Variant ?? Theme.LayoutProperties.DefaultVariant}")
        .AddClass("dense", Dense)
        .AddClass("hasValue", Value != null)
        .AddClass("wf-mui-field-error", HasErrors)
        .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
        .Build();

    /// <summary>
    /// One id per instance ties aria-describedby to the message block.
    /// </summary>
    protected string ValidationMessageId { get; } = $"wf-mui-input-error-{Guid.NewGuid()}";

    protected string ValidationAriaDescribedBy => HasVisibleErrorMessages ? ValidationMessageId : null;
    protected RenderFragment ValidationErrorContent => RenderValidationErrors;

    protected override void OnParametersSet()
    {
        // For is compared by reference, so an inline lambda builds a new identifier on each
        // parameter set.
        if (For != null && For != _currentFor)
        {
            _fieldIdentifier = FieldIdentifier.Create(For);
            _currentFor = For;
        }
        else if (For == null && _currentFor != null)
        {
            _fieldIdentifier = default;
            _currentFor = null;
        }

        // The listener moves with the cascading EditContext, so an old context keeps no handler on
        // this component.
        if (EditContext != _currentEditContext)
        {
            DetachValidationStateChangedListener();
            _currentEditContext = EditContext;

            if (_currentEditContext != null)
            {
                _currentEditContext.OnValidationStateChanged += OnValidationStateChanged;
            }
        }

        RefreshValidationErrors();
    }

    protected async Task NotifyValueChangedAsync()
    {
        // The parent callback runs before the form is told, so a bound model already holds the new
        // value when field validation runs.
        await ValueChanged.InvokeAsync(Value);

        // A default identifier means no For is set, so nothing is reported to the form.
        if (_currentEditContext != null && _fieldIdentifier.Equals(default(FieldIdentifier)) == false)
        {
            _currentEditContext.NotifyFieldChanged(_fieldIdentifier);
        }
    }

    private void RefreshValidationErrors()
    {
        ValidationErrors.Clear();

        if (_currentEditContext != null && _fieldIdentifier.Equals(default(FieldIdentifier)) == false)
        {
            ValidationErrors.AddRange(_currentEditContext.GetValidationMessages(_fieldIdentifier));
        }
    }

    private void RenderValidationErrors(RenderTreeBuilder builder)
    {
        if (!HasVisibleErrorMessages)
        {
            return;
        }

        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "id", ValidationMessageId);
        builder.AddAttribute(2, "class", "wf-mui-input-error-text");
        builder.AddAttribute(3, "role", "alert");
        builder.AddAttribute(4, "aria-live", "polite");

        // Form messages take precedence over ErrorText.
        if (ValidationErrors.Count > 0)
        {
            foreach (var validationError in ValidationErrors)
            {
                builder.OpenElement(5, "div");
                builder.AddContent(6, validationError);
                builder.CloseElement();
            }
        }
        else
        {
            builder.AddContent(7, ErrorText);
        }

        builder.CloseElement();
    }

    private void DetachValidationStateChangedListener()
    {
        if (_currentEditContext != null)
        {
            _currentEditContext.OnValidationStateChanged -= OnValidationStateChanged;
        }
    }

    /// <summary>
    /// Detaches from the EditContext so a disposed input gets no more validation events.
    /// </summary>
    public void Dispose()
    {
        DetachValidationStateChangedListener();
        GC.SuppressFinalize(this);
    }
}
