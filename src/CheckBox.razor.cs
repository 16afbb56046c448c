/*
 * Renders a bool input as a styled checkbox: a wrapper div whose classes reflect the value and
 * state, a label holding the native input, a decorative control span and optional text, and then
 * the validation content. A browser change event goes through HandleChange, which writes Value and
 * calls NotifyValueChangedAsync, and the next render pushes Value back into the checked and aria
 * attributes.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor
{
    public class CheckBox : MuiInputBase<bool>
    {
        /// <summary>
        /// Each instance gets a new Guid by default, so the label's for and the input's id match
        /// each other and no other checkbox on the page.
        /// </summary>
        [Parameter]
        public string Id { get; set; } = $"wf-mui-checkbox-{Guid.NewGuid()}";

        private string ClassName => ClassBuilder.Create("wf-mui-checkbox")
            .AddClass("checked", Value)
            .AddClass("dense", Dense)
            .AddClass("disabled", Disabled)
            .AddClass("read-only", ReadOnly)
            .AddClass("wf-mui-field-error", HasErrors)
            .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
            .Build();

        private async Task HandleChange(ChangeEventArgs args)
        {
            // Events are dropped while the box is disabled or read-only, and so is any change
            // whose value is not a bool, so Value keeps its old value.
            if (Disabled || ReadOnly || args.Value is not bool value)
            {
                return;
            }

            Value = value;
            await NotifyValueChangedAsync();
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", ClassName);
            __builder.OpenElement(2, "label");
            __builder.AddAttribute(3, "class", "wf-mui-checkbox-label");
            __builder.AddAttribute(4, "for", Id);
            __builder.OpenElement(5, "input");
            __builder.AddAttribute(6, "class", "wf-mui-checkbox-input");
            // User attributes come after class but before the rest. In Blazor the later attribute
            // of a name wins, so a passed class replaces the input class while type, id, role,
            // aria and checked stay fixed.
            __builder.AddMultipleAttributes(7, UserAttributes);
            __builder.AddAttribute(8, "type", "checkbox");
            __builder.AddAttribute(9, "id", Id);
            __builder.AddAttribute(10, "role", "checkbox");
            // bool.ToString gives True or False, so the value is lowercased to the true or false
            // that ARIA expects.
            __builder.AddAttribute(11, "aria-checked", Value.ToString().ToLowerInvariant());
            __builder.AddAttribute(12, "aria-disabled", Disabled.ToString().ToLowerInvariant());
            __builder.AddAttribute(13, "aria-readonly", ReadOnly.ToString().ToLowerInvariant());
            __builder.AddAttribute(14, "aria-invalid", HasErrors.ToString().ToLowerInvariant());
            __builder.AddAttribute(15, "aria-describedby", ValidationAriaDescribedBy);
            __builder.AddAttribute(16, "checked", Value);
            __builder.AddAttribute(17, "disabled", Disabled);
            __builder.AddAttribute(18, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, HandleChange));
            // A read-only box keeps the browser from toggling it, as the next render sends the
            // same checked value and would not undo the toggle.
            __builder.AddEventPreventDefaultAttribute(25, "onclick", ReadOnly);
            __builder.CloseElement();
            __builder.AddMarkupContent(19, "\n        <span class=\"wf-mui-checkbox-control\" aria-hidden=\"true\"></span>");
            // A null, empty or whitespace-only label renders no text span.
            if (!string.IsNullOrWhiteSpace(Label))
            {
                __builder.OpenElement(20, "span");
                __builder.AddAttribute(21, "class", "wf-mui-checkbox-label-text");
                __builder.AddContent(22, Label);
                __builder.CloseElement();
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(23, "\n");
            __builder.AddContent(24, ValidationErrorContent);
        }
    }
}
