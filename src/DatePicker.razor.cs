/*
 * Renders a date input as separate day, month and year text fields, whose order and separator come
 * from the Format parameter, plus a button that toggles a popover calendar for picking a day by
 * mouse. OnParametersSet tells real changes of Value or Format apart from other re-renders. On a
 * Format change it rebuilds the field order with ParseFormat; on a Value change it resets the
 * typed field text. Each keystroke or arrow-key step goes through a Day, Month or Year setter that
 * starts NotifyChange, which builds a date once every part is complete and passes it to
 * SelectDate. SelectDate is also the calendar's click target: it stores the selection, updates the
 * bound value, calls NotifyValueChangedAsync and closes the popover, while IsDayDisabled applies
 * MinDate and MaxDate on both paths.
 */
#pragma warning disable IDE0060

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor;

public class DatePicker : MuiInputBase<DateOnly?>
{
    /// <summary>
    /// Root CSS class passed through PickerClassName and used as the container's class attribute.
    /// </summary>
    private string ClassName => PickerClassName("wf-mui-datepicker");

    /// <summary>
    /// Read only in OnParametersSet, to choose the month the calendar shows when Value is null.
    /// </summary>
    [Inject]
    private TimeProvider TimeProvider { get; set; } = default!;

    /// <summary>
    /// Only the separator and the parts matter: parts equal to "dd", "mm" or "yyyy", ignoring case,
    /// become input fields, and any other part renders no field but still gets a separator after
    /// it.
    /// </summary>
    [Parameter]
    public string Format { get; set; } = "dd-MM-yyyy";

    /// <summary>
    /// Inclusive bounds: grid days outside them are disabled and typed dates outside them are
    /// refused; a null bound sets no limit.
    /// </summary>
    [Parameter]
    public DateOnly? MinDate { get; set; }

    [Parameter]
    public DateOnly? MaxDate { get; set; }

    /// <summary>
    /// Whether the popover is shown; the icon button and the overlay toggle it, and SelectDate
    /// clears it.
    /// </summary>
    private bool _open;

    /// <summary>
    /// Any date in the month the grid shows; only its year and month are read, and PreviousMonth
    /// and NextMonth move it without touching the selection.
    /// </summary>
    private DateOnly _currentMonth;

    /// <summary>
    /// Drives the highlighted grid day, aria-selected and the toolbar text; set from Value when
    /// Value changes and by SelectDate.
    /// </summary>
    private DateOnly? _selectedDate;

    /// <summary>
    /// Together with _lastFormat and the flag below, lets OnParametersSet tell a real change of
    /// Value or Format from an unrelated re-render; the flag makes the first call treat both as
    /// changed.
    /// </summary>
    private DateOnly? _lastParameterValue;

    private string? _lastFormat;

    private bool _parameterValueInitialized;

    /// <summary>
    /// Given to whichever field is rendered first, so the label's for attribute points at it.
    /// </summary>
    private readonly string _componentId = $"SELVILOR-Mui-DatePicker-{Guid.NewGuid()}";

    /// <summary>
    /// Format split by _separator, in display order; BuildRenderTree walks it to place the fields.
    /// </summary>
    private readonly List<string> _formatParts = [];

    /// <summary>
    /// Used both to split Format and as the visible text between fields.
    /// </summary>
    private string _separator = "/";

    #region Date Inputs
    // Backing fields so user keystrokes in the date fields aren't clobbered by re-renders. OnParametersSet only
    // clears them when Value itself changes; until then the getters fall back to the formatted parts of Value.
    private string? _day;

    private string? _month;

    private string? _year;

