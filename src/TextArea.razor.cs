/*
 * Wraps the framework's InputTextArea in a labelled field that styles itself from the variant,
 * density, value and error state. Text flows in through Value and back through HandleValueChanged,
 * which updates Value and raises ValueChanged. Focus and blur toggle a flag that decides whether
 * the placeholder shows, and one generated id ties the label to the textarea.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using System.Linq.Expressions;

namespace SELVILOR.MuiBlazor
{
    public class TextArea : MuiInputBase<string>
    {
        [Parameter]
        public int Rows { get; set; } = 4;
        [Parameter]
        public InputType InputType { get; set; } = InputTypes.Text;
        private bool _isFocused;

        /// <summary>
        /// InputTextArea requires a ValueExpression; without For, an expression over this
        /// component's own Value fills it.
        /// </summary>
        private Expression<Func<string?>> ValueExpression => For ?? (() => Value);
        private async Task HandleValueChanged(string value)
        {
            Value = value;
            await ValueChanged.InvokeAsync(value);
        }
        /// <summary>
        /// With a Label and no focus the placeholder is withheld; once focused, or when Label is
        /// blank, Placeholder is passed through.
        /// </summary>
        private string? VisiblePlaceholder => !_isFocused && !string.IsNullOrWhiteSpace(Label) ? null : Placeholder;
        /// <summary>
        /// Whitespace-only text counts as empty for the hasValue class.
        /// </summary>
        private bool HasValue => !string.IsNullOrWhiteSpace(Value);
        /// <summary>
        /// Fixed per instance so the label's for and the textarea's id stay matched across renders.
        /// </summary>
        private readonly string _componentId = $"wf-mui-field-{Guid.NewGuid()}";
        private string Classname => ClassBuilder.Create("wf-mui-field")
        .AddClass("wf-mui-field-" + (!Variant.HasValue ? Theme.LayoutProperties.DefaultVariant.ToString().ToLower() : Variant.ToString()!.ToLower()))
        .AddClass("dense", Dense)
        .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
        .AddClass("hasValue", HasValue)
        .AddClass("wf-mui-field-error", HasErrors)
        .Build();

        /// <summary>
        /// These handlers only set the flag; VisiblePlaceholder reads it on the next render.
        /// </summary>
        private void HandleFocus() => _isFocused = true;
        private void HandleFieldBlur() => _isFocused = false;

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", Classname);
            __builder.AddAttribute(2, "for", _componentId);
            __builder.OpenComponent<InputTextArea>(3);
            __builder.AddComponentParameter(4, "Value", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Value));
            __builder.AddComponentParameter(5, "ValueChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(EventCallback.Factory.Create<string>(this, HandleValueChanged)));
            __builder.AddComponentParameter(6, "ValueExpression", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Expression<Func<string>>>(ValueExpression));
            __builder.AddMultipleAttributes(7, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, object>>>(UserAttributes));
            // Lower-case entries such as rows, id, placeholder and the focus handlers are not
            // InputTextArea parameters, so they are captured as its unmatched attributes and
            // applied to the textarea element.
            __builder.AddComponentParameter(8, "rows", Rows);
            __builder.AddComponentParameter(9, "id", _componentId);
            __builder.AddComponentParameter(10, "placeholder", VisiblePlaceholder);
            __builder.AddComponentParameter(11, "onfocus", EventCallback.Factory.Create<FocusEventArgs>(this, HandleFocus));
            __builder.AddComponentParameter(12, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, HandleFieldBlur));
            __builder.AddComponentParameter(13, "disabled", Disabled);
            __builder.AddComponentParameter(14, "readonly", ReadOnly);
            __builder.AddComponentParameter(15, "aria-invalid", HasErrors.ToString().ToLowerInvariant());
            __builder.AddComponentParameter(16, "aria-describedby", ValidationAriaDescribedBy);
            __builder.CloseComponent();
            __builder.AddMarkupContent(17, "\n    ");
            __builder.OpenElement(18, "label");
            __builder.AddAttribute(19, "for", _componentId);
            __builder.AddContent(20, Label);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(21, "\n");
            __builder.AddContent(22, ValidationErrorContent);
        }
    }
}
