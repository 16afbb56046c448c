/*
 * Radio button that either belongs to a cascading RadioGroup or works alone. A click, or Enter,
 * NumpadEnter or Space, selects it unless it or its group is disabled or the group is read-only.
 * In a group the selection is handed to the group; alone it sets Checked and raises
 * CheckedChanged. Disabled, error and aria description state merge the button's own values with
 * the group's.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor
{
    public partial class RadioButton<T> : MuiInputBase<T>
    {
        [Parameter]
        public RenderFragment? ChildContent { get; set; }

        [Parameter]
        public bool Checked { get; set; }

        [Parameter]
        public EventCallback<bool> CheckedChanged { get; set; }

        /// <summary>
        /// Outside a RadioGroup a fresh, unrendered group stands in for its name and states, and
        /// Checked and CheckedChanged carry the selection.
        /// </summary>
        [CascadingParameter]
        public RadioGroup<T> RadioGroup { get; set; }

        private readonly RadioGroup<T> _standInGroup = new();
        private readonly string _elementId = $"RadioButton_{Guid.NewGuid()}";

        public RadioButton() => RadioGroup = _standInGroup;

        private bool InGroup => RadioGroup != _standInGroup;

        private bool GetDisabled()
        {
            return Disabled || RadioGroup.GetDisabledState();
        }

        /// <summary>
        /// In a group the checked state comes from the group's Value, compared with T's default
        /// equality; alone, from the Checked parameter.
        /// </summary>
        private bool IsChecked => InGroup ? EqualityComparer<T>.Default.Equals(Value, RadioGroup.Value) : Checked;

        /// <summary>
        /// The group path returns early, so Checked is left untouched there. Alone, selecting never
        /// unchecks: a second press sets Checked to true again.
        /// </summary>
        private async Task SelectAsync()
        {
            if (InGroup)
            {
                await RadioGroup.SetSelectedRadioAsync(this);
                return;
            }
            Checked = true;
            await CheckedChanged.InvokeAsync(true);
        }

        private Task OnClickAsync()
        {
            if (GetDisabled() || RadioGroup.GetReadOnlyState())
            {
                return Task.CompletedTask;
            }

            return SelectAsync();
        }

        private async Task HandleKeyDownAsync(KeyboardEventArgs keyboardEventArgs)
        {
            if (GetDisabled() || RadioGroup.GetReadOnlyState())
            {
                return;
            }

            // Any other key is ignored.
            switch (keyboardEventArgs.Key)
            {
                case "Enter":
                case "NumpadEnter":
                case " ":
                    await SelectAsync();
                    break;
            }
        }

        private bool HasRadioError => HasErrors || RadioGroup.HasValidationErrors;

        /// <summary>
        /// The button's own validation description wins; the group's is used only when the button's
        /// is null.
        /// </summary>
        private string? RadioAriaDescribedBy => ValidationAriaDescribedBy ?? RadioGroup.ValidationDescriptionId;

        private string ClassName
        {
            get
            {
                // The disabled and read-only classes reflect the group's state as well as the
                // button's.
                return ClassBuilder.Create("wf-mui-radio-button")
                   .AddClass("disabled", GetDisabled())
                   .AddClass("read-only", RadioGroup.GetReadOnlyState())
                   .AddClass("wf-mui-field-error", HasRadioError)
                   .AddClass(Class, !string.IsNullOrEmpty(Class))
                   .Build();
            }
        }
    }
}