    private string? Day
    {
        // Pending text wins; with none, Value's day padded to two digits (5 becomes "05"), or null
        // when both are absent.
        get =>
            _day ??
            (Value != null ? Value.Value.Day.ToString("00") : null);
        set
        {
            // Unchanged text returns early, so a repeated value does not start NotifyChange again.
            if (_day == value)
            {
                return;
            }

            // "00" is ignored, so the field keeps its previous text.
            if (value == "00")
            {
                return;
            }

            _day = value;
            // NotifyChange is started and not awaited; its only await is in the catch path, so a
            // date that parses is handled before the setter returns.
            NotifyChange().GetAwaiter();
        }
    }

    private string? Month
    {
        // Same fallback as Day, padded to two digits.
        get =>
            _month ??
            (Value != null ? Value.Value.Month.ToString("00") : null);
        set
        {
            if (_month == value)
            {
                return;
            }

            // "00" is ignored here as for the day.
            if (value == "00")
            {
                return;
            }

            _month = value;
            NotifyChange().GetAwaiter();
        }
    }

    private string? Year
    {
        // Falls back to Value's year padded to four digits, so year 987 shows as "0987".
        get =>
            _year ??
            (Value != null ? Value.Value.Year.ToString("0000") : null);
        set
        {
            if (_year == value)
            {
                return;
            }

            // "0000" is ignored; the other year checks lift a committed 0 to 1753 anyway.
            if (value == "0000")
            {
                return;
            }

            _year = value;
            NotifyChange().GetAwaiter();
        }
    }

    /// <summary>
    /// Upper bound for the day field. It is 31 until both year and month are known, and a lone "0"
    /// month or a partial year of zeros is not known yet. For example,
    /// year 2024 and month 02 give 29, and year 2023 and month 02 give 28. Both parts must parse as
    /// integers here, or int.Parse throws.
    /// </summary>
    private int MaxDay =>
        string.IsNullOrWhiteSpace(Year) || string.IsNullOrWhiteSpace(Month) || Month == "0" || int.Parse(Year) == 0
            ? 31
            : DateTime.DaysInMonth(int.Parse(Year), int.Parse(Month));

    /// <summary>
    /// Shared lower bound for stepping and clamping both day and month.
    /// </summary>
    private const int MinValue = 1;

    const int MaxMonth = 12;
    /// <summary>
    /// Year range: arrow keys wrap between these ends, a committed entry is clamped to them, and
    /// both are written as min and max on the year input.
    /// </summary>
    const int MinYear = 1753;
    const int MaxYear = 9999;

    #endregion Date Inputs

    protected override void OnParametersSet()
    {
        base.OnParametersSet();
        // Nullable DateOnly equality compares the dates themselves, so passing in the same date
        // again counts as no change.
        var valueChanged = !_parameterValueInitialized || Value != _lastParameterValue;
        var formatChanged = !_parameterValueInitialized || !string.Equals(Format, _lastFormat, StringComparison.Ordinal);
        if (!valueChanged && !formatChanged)
        {
            // Re-render triggered by something else (day forward / back during grid navigation, open/close toggle,
            // etc) — leave the in-flight day field state alone.
            return;
        }

        // Recorded before the branches, so the next call compares against this one.
        _parameterValueInitialized = true;
        _lastParameterValue = Value;

        if (formatChanged)
        {
            _lastFormat = Format;
            // Runs before the render that follows, so the fields come out in the new order.
            ParseFormat();
        }

        if (valueChanged)
        {
            // Clearing pending text lets the getters show the new Value; a typed but unfinished
            // entry is dropped here.
            _day = null;
            _month = null;
            _year = null;
            _selectedDate = Value;
            // With no Value, the calendar opens on the month of the current UTC date.
            _currentMonth = Value ?? DateOnly.FromDateTime(TimeProvider.GetUtcNow().DateTime);
        }
    }

    private void ParseFormat()
    {
        // '-' is checked before '.', so a format containing both splits on '-'. With neither, '/'
        // is used; "MM.dd.yyyy" gives ["MM","dd","yyyy"] with the month field first, while
        // "yyyyMMdd" stays one part and renders no field.
        if (Format.Contains('-'))
        {
            _separator = "-";
        }
        else if (Format.Contains('.'))
        {
            _separator = ".";
        }
        else
        {
            _separator = "/";
        }

        // The list is readonly and reused, so it is cleared before the new parts are added.
        _formatParts.Clear();
        _formatParts.AddRange(Format.Split(_separator));
    }

