/*
 * Edits a nullable DateTimeOffset with a separate date picker and time picker, and joins their
 * parts into Value once both are set. OnParametersSet splits an incoming bound value into two
 * private parts. Each child picker's change goes through the DateValue or TimeValue setter.
 * InvokeCallback then rebuilds Value and reports it through the base class's
 * NotifyValueChangedAsync. The parts live in their own fields, so a date chosen before a time
 * survives re-renders while Value is still unset. An optional clear button resets both parts and
 * the value.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor
{
    public class DateTimePicker : MuiInputBase<DateTimeOffset?>
    {
        private DateOnly? _dateValue;

        private TimeOnly? _timeValue;
        [Parameter]
        public bool UseTwelveHours { get; set; } 
        
        [Parameter]
        public bool Clearable { get; set; }

        /// <summary>
        /// Mask de formatação exibido para o usuário, repassado ao seletor de data.
        /// </summary>
        [Parameter] public string Format { get; set; } = "dd/MM/yyyy";

        /// <summary>
        /// A child picker's edit only tries to rebuild Value because it writes through this
        /// property and not the field.
        /// </summary>
        private DateOnly? DateValue
        {
            get => _dateValue;
            set
            {
                _dateValue = value;
                InvokeCallback();
            }
        }

        private TimeOnly? TimeValue
        {
            get => _timeValue;
            set
            {
                _timeValue = value;
                InvokeCallback();
            }
        }
        /// <summary>
        /// The button depends on Value, not on the parts: on an empty picker, a date picked with no
        /// time yet leaves Value null and shows no button.
        /// </summary>
        private bool IsClearable => Clearable && Value.HasValue;
        protected override void OnParametersSet()
        {
            base.OnParametersSet();
            // DateTimeOffset equality compares instants, so a parent re-render that passes the
            // same moment back, even with another offset, leaves the parts alone. The flag makes
            // the first pass always split the value, even a null one.
            if (_parameterValueInitialized && Value == _lastParameterValue)
            {
                return;
            }

            _parameterValueInitialized = true;
            _lastParameterValue = Value;
            
            // The fields are set directly, bypassing the setters, so loading a bound value does
            // not raise ValueChanged. DateTime is the clock time in the value's own offset: 10:30
            // at +02:00 gives a time part of 10:30, not the local time.
            _dateValue = Value == null ? null : DateOnly.FromDateTime(Value.Value.DateTime);
            _timeValue = Value == null ? null : TimeOnly.FromDateTime(Value.Value.DateTime);
        }
        
        private string ClassName => PickerClassName("wf-mui-datetimepicker");
        private DateTimeOffset? _lastParameterValue;
        private bool _parameterValueInitialized;

        private void InvokeCallback()
        {
            // Nothing is reported until both parts are set, and clearing just one part leaves
            // Value at its last full value.
            if (_dateValue == null || _timeValue == null)
            {
                return;
            }

            // The date and time text carries no offset: a bound value keeps its own offset, and
            // only a new value takes the local one.
            var parsed = DateTimeOffset.Parse($"{_dateValue} {_timeValue}");
            Value = Value.HasValue ? new DateTimeOffset(parsed.DateTime, Value.Value.Offset) : parsed;
            NotifyValueChangedAsync();
        }

        private void Clear()
        {
            // Each setter calls InvokeCallback, which returns early on the null part, so only the
            // explicit notify below reports the cleared value. StateHasChanged then re-renders,
            // and the button disappears because IsClearable is now false.
            DateValue = null;
            TimeValue = null;
            Value = null;
            NotifyValueChangedAsync();
            this.StateHasChanged();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", ClassName);
            builder.AddMultipleAttributes(2, UserAttributes);
            builder.AddAttribute(3, "role", "group");
            // Label defaults to an empty string in the base class, so the fallback text is used
            // only when Label is explicitly set to null.
            builder.AddAttribute(4, "aria-label", Label ?? "Date and time picker");
            builder.AddAttribute(5, "aria-invalid", HasErrors.ToString().ToLowerInvariant());
            builder.AddAttribute(6, "aria-describedby", ValidationAriaDescribedBy);

            builder.OpenComponent<DatePicker>(7);
            builder.AddComponentParameter(8, "Format", Format);
            // The inner pickers get Variants.None plus the error flag, so the variant class sits
            // only on the outer div while each picker still shows the error state.
            builder.AddComponentParameter(9, "Variant", (Variant?)Variants.None);
            builder.AddComponentParameter(10, "Class", "ma-0 pa-0");
            builder.AddComponentParameter(11, "Error", HasErrors);
            builder.AddComponentParameter(12, "Value", DateValue);
            builder.AddComponentParameter(13, "ValueChanged",
                EventCallback.Factory.Create<DateOnly?>(this, date => DateValue = date));
            builder.CloseComponent();
            builder.AddMarkupContent(14, "\n    ");

            builder.OpenComponent<Spacer>(15);
            builder.CloseComponent();
            builder.AddMarkupContent(16, "\n    ");

            builder.OpenComponent<TimePicker>(17);
            builder.AddComponentParameter(18, "UseTwelveHours", UseTwelveHours);
            builder.AddComponentParameter(19, "Variant", (Variant?)Variants.None);
            builder.AddComponentParameter(20, "Class", "ma-0 pa-0");
            builder.AddComponentParameter(21, "Error", HasErrors);
            builder.AddComponentParameter(22, "Value", TimeValue);
            builder.AddComponentParameter(23, "ValueChanged",
                EventCallback.Factory.Create<TimeOnly?>(this, time => TimeValue = time));
            builder.CloseComponent();

            if (IsClearable)
            {
                builder.OpenComponent<Spacer>(24);
                builder.CloseComponent();
                builder.AddMarkupContent(25, "\n        ");

                builder.OpenComponent<IconButton>(26);
                builder.AddComponentParameter(27, "MaterialSymbol", MaterialSymbols.Clear);
                builder.AddComponentParameter(28, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Clear));
                builder.AddComponentParameter(29, "AriaLabel", "Clear date and time");
                builder.CloseComponent();
            }

            builder.OpenElement(30, "label");
            builder.AddContent(31, Label);
            builder.CloseElement();

            builder.CloseElement();
            builder.AddMarkupContent(32, "\n");
            // Validation messages render after the group div, as its sibling. The aria-describedby
            // above points at their id only while messages are visible.
            builder.AddContent(33, ValidationErrorContent);
        }
    }
}
