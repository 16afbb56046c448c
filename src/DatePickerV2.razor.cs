using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace SELVILOR.MuiBlazor;

/// <summary>
/// A component for selecting a date from a popover calendar.
/// </summary>
/// <remarks>
///     <para>
///     This component supports custom date constraints, culture-specific formatting, and clearing the value.
///     </para>
/// </remarks>
public partial class DatePickerV2 : MuiInputBase<DateOnly?>
{
    private string ClassName => PickerClassName("wf-mui-datepicker");

    private bool _open = false;
    private DateOnly _currentMonth;
    private DateOnly? _selectedDate;
    private DateOnly? _lastParameterValue;
    private string? _lastFormat;
    private bool _parameterValueInitialized;
    private string? _dateString;

    [Inject]
    private TimeProvider TimeProvider { get; set; } = null!;

    private string? DateString { get; set; } = null;

    private readonly string _componentId = $"SELVILOR-Mui-DatePicker-{Guid.NewGuid()}";

    /// <summary>
    /// Gets or sets the format string used to display the selected date.
    /// This format is passed to <see cref="DateOnly.ToString(string)"/>.
    /// Example: "yyyy-MM-dd" or "dd.MM.yyyy".
    /// </summary>
    [Parameter] public string Format { get; set; } = "dd-MM-yyyy";

    /// <summary>
    /// Gets or sets a value indicating whether the date can be cleared.
    /// </summary>
    [Parameter] public bool Clearable { get; set; }

    /// <summary>
    /// Gets or sets the minimum selectable date.
    /// Dates earlier than this value are disabled in the picker.
    /// </summary>
    [Parameter] public DateOnly? MinDate { get; set; }

    /// <summary>
    /// Gets or sets the maximum selectable date.
    /// Dates later than this value are disabled in the picker.
    /// </summary>
    [Parameter] public DateOnly? MaxDate { get; set; }

    /// <summary>
    /// Gets the index of the first weekday in the current week layout.
    /// </summary>
    private int FirstDayOfWeek => (int)CultureInfo.CurrentUICulture.DateTimeFormat.FirstDayOfWeek;

    /// <summary>
    /// Gets the internal weekday column offset used to position the first day of the month.
    /// </summary>
    private int WeekdayOffset => (int)new DateTime(_currentMonth.Year, _currentMonth.Month, 1).DayOfWeek - FirstDayOfWeek;

    /// <summary>
    /// Gets the number of empty leading cells before the first day of the month.
    /// </summary>
    private int FirstDayInMonth => WeekdayOffset < 0 ? WeekdayOffset + 7 : WeekdayOffset;

    /// <inheritdoc />
    protected override void OnParametersSet()
    {
        base.OnParametersSet();

        // Value and Format are tracked apart so a re-render that changes neither keeps the text
        // the user is typing. The first pass counts as both changed, so both the month and the
        // text are set up once.
        var valueChanged = !_parameterValueInitialized || Value != _lastParameterValue;
        var formatChanged = !_parameterValueInitialized || !string.Equals(Format, _lastFormat, StringComparison.Ordinal);

        if (!valueChanged && !formatChanged)
            return;

        _parameterValueInitialized = true;
        _lastParameterValue = Value;
        _lastFormat = Format;

        if (valueChanged)
        {
            _selectedDate = Value;
            // With no value the calendar opens on today's month, taken from the injected
            // TimeProvider in UTC, so near midnight it can differ from the local date.
            _currentMonth = Value ?? DateOnly.FromDateTime(TimeProvider.GetUtcNow().DateTime);
        }

        // The slash is escaped so it prints literally. Unescaped, "/" is the culture's date
        // separator, and for a format such as "dd/MM/yyyy" the output could not be read back by
        // the invariant-culture parse.
        DateString = Value?.ToString(Format.Replace("/", "\\/"));
        // This keeps a copy of the displayed text so OnBlur can restore it after OnFocus has
        // emptied the field.
        _dateString = DateString;
    }

    /// <summary>
    /// Gets all days in the current month.
    /// </summary>
    private IEnumerable<DateOnly> DaysInMonth
    {
        get
        {
            return Enumerable
                .Range(1, DateTime.DaysInMonth(_currentMonth.Year, _currentMonth.Month))
                .Select(day => new DateOnly(_currentMonth.Year, _currentMonth.Month, day));
        }
    }

    /// <summary>
    /// Called when the input value changes.
    /// Stores the entered date text and commits it.
    /// </summary>
    /// <param name="e">The event arguments.</param>
    private void OnCommit(ChangeEventArgs? e = null)
    {
        if (e?.Value is string dateString)
        {
            DateString = dateString;
        }

        OnBlur();
    }

