/*
 * Renders a single-line input that keeps the user's typing as a local draft and decides when to
 * push it into Value. Input events update the draft and commit it only when Immediate is set;
 * change events always commit; blur sends a held draft when Immediate is off. OnParametersSet
 * drops the draft whenever the parent supplies a different Value, so outside changes replace what
 * is shown while unrelated re-renders leave typing intact.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor
{
    public class TextField<T> : MuiInputBase<string>
    {
        [Parameter]
        public InputType InputType { get; set; } = InputTypes.Text;
        [Parameter]
        public bool Required { get; set; }

        private readonly string _componentId = $"wf-mui-field-{Guid.NewGuid()}";
        private bool _isFocused;
        /// <summary>
        /// Separates "no draft" from a draft of null, since SetDraft stores null for a non-string
        /// event value.
        /// </summary>
        private bool _hasDraft;
        private bool _parameterValueInitialized;
        private string? _draftValue;
        private string? _lastParameterValue;

        private string? VisiblePlaceholder => !_isFocused && !string.IsNullOrWhiteSpace(Label) ? null : Placeholder;
        /// <summary>
        /// Showing the draft keeps an uncommitted edit on screen when a render happens before Value
        /// catches up.
        /// </summary>
        private string? DisplayedValue => _hasDraft ? _draftValue : Value;
        private bool HasValue => !string.IsNullOrWhiteSpace(Value);
        private string Classname => ClassBuilder.Create("wf-mui-field wf-mui-field-single-line")
        .AddClass("wf-mui-field-" + (!Variant.HasValue ? Theme.LayoutProperties.DefaultVariant.ToString().ToLower() : Variant.ToString()!.ToLower()))
        .AddClass("dense", Dense)
        .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
        .AddClass("hasValue", HasValue)
        .AddClass("wf-mui-field-error", HasErrors)
        .Build();

        protected override void OnParametersSet()
        {
            base.OnParametersSet();
            // The same parameter as last time, such as a parent re-render while Immediate is off,
            // keeps the draft. The first call, or a new Value such as the one just committed
            // coming back, clears it.
            if (_parameterValueInitialized && Value == _lastParameterValue)
            {
                return;
            }
            _parameterValueInitialized = true;
            _lastParameterValue = Value;
            _hasDraft = false;
            _draftValue = null;
        }

        /// <summary>
        /// Focus only records state for VisiblePlaceholder; it never touches the draft.
        /// </summary>
        private void HandleFocus() => _isFocused = true;
        private async Task HandleInput(ChangeEventArgs args)
        {
            SetDraft(args.Value as string);
            if (Immediate) await CommitDraftAsync();
        }

        /// <summary>
        /// A change event is the browser's commit (it comes before an implicit submit on Enter),
        /// so the draft is committed with or without Immediate.
        /// </summary>
        private async Task HandleChange(ChangeEventArgs args)
        {
            SetDraft(args.Value as string);
            await CommitDraftAsync();
        }

        private async Task HandleFieldBlur()
        {
            _isFocused = false;
            // This path assigns and notifies without CommitDraftAsync's equality check, so any
            // held draft is sent even when it already matches Value.
            if (!Immediate && _hasDraft)
            {
                Value = _draftValue;
                await NotifyValueChangedAsync();
            }
        }

        private void SetDraft(string? value)
        {
            _draftValue = value;
            _hasDraft = true;
        }

        private async Task CommitDraftAsync()
        {
            // Equal text, including both null, is a no-op, so with Immediate an input event
            // followed by a change event carrying the same text notifies once.
            if (Value == _draftValue) return;
            Value = _draftValue;
            await NotifyValueChangedAsync();
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", Classname);
            __builder.AddAttribute(2, "for", _componentId);
            __builder.OpenElement(3, "input");
            __builder.AddAttribute(4, "value", DisplayedValue);
            __builder.AddMultipleAttributes(5, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, object>>>(UserAttributes));
            __builder.AddAttribute(6, "id", _componentId);
            // The type attribute is the InputType's string form, lowercased.
            __builder.AddAttribute(7, "type", InputType.ToString().ToLower());
            __builder.AddAttribute(8, "placeholder", VisiblePlaceholder);
            __builder.AddAttribute(9, "onfocus", EventCallback.Factory.Create<FocusEventArgs>(this, HandleFocus));
            __builder.AddAttribute(10, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, HandleInput));
            __builder.AddAttribute(11, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, HandleChange));
            __builder.AddAttribute(12, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, HandleFieldBlur));
            __builder.AddAttribute(13, "disabled", Disabled);
            __builder.AddAttribute(14, "readonly", ReadOnly);
            __builder.AddAttribute(15, "aria-invalid", HasErrors.ToString().ToLowerInvariant());
            __builder.AddAttribute(16, "aria-describedby", ValidationAriaDescribedBy);
            // aria-required only announces Required; nothing in this component enforces it.
            __builder.AddAttribute(17, "aria-required", Required.ToString().ToLowerInvariant());
            __builder.CloseElement();
            __builder.AddMarkupContent(18, "\n    ");
            __builder.OpenElement(19, "label");
            __builder.AddAttribute(20, "for", _componentId);
            __builder.AddContent(21, Label);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(22, "\n");
            __builder.AddContent(23, ValidationErrorContent);
        }
    }
}
