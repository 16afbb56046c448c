/*
 * Splits a nullable DateTimeOffset bound value into a separate date part and time part for the
 * picker, and joins them back when both are set. OnParametersSet rebuilds the two parts only when
 * the incoming Value differs from the last one it saw. Assigning DateValue or TimeValue through
 * their setters runs InvokeCallback, which writes Value and raises the change notification.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor;

public partial class DateTimePickerV2 : MuiInputBase<DateTimeOffset?>
{
    private DateOnly? _dateValue;
    private TimeOnly? _timeValue;
    private DateTimeOffset? _lastParameterValue;
    private bool _parameterValueInitialized;

    [Parameter]
    public string Format { get; set; } = "dd/MM/yyyy";

    [Parameter]
    public bool UseTwelveHours { get; set; }

    [Parameter]
    public bool Clearable { get; set; }

    [Parameter]
    public DateOnly? MinDate { get; set; }

    [Parameter]
    public DateOnly? MaxDate { get; set; }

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

    private bool IsClearable => Clearable && Value.HasValue;

    protected override void OnParametersSet()
    {
        base.OnParametersSet();
        // An unchanged parameter is skipped, so a date picked before its time is not wiped out
        // when the component rerenders.
        if (_parameterValueInitialized && Nullable.Equals(Value, _lastParameterValue))
        {
            return;
        }

        _parameterValueInitialized = true;
        _lastParameterValue = Value;
        // DateTimeOffset.DateTime is the clock time in the value's own offset, so 09:30 at +02:00
        // shows as 09:30 with no conversion to local time.
        _dateValue = Value.HasValue
            ? DateOnly.FromDateTime(Value.Value.DateTime)
            : null;

        _timeValue = Value.HasValue
            ? TimeOnly.FromDateTime(Value.Value.DateTime)
            : null;
    }

    private string ClassName => PickerClassName("wf-mui-datetimepicker");

    private void InvokeCallback()
    {
        // Value stays unchanged until both parts exist, so picking only a date writes nothing.
        if (_dateValue is null || _timeValue is null)
        {
            return;
        }

        // Date and time are joined as text in the current culture and reparsed; a bound value
        // keeps its own offset, and only a new value takes the local zone's.
        var parsed = DateTimeOffset.Parse($"{_dateValue} {_timeValue}");
        Value = Value.HasValue ? new DateTimeOffset(parsed.DateTime, Value.Value.Offset) : parsed;
        NotifyValueChangedAsync();
    }

    private void Clear()
    {
        // The setters call InvokeCallback, which returns early on null, so Clear has to set and
        // announce Value itself.
        DateValue = null;
        TimeValue = null;
        Value = null;
        NotifyValueChangedAsync();
        StateHasChanged();
    }
}