    /// <summary>
    /// Does nothing until all three parts have a value, whether pending or taken from Value, the
    /// year has four digits and neither day nor month is a lone "0", which is never a date. A day
    /// past the month's last day is first clamped to it, as a typed day is, so a month or year
    /// change keeps the date. The parts are joined as year-month-day and parsed with the current
    /// culture. A combination that parses and lies
    /// within MinDate and MaxDate becomes the selection; one outside them is refused, and the
    /// fields keep what was typed.
    /// </summary>
    private async Task NotifyChange()
    {
        if (Year is null || Month is null || Day is null || Year.Length < 4 || Day == "0" || Month == "0")
        {
            return;
        }

        // Example: day "31" with the month changed to "04" gives MaxDay 30, so the day becomes
        // "30" before parsing.
        if (int.TryParse(Day, out var day) && day > MaxDay)
        {
            // Writes the backing field directly, bypassing the setter, so NotifyChange is not
            // started again from inside itself.
            _day = MaxDay.ToString("00");
        }

        try
        {
            // Parts are joined year first, for example "2024-02-29", whatever order Format shows
            // them in.
            var date = DateOnly.Parse($"{Year}-{Month}-{Day}");
            // A refused date leaves Value and the selection unchanged.
            if (!IsDayDisabled(date))
            {
                SelectDate(date);
            }
        }
        catch
        {
            // Not a valid date yet — notify parent as if value were null.
            Value = null;
            await NotifyValueChangedAsync();
        }

        // Re-renders so a clamped day and a new selection show in the fields.
        StateHasChanged();
    }

    #region Date picker grid

    /// <summary>
    /// One DateOnly per day of the shown month, for example 29 entries for February 2024.
    /// </summary>
    private IEnumerable<DateOnly> DaysInMonth =>
        Enumerable.Range(1, DateTime.DaysInMonth(_currentMonth.Year,
                _currentMonth.Month))
            .Select(day => new DateOnly(_currentMonth.Year, _currentMonth.Month, day));

    // Culture UI-first-day semantics: Sunday = 0..Saturday = 6
    private int FirstDayOfWeek => (int)CultureInfo.CurrentUICulture.DateTimeFormat.FirstDayOfWeek;

    /// <summary>
    /// Number of leading blank cells before the 1st of <see cref="_currentMonth"/> so weeks align with the configured
    /// first-day-of-week.
    /// </summary>
    private int FirstDayInMonth
    {
        get
        {
            // Example: with Monday as first day (1) and a month starting on Sunday (0), the shift
            // is -1 and wraps to 6 blank cells; a month starting on Wednesday (3) gets 2.
            var shift = (int)new DateTime(_currentMonth.Year, _currentMonth.Month, 1).DayOfWeek - FirstDayOfWeek;
            return shift < 0 ? shift + 7 : shift;
        }
    }

    #region Day of month

    /// <summary>
    /// An empty or non-numeric day counts as 0, so ArrowUp gives 01. ArrowDown wraps from 1 to
    /// MaxDay, and ArrowUp wraps from MaxDay to 1. Any other key leaves the field as it is.
    /// </summary>
    private void OnKeyDownDay(KeyboardEventArgs e)
    {
        if (!int.TryParse(Day, out var day))
        {
            day = 0;
        }

        switch (e.Key)
        {
            case "ArrowUp":
                day++;
                // Example: day 30 in a 30-day month, ArrowUp gives 31, which wraps to 1.
                if (day > MaxDay)
                {
                    day = MinValue;
                }

                break;
            case "ArrowDown":
                day--;
                if (day < MinValue)
                {
                    day = MaxDay;
                }

                break;
            default:
                return;
        }

        if (day < MinValue)
        {
            day = MinValue;
        }

        // Goes through the setter, so the step starts NotifyChange.
        Day = day.ToString("00");
    }