    private void OnBlur()
    {
        // If focus left without a change event, DateString is still null from OnFocus, so the text
        // from before focus is parsed again.
        DateString ??= _dateString;

        // A second pattern with "-" and "/" removed also accepts compact input. For example
        // "dd-MM-yyyy" accepts "25122024" as well as "25-12-2024".
        if (!DateTime.TryParseExact(DateString ?? string.Empty,
            new string[] { Format, Format.Replace("-", "").Replace("/", "") },
            CultureInfo.InvariantCulture,
            DateTimeStyles.None,
            out var dateTime))
        {
            // Text that does not parse, or falls outside MinDate or MaxDate, returns without
            // selecting, and the typed text stays in the field.
            return;
        }

        var date = DateOnly.FromDateTime(dateTime);

        if (MinDate.HasValue && date < MinDate.Value)
            return;

        if (MaxDate.HasValue && date > MaxDate.Value)
            return;

        SelectDate(date);
        DateString = date.ToString(Format.Replace("/", "\\/"));
    }

    private void OnFocus()
    {
        // The shown text is stashed and the field is emptied on focus. If blur restores it, the
        // text is parsed and written again.
        _dateString = DateString;
        DateString = null;
    }

    /// <summary>
    /// Navigates to the previous month.
    /// </summary>
    private void PreviousMonth() => _currentMonth = _currentMonth.AddMonths(-1);

    /// <summary>
    /// Navigates to the next month.
    /// </summary>
    private void NextMonth() => _currentMonth = _currentMonth.AddMonths(1);

    /// <summary>
    /// Clears the selected date.
    /// </summary>
    private async Task Clear()
    {
        if (Disabled)
            return;

        Value = null;
        StringValue = null;
        _selectedDate = null;
        DateString = null;
        _dateString = null;
        _open = false;
        // After clearing, the calendar goes back to today's month in UTC.
        _currentMonth = DateOnly.FromDateTime(TimeProvider.GetUtcNow().DateTime);

        await NotifyValueChangedAsync();
    }

    /// <summary>
    /// Selects a date and closes the popover.
    /// </summary>
    /// <param name="day">The selected date.</param>
    private void SelectDate(DateOnly day)
    {
        _selectedDate = day;
        // StringValue holds DateOnly's default culture string, not Format. ConvertValue, which is
        // not shown here, derives the value from it.
        StringValue = _selectedDate?.ToString();

        if (StringValue != null)
        {
            ConvertValue();
            // This call is not awaited, so the popover closes and the text updates before any
            // listener finishes.
            NotifyValueChangedAsync();
        }

        _open = false;
        DateString = day.ToString(Format.Replace("/", "\\/"));
        // StateHasChanged is routed through InvokeAsync because SelectDate is also reached from
        // event handlers.
        InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Determines whether the specified date is disabled based on the configured constraints.
    /// </summary>
    /// <param name="day">The date to evaluate.</param>
    /// <returns><see langword="true"/> if the date should be disabled; otherwise, <see langword="false"/>.</returns>
    private bool IsDayDisabled(DateOnly day)
    {
        return (MinDate.HasValue && day < MinDate.Value) ||
               (MaxDate.HasValue && day > MaxDate.Value);
    }

    /// <summary>
    /// Gets a formatted short date string for the selected date, or an empty string if none is selected.
    /// </summary>
    private string GetFormattedDateString()
    {
        return _selectedDate?.ToString("ddd, dd MMM", CultureInfo.CurrentUICulture)
               ?? string.Empty;
    }

    /// <summary>
    /// Gets the current year as string based on the selected date or current month.
    /// </summary>
    private string GetFormattedYearString()
    {
        var dateForYear = _selectedDate ?? _currentMonth;

        return dateForYear.ToString("yyyy", CultureInfo.CurrentUICulture);
    }


    /// <summary>
    /// Gets the abbreviated day names for the current culture, shifted to start with the
    /// configured first day of the week.
    /// </summary>
    /// <returns>The abbreviated day names.</returns>
    private IEnumerable<string> GetAbbreviatedDayNames() => Shift(CultureInfo.CurrentUICulture.DateTimeFormat.AbbreviatedDayNames, FirstDayOfWeek);

    /// <summary>
    /// Returns a new array with the elements shifted to the specified positions.
    /// </summary>
    /// <typeparam name="T">The type of the array elements.</typeparam>
    /// <param name="array">The array to shift.</param>
    /// <param name="positions">The number of positions to shift the elements.</param>
    /// <returns>A new array with the elements shifted to the specified positions.</returns>
    private static T[] Shift<T>(T[] array, int positions)
    {
        // The source array is never changed. The culture's AbbreviatedDayNames is copied rather
        // than rotated in place.
        T[] copy = new T[array.Length];

        // move the leading elements to the end
        Array.Copy(array, 0, copy, array.Length - positions, positions);

        // copy the remaining elements to the front
        Array.Copy(array, positions, copy, 0, array.Length - positions);

        return copy;
    }
}
