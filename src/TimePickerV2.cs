/*
 * Edits a nullable TimeOnly through three controls: a free-typed text field, an optional inline
 * AM/PM select, and a popover with hour, minute and AM/PM selects. The text, the hour and minute
 * strings and the AM/PM marker are private state. OnParametersSet fills them from Value, and
 * typing, blurring, closing the popover and AM/PM changes turn them back into Value and notify.
 * Input writes Value only for a complete entry and sets a flag so the returning parameter leaves
 * the typed text alone. OnBlur normalizes partial text by digit count, and InvokeCallback builds
 * the final time. In twelve-hour mode the hour strings hold 1..12 and become 24-hour only when
 * Value is built.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Globalization;
using System.Text.RegularExpressions;

namespace SELVILOR.MuiBlazor;

public class TimePickerV2 : MuiInputBase<TimeOnly?>
{
    private string ClassName => PickerClassName("wf-mui-timepicker");

    /// <summary>
    /// Two-digit strings, or null when unset or invalid. InvokeCallback builds a time only when
    /// both are set.
    /// </summary>
    private string? _hours;
    private string? _minutes;
    /// <summary>
    /// Set by Input after it writes a new Value. The next OnParametersSet that sees a changed Value
    /// consumes it.
    /// </summary>
    private bool _suppressParameterSync;
    /// <summary>
    /// The text the field held before OnFocus emptied it. OnBlur restores it when nothing was
    /// typed, and it is cleared on every parameter resync and on Clear.
    /// </summary>
    private string? _oldTime;
    private TimeOnly? _lastParameterValue;
    private bool _lastUseTwelveHours;
    /// <summary>
    /// False until the first OnParametersSet, so the first call always syncs, even when Value is
    /// null and equals the default of _lastParameterValue.
    /// </summary>
    private bool _parameterValueInitialized;
    [Parameter]
    public bool UseTwelveHours { get; set; }
    [Parameter]
    public bool Clearable { get; set; }
    /// <summary>
    /// The raw text shown in the input. It is null after OnFocus until a keystroke or blur sets it.
    /// </summary>
    private string? Time { get; set; }
    /// <summary>
    /// Setting AMPM, unlike writing _ampm, runs InvokeCallback. Picking AM or PM in either select
    /// therefore rebuilds Value at once when hour and minute are set.
    /// </summary>
    private string? AMPM
    {
        get => _ampm;
        set
        {
            _ampm = value;
            InvokeCallback();
        }
    }

    private string _ampm = "AM";
    /// <summary>
    /// A new Guid per instance keeps the input id unique, and the label's for attribute points to
    /// it.
    /// </summary>
    readonly string _componentId = $"SELVILOR-Mui-TimePicker-{Guid.NewGuid()}";
    readonly string[] _choices = ["AM", "PM"];
    /// <summary>
    /// Popover visibility. The clock button and Close flip it; Clear sets it false.
    /// </summary>
    private bool _open = false;

    protected override void OnParametersSet()
    {
        base.OnParametersSet();

        // Only a changed Value or UseTwelveHours resyncs. The hour string's format depends on the
        // mode, so switching modes re-derives it even for the same Value.
        if (_parameterValueInitialized && Value == _lastParameterValue && UseTwelveHours == _lastUseTwelveHours)
        {
            return;
        }

        _parameterValueInitialized = true;
        _lastParameterValue = Value;
        _lastUseTwelveHours = UseTwelveHours;

        // The Value that Input just wrote arrives here. Returning keeps the text as typed, e.g.
        // "0930" rather than "09:30".
        if (_suppressParameterSync)
        {
            _suppressParameterSync = false;
            return;
        }

        _oldTime = null;

        if (Value is null)
        {
            Time = null;
            _hours = null;
            _minutes = null;
            _ampm = "AM";
            return;
        }

        // Writes _ampm, not AMPM, so a parameter sync doesn't rebuild and re-notify Value. With
        // "hh", 13:05 gives "01" with PM and 00:30 gives "12" with AM; GetHour24FormatFrom12Format
        // maps these back to 13 and 0.
        _ampm = Value!.Value.Hour >= 12 ? "PM" : "AM";
        _hours = Value!.Value.ToString(UseTwelveHours ? "hh" : "HH");
        _minutes = Value!.Value.ToString("mm");
        // Sets the display value in the TextField
        Time = _hours + ":" + _minutes;
    }

    /// <summary>
    /// Handles the input's change event: it takes the final text, then normalizes like OnBlur. If
    /// blur follows, Time already holds the normalized text, so the second pass yields the same
    /// time.
    /// </summary>
    void OnCommit(ChangeEventArgs? e = null)
    {
        if (e?.Value is string timeInput)
        {
            Time = timeInput;
        }

        OnBlur();
    }

    /// <summary>
    /// Value is written only for a complete, valid four-digit entry such as "0930" or "09:30";
    /// partial text stays in the field untouched. In twelve-hour mode the typed hour is a 12-hour
    /// hour read with AM or PM, as InvokeCallback does, and an hour past 12 waits for OnBlur.
    /// </summary>
    void Input(ChangeEventArgs? e = null)
    {
        string? timeInput = e?.Value?.ToString();
        Time = timeInput;
        // The first two digits are the hour and the rest the minute. So "0930" and "09:30" give
        // 09:30 and "123" gives 12:03, while "930" reads as hour 93 and is rejected.
        if (!TryParseTimeParts(timeInput, out var formattedTime))
        {
            return;
        }

        if (formattedTime.Length == 5 && TimeOnly.TryParse(formattedTime, out var parsedTime))
        {
            if (UseTwelveHours)
            {
                if (parsedTime.Hour > 12)
                {
                    return;
                }

                // With PM selected, "0930" gives 09:30 and then 21:30. An hour of 00 is clamped to
                // 1, so "0015" with AM gives 01:15.
                parsedTime = new TimeOnly(int.Parse(GetHour24FormatFrom12Format(parsedTime.Hour, _ampm), CultureInfo.InvariantCulture), parsedTime.Minute);
            }

            // Only a new Value comes back as a parameter to consume the flag.
            if (parsedTime != Value)
            {
                _suppressParameterSync = true;
            }

            Value = parsedTime;
            // The returned task is discarded, so Input doesn't wait for the notification.
            _ = NotifyValueChangedAsync();
        }
    }

    void OnBlur()
    {
        // a string used to update the Mui internal state,
        // therefore we have to have it in the MUI format!
        string? result;

        // OnFocus nulled Time. If nothing was typed since, the pre-focus text returns before
        // parsing, so focusing and leaving keeps the same time.
        if (Time == null) // control flow, must stay here!
        {
            Time = _oldTime;
        }

        if (Value == null && string.IsNullOrWhiteSpace(Time))
        {
            // Do not write to other UI values, when values are empty!
            return;
        }

        // Only digits count from here, so "9:45 pm" becomes "945". In twelve-hour mode the marker
        // comes from _ampm alone.
        result = RemoveNonNumericChars(Time);

        // The digit count picks the split between hour and minute, and OnHourInput and
        // OnMinuteInput then clamp both parts.
        switch (result.Length)
        {
            // Text with no digits, such as an erased field while Value is set, gives hour 00. In
            // twelve-hour mode that clamps to 01 and is read with the current AM/PM.
            case 0:
                OnHourInput("00");
                OnMinuteInput("00");
                break;

            // "7" gives 07:00.
            case 1:
                OnHourInput(result.Substring(0, 1));
                OnMinuteInput("00");
                break;

            // One hour digit and one minute digit: "75" gives 07:05.
            case 2:
                OnHourInput(result[..1]);
                OnMinuteInput(result[1..]);
                break;

            case 3:
                // Check if the last two characters are
                // considered to be a minute
                if (int.Parse(result[1..]) > 59)
                {
                    // With "960" the minute would be 60, so the hour takes two digits. Hour 96
                    // clamps to 23 in 24-hour mode and minute 0 gives 23:00.
                    OnHourInput(result[..2]);
                    OnMinuteInput(result[2..]);
                    break;
                }

                // "945" gives 09:45.
                OnHourInput(result[..1]);
                OnMinuteInput(result[1..]);
                break;

            // "1230" gives 12:30.
            case 4:
                OnHourInput(result[..2]);
                OnMinuteInput(result[2..]);
                break;

            // Digits past the fourth are ignored, so "12345" gives 12:34.
            default:
                OnHourInput(result[..2]);
                OnMinuteInput(result[2..4]);
                break;
        }

        // Turns the clamped parts into Value and rewrites Time in normalized form.
        InvokeCallback();

    }

    /// <summary>
    /// Empties the field on focus so typing starts fresh, and keeps the old text for OnBlur.
    /// </summary>
    void OnFocus()
    {
        // Copies the last value
        _oldTime = Time;
        // And clears the old value
        Time = null;
    }

    /// <summary>
    /// Clamps a one- or two-digit hour. "7" gives "07" and "96" gives "23"; in twelve-hour mode
    /// "96" gives "12" and "00" gives "01".
    /// </summary>
    void OnHourInput(string? input)
    {
        // Returns "" -or- value up to two chars to work on
        var hour = LimitToTwoChars(input ?? "");
        // Empty or non-numeric input clears the hour, which stops InvokeCallback from building a
        // Value.
        if (string.IsNullOrWhiteSpace(hour) || !int.TryParse(hour, NumberStyles.Integer, CultureInfo.InvariantCulture, out var h))
        {
            _hours = null;
            InvokeAsync(StateHasChanged);
            return;
        }

        // In twelve-hour mode the hour stays a 12-hour hour (1..12); InvokeCallback makes it a
        // 24-hour one with AM or PM.
        _hours = UseTwelveHours
            ? Math.Max(Math.Min(h, 12), 1).ToString("00")
            : Math.Max(Math.Min(h, 23), 0).ToString("00");
        InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Minutes clamp to 0..59, so "75" gives "59". Unlike OnHourInput, an invalid minute returns
    /// without StateHasChanged.
    /// </summary>
    void OnMinuteInput(string? input)
    {
        var minute = LimitToTwoChars(input);
        // Nulling before any check is done, to avoid unintended values
        _minutes = null;
        if (string.IsNullOrWhiteSpace(minute) || !int.TryParse(minute, NumberStyles.Integer, CultureInfo.InvariantCulture, out var m))
        {
            return;
        }

        _minutes = Math.Max(Math.Min(m, 59), 0).ToString("00");
        InvokeAsync(StateHasChanged);
    }



    private static string GetHour24FormatFrom12Format(int hour12, string ampm)
    {
        // Hours are clamped to 1..12 first; 12 becomes "00" with AM and stays "12" with PM.
        hour12 = Math.Max(Math.Min(hour12, 12), 1);

        // Other hours add 12 with PM. Hour 3 gives "15" with PM and "03" with AM, and the marker
        // is compared case-insensitively.
        return string.Equals(ampm, "PM", StringComparison.OrdinalIgnoreCase)
            ? (hour12 == 12 ? 12 : hour12 + 12).ToString("00")
            : (hour12 == 12 ? 0 : hour12).ToString("00");
    }

    /// <summary>
    /// Returns every piece of state to the empty picker and closes the popover. A disabled picker
    /// ignores it.
    /// </summary>
    async Task Clear()
    {
        if (Disabled)
        {
            return;
        }

        Value = null;
        StringValue = null;
        Time = null;
        _oldTime = null;
        _hours = null;
        _minutes = null;
        _ampm = "AM";
        // The flag is cleared so that the null Value returning as a parameter resyncs normally.
        _suppressParameterSync = false;
        _open = false;

        await NotifyValueChangedAsync();
    }

    /// <summary>
    /// Runs when the popover backdrop is clicked. It re-clamps the strings the selects wrote, flips
    /// _open, then commits through InvokeCallback. The hour and minute selects only write fields,
    /// so Value changes here and not on each pick.
    /// </summary>
    void Close()
    {
        OnHourInput(_hours);
        OnMinuteInput(_minutes);
        _open = !_open;
        InvokeCallback();
    }

    void InvokeCallback()
    {
        // A missing part leaves Value as it was.
        if (_hours == null || _minutes == null)
        {
            return;
        }

        // In twelve-hour mode _hours holds a 12-hour hour, made a 24-hour one here with AM or PM.
        var parsedTime = UseTwelveHours
            ? TimeOnly.Parse($"{GetHour24FormatFrom12Format(int.Parse(_hours, CultureInfo.InvariantCulture), _ampm)}:{_minutes}", CultureInfo.InvariantCulture)
            : TimeOnly.Parse($"{_hours}:{_minutes}");

        // Example: "03", "15" and PM give 15:15, shown as "03:15". No suppress flag is set, so if
        // this Value comes back as a parameter, OnParametersSet re-derives the fields from it.
        Value = parsedTime;
        _ = NotifyValueChangedAsync();

        // The input text is the normalized time in the picker's own hour format.
        Time = parsedTime.ToString(UseTwelveHours ? "hh:mm" : "HH:mm");
    }

    /// <summary>
    /// Returns true only for three or more digits whose first two form an hour 0..23 and whose rest
    /// form a minute 0..59, with formatted as HH:mm. Otherwise formatted keeps the digits, or
    /// hour:minute when out of range; "2575" gives false with "25:75".
    /// </summary>
    private static bool TryParseTimeParts(string? input, out string formatted)
    {
        formatted = string.Empty;
        var digits = RemoveNonNumericChars(input);
        if (digits.Length > 4)
        {
            digits = digits[..4];
        }

        if (digits.Length < 3)
        {
            formatted = digits;
            return false;
        }

        var hourPart = digits[..2];
        var minutePart = digits[2..];

        if (!int.TryParse(hourPart, out var h) || !int.TryParse(minutePart, out var m))
        {
            formatted = digits;
            return false;
        }

        if (h < 0 || h > 23 || m < 0 || m > 59)
        {
            formatted = $"{hourPart}:{minutePart}";
            return false;
        }

        formatted = $"{h:00}:{m:00}";
        return true;
    }

    /// <summary>
    /// Keeps the first two characters, and null stays null.
    /// </summary>
    private static string? LimitToTwoChars(string? value)
    {
        return value?.Length > 2 ? value[..2] : value;
    }

    private static string RemoveNonNumericChars(string? input)
    {
        // \D matches each non-digit, and null input becomes empty.
        return Regex.Replace(input ?? string.Empty, @"\D", @"");
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", ClassName);
        builder.AddAttribute(2, "role", "group");
        builder.AddAttribute(3, "aria-label", Label ?? "Time picker");
        // HasErrors renders as "True" or "False", and lowering gives ARIA's true and false.
        builder.AddAttribute(4, "aria-invalid", HasErrors.ToString().ToLowerInvariant());
        builder.AddAttribute(5, "aria-describedby", ValidationAriaDescribedBy);

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "flex justify-center align-items-center");
        // The input shows Time, and its four handlers do all the parsing. Focus clears the text,
        // input parses complete entries, and change and blur normalize.
        builder.OpenElement(8, "input");
        builder.AddAttribute(9, "value", Time);
        builder.AddAttribute(10, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, Input));
        builder.AddAttribute(11, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, OnBlur));
        builder.AddAttribute(12, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnCommit));
        builder.AddAttribute(13, "onfocus", EventCallback.Factory.Create<FocusEventArgs>(this, OnFocus));
        builder.AddAttribute(14, "class", "ma-0 pa-0 time-field-large");
        builder.AddAttribute(15, "id", _componentId);
        builder.AddAttribute(16, "aria-invalid", HasErrors.ToString().ToLowerInvariant());
        builder.AddAttribute(17, "aria-describedby", ValidationAriaDescribedBy);
        builder.CloseElement();
        // The inline AM/PM select appears only in twelve-hour mode and shares _choices and the
        // AMPM setter with the popover's select.
        if (UseTwelveHours)
        {
            builder.OpenComponent<Spacer>(18);
            builder.CloseComponent();
            builder.AddMarkupContent(19, "\n            ");
            builder.OpenComponent<Select<string>>(20);
            builder.AddComponentParameter(21, "Items", _choices);
            builder.AddComponentParameter(22, "Class", "ma-0 pa-0 time-field");
            builder.AddComponentParameter(23, "HideDropDownIcon", true);
            builder.AddComponentParameter(24, "aria-label", "AM/PM");
            builder.AddComponentParameter(25, "Value", AMPM);
            builder.AddComponentParameter(26, "ValueChanged", EventCallback.Factory.Create<string>(this, value => AMPM = value));
            builder.CloseComponent();
        }
        builder.CloseElement();

        builder.AddMarkupContent(27, "\n    ");
        builder.OpenComponent<Spacer>(28);
        builder.CloseComponent();
        builder.AddMarkupContent(29, "\n    ");
        builder.OpenComponent<IconButton>(30);
        // Only flips _open. A selection made in the popover is committed by Close, not by this
        // button.
        builder.AddComponentParameter(31, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _open = !_open));
        builder.AddComponentParameter(32, "MaterialSymbol", MaterialSymbols.Schedule);
        builder.AddComponentParameter(33, "AriaLabel", "Open time picker");
        builder.AddComponentParameter(34, "Disabled", Disabled);
        builder.CloseComponent();

        // The clear button shows only when Clearable is on and a time is set.
        if (Clearable && Value.HasValue)
        {
            builder.OpenComponent<IconButton>(35);
            builder.AddComponentParameter(36, "MaterialSymbol", MaterialSymbols.Clear);
            builder.AddComponentParameter(37, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Clear));
            builder.AddComponentParameter(38, "AriaLabel", "Clear time");
            builder.AddComponentParameter(39, "Disabled", Disabled);
            builder.CloseComponent();
        }

        if (!string.IsNullOrWhiteSpace(Label))
        {
            builder.OpenElement(40, "label");
            builder.AddAttribute(41, "for", _componentId);
            builder.AddAttribute(42, "class", "hasValue");
            builder.AddContent(43, Label);
            builder.CloseElement();
        }

        builder.OpenComponent<Popover>(44);
        builder.AddComponentParameter(45, "Open", _open);
        builder.AddComponentParameter(46, "AnchorOrigin", Origins.TopLeft);
        builder.AddComponentParameter(47, "OverflowBehavior", OverflowBehaviors.FlipNever);
        builder.AddComponentParameter(48, "TransformOrigin", Origins.TopLeft);
        builder.AddComponentParameter(49, "PopoverWidth", PopoverWidths.Adaptive);
        builder.AddComponentParameter(50, "role", "dialog");
        builder.AddComponentParameter(51, "aria-modal", "true");
        builder.AddComponentParameter(52, "aria-label", "Time selector");
        builder.AddAttribute(53, "ChildContent", (RenderFragment)(popoverBuilder =>
        {
            popoverBuilder.OpenElement(54, "div");
            popoverBuilder.AddAttribute(55, "class", "wf-mui-overlay wf-mui-overlay-backdrop");
            // Clicking the backdrop is what commits the popover's hour and minute picks, through
            // Close.
            popoverBuilder.AddAttribute(56, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
            popoverBuilder.AddAttribute(57, "aria-hidden", "true");
            popoverBuilder.CloseElement();
            popoverBuilder.AddMarkupContent(58, "\n        ");

            popoverBuilder.OpenElement(59, "div");
            popoverBuilder.AddAttribute(60, "Class", ClassName);

            popoverBuilder.OpenComponent<Select<string>>(61);
            popoverBuilder.AddComponentParameter(62, "key", "HourSelect");
            // In twelve-hour mode the list runs "01" to "12".
            popoverBuilder.AddComponentParameter(63, "Items", Enumerable.Range(UseTwelveHours ? 1 : 0, UseTwelveHours ? 12 : 24).Select(x => x.ToString("0#")).ToArray());
            popoverBuilder.AddComponentParameter(64, "Variant", (Variant?)Variants.None);
            popoverBuilder.AddComponentParameter(65, "Class", "ma-0 pa-0 time-field");
            popoverBuilder.AddComponentParameter(66, "HideDropDownIcon", true);
            popoverBuilder.AddComponentParameter(67, "aria-label", "Select hours");
            popoverBuilder.AddComponentParameter(68, "Value", _hours);
            // Writes _hours without InvokeCallback, so Value waits for Close or an AM/PM change.
            popoverBuilder.AddComponentParameter(69, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _hours = value));
            popoverBuilder.CloseComponent();

            popoverBuilder.AddMarkupContent(70, "\n            ");
            popoverBuilder.AddMarkupContent(71, "<span aria-hidden=\"true\">:</span>\n            ");

            popoverBuilder.OpenComponent<Select<string>>(72);
            popoverBuilder.AddComponentParameter(73, "key", "MinuteSelect");
            popoverBuilder.AddComponentParameter(74, "Items", Enumerable.Range(0, 60).Select(x => x.ToString("0#")).ToArray());
            popoverBuilder.AddComponentParameter(75, "Variant", (Variant?)Variants.None);
            popoverBuilder.AddComponentParameter(76, "Class", "ma-0 pa-0 time-field");
            popoverBuilder.AddComponentParameter(77, "HideDropDownIcon", true);
            popoverBuilder.AddComponentParameter(78, "aria-label", "Select minutes");
            popoverBuilder.AddComponentParameter(79, "Value", _minutes);
            // Like the hour select, this writes _minutes only.
            popoverBuilder.AddComponentParameter(80, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _minutes = value));
            popoverBuilder.CloseComponent();

            if (UseTwelveHours)
            {
                popoverBuilder.OpenComponent<Spacer>(81);
                popoverBuilder.CloseComponent();
                popoverBuilder.AddMarkupContent(82, "\n                ");
                popoverBuilder.OpenComponent<Select<string>>(83);
                popoverBuilder.AddComponentParameter(84, "Items", _choices);
                popoverBuilder.AddComponentParameter(85, "Class", "ma-0 pa-0 time-field");
                popoverBuilder.AddComponentParameter(86, "HideDropDownIcon", true);
                popoverBuilder.AddComponentParameter(87, "aria-label", "Select AM or PM");
                popoverBuilder.AddComponentParameter(88, "Value", AMPM);
                popoverBuilder.AddComponentParameter(89, "ValueChanged", EventCallback.Factory.Create<string>(this, value => AMPM = value));
                popoverBuilder.CloseComponent();
            }

            popoverBuilder.CloseElement();
        }));
        builder.CloseComponent();

        builder.CloseElement();
        builder.AddMarkupContent(90, "\n");
        // ValidationErrorContent is added after the outer div closes.
        builder.AddContent(91, ValidationErrorContent);
    }
}