    /// <summary>
    /// Typed digits are clamped to the range 1..MaxDay, so "45" in a 30-day month becomes "30".
    /// A lone "0" is kept as typed, as a partial year is, so the next digit makes 01 to 09. Text
    /// that is not a number clears the pending day.
    /// </summary>
    private void OnDayInput(string? input)
    {
        if (int.TryParse(input, out var day))
        {
            if (day < MinValue)
            {
                day = MinValue;
            }

            if (day > MaxDay)
            {
                day = MaxDay;
            }

            // Example: "00" parses to 0, is raised to 1 and shows as "01"; "7" shows as "07".
            Day = input == "0" ? input : day.ToString("00");
        }
        else
        {
            // Clearing the pending day makes the getter fall back to Value's day, if there is one.
            Day = null;
        }
    }
    #endregion Day of month

    #region Month
    /// <summary>
    /// Same stepping rules as the day field, with the range 1..12; other keys leave it as it is.
    /// </summary>
    private void OnKeyDownMonth(KeyboardEventArgs e)
    {
        if (!int.TryParse(Month, out var month))
        {
            month = 0;
        }

        switch (e.Key)
        {
            case "ArrowUp":
                month++;
                // Example: 12 steps up to 13, which wraps to 1.
                if (month > MaxMonth)
                {
                    month = MinValue;
                }

                break;
            case "ArrowDown":
                month--;
                if (month < MinValue)
                {
                    month = MaxMonth;
                }

                break;
            default:
                return;
        }

        if (month < MinValue)
        {
            month = MinValue;
        }

        Month = month.ToString("00");
    }

    private void OnMonthInput(string? input)
    {
        // Clamps to 1..12, so "15" becomes "12" and "3" becomes "03"; a lone "0" is kept for the
        // next digit, and text that is not a number clears the pending month.
        if (int.TryParse(input, out var month))
        {
            if (month < MinValue)
            {
                month = MinValue;
            }

            if (month > MaxMonth)
            {
                month = MaxMonth;
            }

            Month = input == "0" ? input : month.ToString("00");
        }
        else
        {
            Month = null;
        }
    }
    #endregion Month

    #region Year
    /// <summary>
    /// An empty year starts from the current UTC year, so the first ArrowUp gives next year. The
    /// range wraps between 1753 and 9999 in both directions. Other keys leave the field as it is.
    /// </summary>
    private void OnKeyDownYear(KeyboardEventArgs e)
    {
        if (!int.TryParse(Year, out var year))
        {
            year = DateTime.UtcNow.Year;
        }

        switch (e.Key)
        {
            case "ArrowUp":
                year++;
                if (year > MaxYear)
                {
                    year = MinYear;
                }

                break;
            case "ArrowDown":
                year--;
                if (year < MinYear)
                {
                    year = MaxYear;
                }

                break;
            default:
                return;
        }

        // No padding needed: every year in 1753..9999 already has four digits.
        Year = year.ToString();
    }

    /// <summary>
    /// A partial entry such as "20" is kept as typed until it has four digits, or until the field
    /// loses focus (commit); then the year is clamped to 1753..9999 and padded to four digits.
    /// </summary>
    private void OnYearInput(string? input, bool commit = false)
    {
        if (!commit && input is { Length: < 4 } && int.TryParse(input, out _))
        {
            // Stored directly in _year, bypassing the setter, so a partial year starts no
            // NotifyChange and needs no "0000" check.
            _year = input;
            return;
        }

        if (int.TryParse(input, out var year))
        {
            if (year < MinYear)
            {
                year = MinYear;
            }

            if (year > MaxYear)
            {
                year = MaxYear;
            }

            // Example: "20" committed on blur becomes "1753", and "12345" becomes "9999".
            Year = year.ToString("0000");
        }
        else
        {
            // Non-numeric input clears the pending year, so the getter falls back to Value's year.
            Year = null;
        }
    }
    #endregion Year
    #endregion Date picker grid

