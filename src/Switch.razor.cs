/*
 * Renders a checkbox announced as a switch, whose checked state comes from Value and whose change
 * events write Value back. HandleChange ignores events while Disabled or ReadOnly and any event
 * whose value is not a bool, and otherwise assigns and notifies. The label points at the input
 * through Id, so clicking the track or the label text toggles it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor
{
    public class Switch : MuiInputBase<bool>
    {
        /// <summary>
        /// The default is unique per instance; a shared Id would point the label at whichever
        /// element with that id comes first.
        /// </summary>
        [Parameter]
        public string Id { get; set; } = $"wf-mui-switch-{Guid.NewGuid()}";

        private string ClassName => ClassBuilder.Create("wf-mui-switch")
            .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
            .AddClass("dense", Dense)
            .AddClass("wf-mui-field-error", HasErrors)
            .Build();

        private async Task HandleChange(ChangeEventArgs args)
        {
            if (Disabled)
            {
                return;
            }
            if (ReadOnly)
            {
                return;
            }
            // Checkbox change events carry a bool; anything else is dropped without touching
            // Value.
            if (args.Value is not bool changedValue)
            {
                return;
            }

            Value = changedValue;
            await NotifyValueChangedAsync();
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", ClassName);
            __builder.OpenElement(2, "input");
            __builder.AddAttribute(3, "type", "checkbox");
            __builder.AddAttribute(4, "id", Id);
            __builder.AddAttribute(5, "role", "switch");
            // aria-checked mirrors Value, not the browser's live state, so the two agree only once
            // a render has happened.
            __builder.AddAttribute(6, "aria-checked", Value.ToString().ToLowerInvariant());
            __builder.AddAttribute(7, "aria-disabled", Disabled.ToString().ToLowerInvariant());
            __builder.AddAttribute(8, "aria-readonly", ReadOnly.ToString().ToLowerInvariant());
            __builder.AddAttribute(9, "aria-invalid", HasErrors.ToString().ToLowerInvariant());
            __builder.AddAttribute(10, "aria-describedby", ValidationAriaDescribedBy);
            // Rendered from Value; a read-only switch also prevents its click's default, since a
            // re-render with the same checked value would not undo the browser's toggle.
            __builder.AddAttribute(11, "checked", Value);
            // Only Disabled disables the input; ReadOnly relies on the prevented click instead, so
            // a read-only switch stays focusable.
            __builder.AddAttribute(12, "disabled", Disabled);
            __builder.AddAttribute(13, "onchange", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<ChangeEventArgs>(this, HandleChange));
            __builder.AddEventPreventDefaultAttribute(23, "onclick", ReadOnly);
            __builder.CloseElement();
            __builder.AddMarkupContent(14, "\n        ");
            __builder.OpenElement(15, "label");
            __builder.AddAttribute(16, "for", Id);
            // The track span is decorative and hidden from assistive technology; the input carries
            // the accessible state.
            __builder.AddMarkupContent(17, "<span class=\"wf-mui-switch-track\" aria-hidden=\"true\"></span>");
            if (!string.IsNullOrWhiteSpace(Label))
            {
                __builder.OpenElement(18, "span");
                __builder.AddAttribute(19, "class", "wf-mui-switch-label");
                __builder.AddContent(20, Label);
                __builder.CloseElement();
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(21, "\n");
            // Validation messages render after the wrapper div, as its sibling.
            __builder.AddContent(22, ValidationErrorContent);
        }
    }
}
