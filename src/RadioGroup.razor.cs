/*
 * Radio group that cascades to its buttons and owns the selected Value. Choosing a button copies
 * that button's Value into the group and raises the base change notification. The group also
 * exposes its read-only, disabled and validation state for its buttons to read.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;

namespace SELVILOR.MuiBlazor
{
    public partial class RadioGroup<T> : MuiInputBase<T>
    {
        [Parameter]
        public RenderFragment? ChildContent { get; set; }

        /// <summary>
        /// Defaults to a name unique to each instance unless the caller sets one.
        /// </summary>
        [Parameter]
        public string? Name { get; set; } = $"RadioGroup-{Guid.NewGuid()}";

        public async Task SetSelectedRadioAsync(RadioButton<T> radioButton)
        {
            Value = radioButton.Value;
            await NotifyValueChangedAsync();
        }

        public bool GetReadOnlyState()
        {
            return ReadOnly;
        }

        public bool GetDisabledState()
        {
            return Disabled;
        }

        internal bool HasValidationErrors => HasErrors;

        internal string? ValidationDescriptionId => ValidationAriaDescribedBy;

        private string ClassName
        {
            get
            {
                return ClassBuilder.Create("wf-mui-radio-group")
                    .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
                    .AddClass("wf-mui-field-error", HasErrors)
                    .Build();
            }
        }
    }
}