    #region Month navigation
    private void PreviousMonth()
    {
        // Changes only the shown month; the event callback re-renders the grid and the live month
        // label.
        _currentMonth = _currentMonth.AddMonths(-1);
    }

    private void NextMonth()
    {
        _currentMonth = _currentMonth.AddMonths(1);
    }

    #endregion Month navigation

    private void SelectDate(DateOnly day)
    {
        _selectedDate = day;
        // The date in the current culture's default form, which ConvertValue then works from.
        StringValue = _selectedDate?.ToString();
        if (StringValue != null)
        {
            ConvertValue();
            // Notification is started without awaiting it.
            _ = NotifyValueChangedAsync();
        }

        _open = false;
        // Schedules a re-render through the component's dispatcher, since this also runs from
        // field input via NotifyChange.
        _ = InvokeAsync(StateHasChanged);
    }

    private bool IsDayDisabled(DateOnly day)
    {
        // A day equal to MinDate or MaxDate is allowed; only days strictly outside are disabled.
        if (MinDate.HasValue && day < MinDate.Value)
        {
            return true;
        }

        return MaxDate.HasValue && day > MaxDate.Value;
    }

    private string GetFormattedDateString()
    {
        // Empty when nothing is selected; in an English culture 2024-02-29 shows as "Thu, 29 Feb".
        return _selectedDate?.ToString("ddd, dd MMM", CultureInfo.CurrentUICulture) ?? string.Empty;
    }

    private string GetFormattedYearString()
    {
        // With no selection, the toolbar shows the year of the shown month.
        var date = _selectedDate ?? _currentMonth;

        return date.ToString("yyyy", CultureInfo.CurrentUICulture);
    }

    private IEnumerable<string> GetAbbreviatedDayNames()
    {
        // The culture's names start on Sunday; rotating by FirstDayOfWeek lines the column headers
        // up with the blank-cell offset.
        return Shift(CultureInfo.CurrentUICulture.DateTimeFormat.AbbreviatedDayNames, FirstDayOfWeek);

        static T[] Shift<T>(T[] array, int positions)
        {
            T[] buffer = new T[array.Length];
            // Example: positions 1 moves Sunday to the last slot and Monday..Saturday to the
            // front; positions 0 returns an unchanged copy.
            Array.Copy(array, 0, buffer, array.Length - positions, positions);
            Array.Copy(array, positions, buffer, 0, array.Length - positions);
            return buffer;
        }
    }

    /// <summary>
    /// Sequence numbers are fixed per source position, so every loop iteration reuses the same
    /// numbers, letting the diff match elements across renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // Container
        __builder.OpenElement(0, "div");
#pragma warning disable IDE0053
        __builder.AddAttribute(1, "class", ClassName);
#pragma warning restore IDE0053
        // Extra attributes from the caller go on the container.
        __builder.AddMultipleAttributes(2, UserAttributes);

        // A11y: group labels the composite picker and lets AT announce a validation error reactively.
        __builder.AddAttribute(3, "role", "group");
        __builder.AddAttribute(4, "aria-label", Label ?? "Date picker");
        __builder.AddAttribute(5, "aria-invalid", HasErrors.ToString().ToLowerInvariant());
        __builder.AddAttribute(6, "aria-describedby", ValidationAriaDescribedBy);

        // Start date picker
        __builder.OpenElement(7, "div");
        __builder.AddAttribute(8, "class", "d-flex flex-grow");

