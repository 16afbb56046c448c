/*
 * Edits a nullable TimeOnly through separate hour, minute and AM/PM text fields. OnParametersSet
 * copies an incoming Value into those fields directly, so no change is raised back. The focus,
 * input and blur handlers clean up what the user types. Every write through the Hours, Minutes or
 * AMPM properties runs InvokeCallback, which builds a new time only once both hour and minute
 * parse, then sets Value and notifies.
 */
using System;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor
{
    public partial class TimePicker : MuiInputBase<TimeOnly?>
    {
        private string ClassName => PickerClassName("wf-mui-timepicker");

        private string _minutes;
        private string _hours;
        /// <summary>
        /// Starts as AM, which OnParametersSet also restores when Value is null.
        /// </summary>
        private string _ampm = "AM";
        private string _oldMinutes;
        private string _oldHours;
        private readonly string _componentId = $"SELVILOR-Mui-TimePicker-{Guid.NewGuid()}";
        private readonly string[] _choices = new string[] { "AM", "PM" };
        /// <summary>
        /// These two fields remember the last Value and mode that were applied, so a re-render with
        /// neither changed keeps the user's half-typed text.
        /// </summary>
        private TimeOnly? _lastParameterValue;
        private bool _lastUseTwelveHours;
        private bool _parameterValueInitialized;
        private bool _open;

        [Parameter] public bool UseTwelveHours { get; set; }

        private string Hours
        {
            get => _hours;
            set
            {
                _hours = LimitToTwoChars(value);
                InvokeCallback();
            }
        }

        private string Minutes
        {
            get => _minutes;
            set
            {
                _minutes = LimitToTwoChars(value);
                InvokeCallback();
            }
        }

        private string AMPM
        {
            get => _ampm;
            set
            {
                _ampm = value;
                InvokeCallback();
            }
        }

        protected override void OnParametersSet()
        {
            base.OnParametersSet();

            // Nullable equality, so a null Value repeated after a null one also counts as
            // unchanged.
            if (_parameterValueInitialized && Value == _lastParameterValue && UseTwelveHours == _lastUseTwelveHours)
                return;

            _parameterValueInitialized = true;
            _lastParameterValue = Value;
            _lastUseTwelveHours = UseTwelveHours;
            // Clearing the saved focus values stops a later blur from restoring text that belonged
            // to the previous Value.
            _oldHours = null;
            _oldMinutes = null;

            if (!Value.HasValue)
            {
                _hours = null;
                _minutes = null;
                _ampm = "AM";
            }
            else
            {
                _ampm = Value.Value.Hour >= 12 ? "PM" : "AM";
                // For example, 19:05 becomes "07" with "PM" in twelve-hour mode and "19"
                // otherwise.
                _hours = Value.Value.ToString(UseTwelveHours ? "hh" : "HH");
                _minutes = Value.Value.ToString("mm");
            }
        }

        /// <summary>
        /// An empty field gets back the text saved on focus, and either way the result goes through
        /// OnHourInput to be clamped and padded.
        /// </summary>
        private void OnHourBlur()
        {
            if (Hours is null)
                Hours = _oldHours;

            OnHourInput(new ChangeEventArgs { Value = LimitToTwoChars(Hours) });
        }

        /// <summary>
        /// Clearing through the property runs InvokeCallback, which returns at once because the
        /// hour is null, so Value keeps its old time.
        /// </summary>
        private void OnHourFocus()
        {
            _oldHours = _hours;
            Hours = null;
        }

        private void OnHourInput(ChangeEventArgs args)
        {
            var value = LimitToTwoChars($"{args.Value}");

            // Text that is blank or not a number leaves the hour null, so no time is built until a
            // valid hour is entered.
            if (string.IsNullOrWhiteSpace(value) || !int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var hour))
            {
                Hours = null;
                _ = InvokeAsync(StateHasChanged);
                return;
            }

            // Clamps to 0–23 (1–12 in twelve-hour mode, where the hour stays a 12-hour hour) and
            // pads to two digits, so "27" becomes "23" and "7" becomes "07".
            Hours = UseTwelveHours ? Math.Max(Math.Min(hour, 12), 1).ToString("00") : Math.Max(Math.Min(hour, 23), 0).ToString("00");
            _ = InvokeAsync(StateHasChanged);
        }

        private string GetHour24FormatFrom12Format(int hour12)
        {
            // Any text other than "AM", in any letter case, counts as PM. For example, 12 AM gives
            // "00", 12 PM gives "12", and 7 PM gives "19".
            hour12 = Math.Max(Math.Min(hour12, 12), 1);
            if (!string.Equals(_ampm, "AM", StringComparison.OrdinalIgnoreCase))
                return (hour12 == 12 ? 12 : hour12 + 12).ToString("00");
            return (hour12 == 12 ? 0 : hour12).ToString("00");
        }

        private void OnMinBlur()
        {
            if (Minutes is null)
                Minutes = _oldMinutes;

            OnMinInput(new ChangeEventArgs { Value = LimitToTwoChars(Minutes) });
        }

        private void OnMinFocus()
        {
            _oldMinutes = _minutes;
            Minutes = null;
        }

        private void OnMinInput(ChangeEventArgs args)
        {
            var value = LimitToTwoChars($"{args.Value}");

            // The minute is cleared before it is parsed, so input that is not a number leaves it
            // null, just as OnHourInput does for the hour.
            Minutes = null;
            _ = InvokeAsync(StateHasChanged);

            if (string.IsNullOrWhiteSpace(value) || !int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var minutes))
                return;

            Minutes = Math.Max(Math.Min(minutes, 59), 0).ToString("00");
            _ = InvokeAsync(StateHasChanged);
        }

        private void InvokeCallback()
        {
            if (_hours is null || _minutes is null)
                return;

            // In twelve-hour mode the 12-hour hour is made a 24-hour one here, with AM or PM.
            var hours = _hours;
            if (UseTwelveHours)
            {
                if (!int.TryParse(_hours, NumberStyles.Integer, CultureInfo.InvariantCulture, out var hour12))
                    return;
                hours = GetHour24FormatFrom12Format(hour12);
            }

            // With the invariant culture, a string such as "19:05" parses. A failed parse leaves
            // Value as it was.
            if (!TimeOnly.TryParse($"{hours}:{_minutes}", CultureInfo.InvariantCulture, out var time))
                return;

            Value = time;
            _ = NotifyValueChangedAsync();
        }

        private static string LimitToTwoChars(string value)
        {
            // Null stays null, and longer text keeps its first two characters, so "123" becomes
            // "12".
            var newValue = value?.Length <= 2 ? value : value?[..2];
            Console.WriteLine(newValue);
            return newValue;
        }
    }
}
