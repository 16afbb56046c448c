/*
 * Numeric input component that keeps a focus flag from its focus and blur handlers, uses that flag
 * to decide whether the placeholder shows, and builds its CSS class list from variant, density,
 * spinner, value and error state. Edits go through HandleValueChanged, which sets Value first and
 * only then raises ValueChanged.
 */
using System;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;

namespace SELVILOR.MuiBlazor
{
    public partial class NumericField<T> : MuiInputBase<T>
    {
        private bool _isFocused;

        private readonly string _componentId = $"wf-mui-field-{Guid.NewGuid()}";

        /// <summary>
        /// Falls back to a lambda over Value when For is null, so an expression is always
        /// available.
        /// </summary>
        private Expression<Func<T>> ValueExpression => For ?? (() => Value);

        private async Task HandleValueChanged(T value)
        {
            Value = value;
            await ValueChanged.InvokeAsync(value);
        }

        [Parameter]
        public bool HideSpinner { get; set; }

        /// <summary>
        /// With a non-blank Label, e.g. "Age", the placeholder is null until the field is focused;
        /// with a blank or missing label it always shows.
        /// </summary>
        private string? VisiblePlaceholder
        {
            get
            {
                if (!_isFocused && !string.IsNullOrWhiteSpace(Label))
                {
                    return null;
                }

                return Placeholder;
            }
        }

        /// <summary>
        /// For a non-nullable value type such as int this is always true; for int? it is true only
        /// once a value is set.
        /// </summary>
        private bool HasValue => Value is not null;

        private string Classname
        {
            get
            {
                // The variant class uses the theme's default variant when Variant is null,
                // lowercased either way.
                return ClassBuilder.Create("wf-mui-field wf-mui-field-single-line")
                    .AddClass("wf-mui-field-" + (Variant == null ? Theme.LayoutProperties.DefaultVariant.ToString().ToLower() : Variant!.ToString()!.ToLower()))
                    .AddClass("dense", Dense)
                    .AddClass("wf-mui-field-hide-spinners", HideSpinner)
                    .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
                    .AddClass("hasValue", HasValue)
                    .AddClass("wf-mui-field-error", HasErrors)
                    .Build();
            }
        }
        private void HandleFocus()
        {
            _isFocused = true;
        }

        private void HandleFieldBlur()
        {
            _isFocused = false;
        }
    }
}