        // Parse the date format so the fields are in the correct order
        for (int i = 0; i < _formatParts.Count; i++)
        {
            // Parts are compared in lower case with no default case, so "DD" and "dd" both make a
            // day field and unknown parts make none.
            switch (_formatParts[i].ToLower())
            {
                case "dd":
                    __builder.OpenElement(9, "input");
                    // Only the first field gets the stable id; the others get a new id on each
                    // render.
                    __builder.AddAttribute(10, "id", i == 0 ? _componentId : $"day-field-{Guid.NewGuid()}");
                    __builder.AddAttribute(11, "type", "text");
                    __builder.AddAttribute(12, "class", "day-field");
                    __builder.AddAttribute(13, "placeholder", "DD");
                    __builder.AddAttribute(14, "name", "date-day");
                    __builder.AddAttribute(15, "value", Day);
                    __builder.AddAttribute(16, "min", MinValue.ToString());
                    // Follows MaxDay, so it changes with the typed month and year.
                    __builder.AddAttribute(17, "max", MaxDay);
                    __builder.AddAttribute(18, "aria-label", "Day");
                    __builder.AddAttribute(19, "aria-invalid", HasErrors.ToString().ToLowerInvariant());
                    __builder.AddAttribute(20, "aria-describedby", ValidationAriaDescribedBy);
                    __builder.AddAttribute(21, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, OnKeyDownDay));
                    __builder.AddAttribute(22, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, (e) => OnDayInput(e.Value?.ToString())));
                    __builder.CloseElement();
                    break;
                case "mm":
                    __builder.OpenElement(23, "input");
                    __builder.AddAttribute(24, "id", i == 0 ? _componentId : $"month-field-{Guid.NewGuid()}");
                    __builder.AddAttribute(25, "type", "text");
                    __builder.AddAttribute(26, "class", "month-field");
                    __builder.AddAttribute(27, "placeholder", "MM");
                    __builder.AddAttribute(28, "name", "date-month");
                    __builder.AddAttribute(29, "value", Month);
                    __builder.AddAttribute(30, "min", MinValue);
                    __builder.AddAttribute(31, "max", MaxMonth);
                    __builder.AddAttribute(32, "aria-label", "Month");
                    __builder.AddAttribute(33, "aria-invalid", HasErrors.ToString().ToLowerInvariant());
                    __builder.AddAttribute(34, "aria-describedby", ValidationAriaDescribedBy);
                    __builder.AddAttribute(35, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, OnKeyDownMonth));
                    __builder.AddAttribute(36, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, (e) => OnMonthInput(e.Value?.ToString())));
                    __builder.CloseElement();
                    break;
                case "yyyy":
                    __builder.OpenElement(37, "input");
                    __builder.AddAttribute(38, "id", i == 0 ? _componentId : $"year-field-{Guid.NewGuid()}");
                    __builder.AddAttribute(39, "type", "text");
                    __builder.AddAttribute(40, "class", "year-field");
                    __builder.AddAttribute(41, "placeholder", "YYYY");
                    __builder.AddAttribute(42, "name", "date-year");
                    __builder.AddAttribute(43, "value", Year);
                    __builder.AddAttribute(44, "min", MinYear);
                    __builder.AddAttribute(45, "max", MaxYear);
                    __builder.AddAttribute(46, "aria-label", "Year");
                    __builder.AddAttribute(47, "aria-invalid", HasErrors.ToString().ToLowerInvariant());
                    __builder.AddAttribute(48, "aria-describedby", ValidationAriaDescribedBy);
                    __builder.AddAttribute(49, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, OnKeyDownYear));
                    __builder.AddAttribute(50, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, (e) => OnYearInput(e.Value?.ToString())));
                    // Leaving the year field commits _year: a partial entry is clamped and padded
                    // and then goes through the setter.
                    __builder.AddAttribute(137, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, () => OnYearInput(_year, commit: true)));
                    __builder.CloseElement();
                    break;
            }

            // Separators go between fields only, not after the last part.
            if (i < _formatParts.Count - 1)
            {
                __builder.OpenElement(51, "span");
                __builder.AddAttribute(52, "aria-hidden", "true");
                __builder.AddContent(53, _separator);
                __builder.CloseElement();
            }
        }

        // End date picker
        __builder.CloseElement();

        __builder.AddMarkupContent(54, "\n\n    ");
        __builder.OpenComponent<IconButton>(55);
        // Flips _open; the event callback then re-renders with the popover shown or hidden.
        __builder.AddComponentParameter(56, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _open = !_open));
        __builder.AddComponentParameter(57, "MaterialSymbol", MaterialSymbols.CalendarMonth);
        __builder.AddComponentParameter(58, "AriaLabel", "Open date picker");
        __builder.AddComponentParameter(59, "Disabled", Disabled);
        __builder.CloseComponent();

        // The label renders only for a non-blank Label and always carries the hasValue class.
        if (!string.IsNullOrWhiteSpace(Label))
        {
            __builder.OpenElement(60, "label");
            __builder.AddAttribute(61, "for", _componentId);
            __builder.AddAttribute(62, "class", "hasValue");
            __builder.AddContent(63, Label);
            __builder.CloseElement();
        }

        __builder.OpenComponent<Popover>(64);
        __builder.AddComponentParameter(65, "Open", _open);
        __builder.AddComponentParameter(66, "AnchorOrigin", Origins.BottomLeft);
        __builder.AddComponentParameter(67, "OverflowBehavior", OverflowBehaviors.FlipOnOpen);
        __builder.AddComponentParameter(68, "TransformOrigin", Origins.BottomLeft);
        __builder.AddComponentParameter(69, "PopoverWidth", PopoverWidths.Adaptive);
        __builder.AddComponentParameter(70, "role", "dialog");
        __builder.AddComponentParameter(71, "aria-modal", "true");
        __builder.AddComponentParameter(72, "aria-label", "Calendar");
        __builder.AddAttribute(73, "ChildContent", (RenderFragment)((__builder2) =>
        {
            // Overlay
            __builder2.OpenComponent<Overlay>(74);
            // Toggles _open the same way the icon button does.
            __builder2.AddComponentParameter(75, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _open = !_open));
            __builder2.AddComponentParameter(76, "Backdrop", true);
            __builder2.CloseComponent();

            __builder2.AddMarkupContent(77, "\n            ");

            // Popover content
            __builder2.OpenElement(78, "div");
            __builder2.AddAttribute(79, "class", "datepicker-container");
            // Picker header
            __builder2.OpenElement(80, "div");
            __builder2.AddAttribute(81, "class", "datepicker-toolbar");
            // Year
            __builder2.OpenElement(82, "div");
            __builder2.AddAttribute(83, "class", "year-label");
            __builder2.AddAttribute(84, "aria-hidden", "true");
            // Header shows the selected year, or the shown month's year.
            __builder2.AddContent(85, GetFormattedYearString());
            __builder2.CloseElement();
            // Formatted date
            __builder2.AddMarkupContent(86, "\n                    ");
            __builder2.OpenElement(87, "div");
            __builder2.AddAttribute(88, "class", "date-label");
            __builder2.AddAttribute(89, "aria-hidden", "true");
            __builder2.AddContent(90, GetFormattedDateString());
            __builder2.CloseElement();
            // End picker header
            __builder2.CloseElement();

            __builder2.AddMarkupContent(91, "\n\n                ");

            // Day picker header
            __builder2.OpenElement(92, "div");
            __builder2.AddAttribute(93, "class", "datepicker-header");

            // Previous month
            __builder2.OpenComponent<Button>(94);
            __builder2.AddComponentParameter(95, "id", "previous-month");
            __builder2.AddComponentParameter(96, "Variant", ButtonVariant.Filled);
            __builder2.AddComponentParameter(97, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, PreviousMonth));
            __builder2.AddComponentParameter(98, "AriaLabel", "Previous month");
            __builder2.AddAttribute(99, "ChildContent", (RenderFragment)((__builder3) =>
            {
                __builder3.AddContent(100, "<");
            }
                ));
            __builder2.CloseComponent();

            __builder2.AddMarkupContent(101, "\n                    ");

            // Month/year label
            __builder2.OpenElement(102, "h4");
            __builder2.AddAttribute(103, "aria-live", "polite");
            __builder2.AddAttribute(104, "aria-atomic", "true");
            // aria-live announces the new month and year as the user moves between months.
            __builder2.AddContent(105, _currentMonth.ToString("MMMM yyyy", CultureInfo.CurrentUICulture));
            __builder2.CloseElement();

            // Next month
            __builder2.AddMarkupContent(106, "\n                    ");
            __builder2.OpenComponent<Button>(107);
            __builder2.AddComponentParameter(108, "id", "next-month");
            __builder2.AddComponentParameter(109, "Variant", ButtonVariant.Filled);
            __builder2.AddComponentParameter(110, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, NextMonth));
            __builder2.AddComponentParameter(111, "AriaLabel", "Next month");
            __builder2.AddAttribute(112, "ChildContent", (RenderFragment)((__builder3) =>
            {
                __builder3.AddContent(113, ">");
            }
            ));
            __builder2.CloseComponent();

            // End picker header
            __builder2.CloseElement();


            __builder2.AddMarkupContent(114, "\n\n                ");
            // Day picker grid
            __builder2.OpenElement(115, "div");
            __builder2.AddAttribute(116, "class", "datepicker-days");
            __builder2.AddAttribute(117, "role", "grid");
            __builder2.AddAttribute(118, "aria-label", "Select date");

            foreach (var dayName in GetAbbreviatedDayNames())
            {
                __builder2.OpenElement(119, "div");
                __builder2.AddAttribute(120, "class", "day-name");
                __builder2.AddAttribute(121, "role", "columnheader");
                __builder2.AddAttribute(122, "aria-label", dayName);
                __builder2.AddContent(123, dayName);
                __builder2.CloseElement();
            }

            for (var i = 0; i < FirstDayInMonth; i++)
            {
                // Blank cells, counted by FirstDayInMonth, push the 1st under its weekday column.
                __builder2.AddMarkupContent(124, "<div role=\"gridcell\" aria-hidden=\"true\"></div>");
            }

            foreach (var day in DaysInMonth)
            {
                __builder2.OpenComponent<Button>(125);
                __builder2.AddComponentParameter(126, "Class", "day");
                __builder2.AddComponentParameter(127, "aria-label", day.ToString("dddd, MMMM d, yyyy", CultureInfo.CurrentUICulture));
                __builder2.AddComponentParameter(128, "aria-selected", _selectedDate == day ? "true" : "false");
                __builder2.AddComponentParameter(129, "role", "gridcell");
                // Each iteration has its own foreach variable, so every button selects its own
                // date.
                __builder2.AddComponentParameter(130, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectDate(day)));
                // Days outside MinDate and MaxDate are disabled, matching the check applied to
                // typed dates.
                __builder2.AddComponentParameter(131, "Disabled", IsDayDisabled(day));
                __builder2.AddComponentParameter(132, "Variant", _selectedDate == day ? ButtonVariant.Filled : ButtonVariant.Outlined);
                __builder2.AddAttribute(133, "ChildContent", (RenderFragment)((__builder3) =>
                {
                    __builder3.AddContent(134, day.Day);
                }));
                __builder2.CloseComponent();
            }

            // End day picker grid
            __builder2.CloseElement();

            // End popover
            __builder2.CloseElement();
        }));
        __builder.CloseComponent();

        // End container
        __builder.CloseElement();

        __builder.AddMarkupContent(135, "\n");
        // Validation errors render after the container, outside the group element.
        __builder.AddContent(136, ValidationErrorContent);
    }
}
