/*
 * Tests for the date, time and date-time pickers in both their original and V2 forms. Each test
 * instance renders a PopoverProvider first, so calendars and popover selects that a picker opens
 * appear in _provider's markup rather than in the picker's own. Values are captured through
 * ValueChanged, either in a single variable or in a list, and a list lets a test prove that
 * nothing was emitted or check the exact order of emissions. FindInProviders, PickItem and
 * PickFromSelect wrap the steps of waiting for popover content and choosing an option from a
 * Select<string>.
 */
using Bunit;
using Microsoft.AspNetCore.Components.Web;
using Xunit;

namespace SELVILOR.MuiBlazor.Tests;

public class PickerTests : MuiTestContext
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets a fresh provider that holds the
    /// popover content of the pickers it renders.
    /// </summary>
    private readonly IRenderedComponent<PopoverProvider> _provider;

    public PickerTests() => _provider = Render<PopoverProvider>();

    [Fact]
    public void DatePicker_orders_its_fields_by_Format_and_clamps_the_day_to_the_month()
    {
        DateOnly? value = null;
        var cut = Render<DatePicker>(p => p
            .Add(x => x.Format, "yyyy.MM.dd")
            .Add(x => x.ValueChanged, v => value = v));
        // The format "yyyy.MM.dd" sets the field order to year, month, day, and its "." becomes
        // the separator shown between the fields.
        Assert.Equal(["year-field", "month-field", "day-field"], cut.FindAll("input").Select(x => x.ClassName));
        Assert.Equal(".", cut.Find("span[aria-hidden]").TextContent);

        cut.Find(".year-field").Input("2024");
        cut.Find(".month-field").Input("2");
        // Day 31 in February 2024 is clamped to 29, the last day of that leap-year month.
        cut.Find(".day-field").Input("31");

        Assert.Equal(new DateOnly(2024, 2, 29), value);
    }

    [Fact]
    public void DatePicker_arrow_keys_wrap_the_fields()
    {
        DateOnly? value = null;
        var cut = Render<DatePicker>(p => p
            .Add(x => x.Value, new DateOnly(2024, 12, 31))
            .Add(x => x.ValueChanged, v => value = v));

        // ArrowUp on month 12 wraps to 1 and keeps day 31, which January has.
        cut.Find(".month-field").KeyDown(new KeyboardEventArgs { Key = "ArrowUp" });
        Assert.Equal(new DateOnly(2024, 1, 31), value);

        // ArrowUp on day 31 wraps to 1, in the month set by the previous step.
        cut.Find(".day-field").KeyDown(new KeyboardEventArgs { Key = "ArrowUp" });
        Assert.Equal(new DateOnly(2024, 1, 1), value);
    }

    [Fact]
    public void DatePicker_keeps_a_partial_year_as_typed_and_commits_it_at_four_digits()
    {
        DateOnly? value = null;
        var cut = Render<DatePicker>(p => p.Add(x => x.ValueChanged, v => value = v));
        // Day and month are filled first, so the year's fourth digit is what completes the date.
        cut.Find(".day-field").Input("15");
        cut.Find(".month-field").Input("06");

        foreach (var key in "2024")
        {
            // One input event per key, carrying what the field shows plus the key, as in a browser.
            cut.Find(".year-field").Input(cut.Find(".year-field").GetAttribute("value") + key);
        }

        // After "2", "20", "202" and "2024", the value is June 15, 2024.
        Assert.Equal(new DateOnly(2024, 6, 15), value);
        Assert.Equal("2024", cut.Find(".year-field").GetAttribute("value"));
    }

    [Fact]
    public void DatePicker_keeps_a_lone_zero_in_the_day_and_month_until_the_next_digit()
    {
        var values = new List<DateOnly?>();
        var cut = Render<DatePicker>(p => p
            .Add(x => x.Value, new DateOnly(2024, 5, 10))
            .Add(x => x.ValueChanged, v => values.Add(v)));

        foreach (var (field, key) in new[] { (".day-field", '7'), (".month-field", '3') })
        {
            // Each field gets a lone "0" and then "0" plus the digit: the day goes 0, 07, giving
            // May 7, and the month goes 0, 03, giving March 7.
            cut.Find(field).Input("0");
            cut.Find(field).Input(cut.Find(field).GetAttribute("value") + key);
        }
        // A lone zero in the year emits nothing either.
        cut.Find(".year-field").Input("0");

        // Exactly two values means none of the three lone zeros emitted a date.
        Assert.Equal([new DateOnly(2024, 5, 7), new DateOnly(2024, 3, 7)], values);
    }

    [Fact]
    public void DatePicker_keys_other_than_the_arrows_leave_the_fields()
    {
        var values = new List<DateOnly?>();
        var empty = Render<DatePicker>(p => p.Add(x => x.ValueChanged, v => values.Add(v)));
        foreach (var field in empty.FindAll("input").ToList())
        {
            // Tab on each empty field neither emits a value nor fills the field.
            field.KeyDown(new KeyboardEventArgs { Key = "Tab" });
        }
        Assert.Empty(values);
        Assert.All(empty.FindAll("input"), x => Assert.Null(x.GetAttribute("value")));
    }

    [Fact]
    public void DatePicker_month_change_clamps_the_day_and_keeps_the_date()
    {
        var values = new List<DateOnly?>();
        var cut = Render<DatePicker>(p => p
            .Add(x => x.Value, new DateOnly(2023, 1, 31))
            .Add(x => x.ValueChanged, v => values.Add(v)));
        // January 31, 2023 plus one month gives February 28, because 2023 is not a leap year. It
        // is a single emission with the clamped day.
        cut.Find(".month-field").KeyDown(new KeyboardEventArgs { Key = "ArrowUp" });
        Assert.Equal([new DateOnly(2023, 2, 28)], values);
    }

    [Fact]
    public void DatePicker_refuses_a_typed_date_outside_Min_and_MaxDate()
    {
        var values = new List<DateOnly?>();
        var cut = Render<DatePicker>(p => p
            .Add(x => x.Value, new DateOnly(2024, 5, 10))
            .Add(x => x.MaxDate, new DateOnly(2024, 5, 20))
            .Add(x => x.ValueChanged, v => values.Add(v)));

        // May 25 is past MaxDate (May 20), so no value is emitted.
        cut.Find(".day-field").Input("25");
        Assert.Empty(values);
        cut.Find(".day-field").Input("19");
        Assert.Equal([new DateOnly(2024, 5, 19)], values);
    }

    [Fact]
    public void DatePicker_calendar_disables_days_outside_Min_and_MaxDate()
    {
        var cut = Render<DatePicker>(p => p
            .Add(x => x.Value, new DateOnly(2024, 5, 10))
            .Add(x => x.MinDate, new DateOnly(2024, 5, 5))
            .Add(x => x.MaxDate, new DateOnly(2024, 5, 20)));

        // Opening the calendar renders its day buttons into the provider.
        cut.Find("button[aria-label='Open date picker']").Click();

        var days = FindInProviders(".datepicker-days button");
        // Day buttons start at day 1, so index 3 is May 4, before MinDate; index 4 is May 5, the
        // first enabled day; and index 20 is May 21, after MaxDate.
        Assert.True(days[3].HasAttribute("disabled"));
        Assert.False(days[4].HasAttribute("disabled"));
        Assert.True(days[20].HasAttribute("disabled"));
    }

    [Fact]
    public void DatePickerV2_parses_typed_text_with_Format_within_bounds_and_clears()
    {
        var values = new List<DateOnly?>();
        var cut = Render<DatePickerV2>(p => p
            .Add(x => x.Format, "dd/MM/yyyy")
            .Add(x => x.MaxDate, new DateOnly(2030, 1, 1))
            .Add(x => x.Clearable, true)
            .Add(x => x.ValueChanged, v => values.Add(v)));

        // 2031 is past MaxDate (January 1, 2030), so the typed text is refused.
        cut.Find("input").Change("05/03/2031");
        Assert.Empty(values);
        // With "dd/MM/yyyy", "05/03/2024" is read as March 5, and it is shown again in that
        // format.
        cut.Find("input").Change("05/03/2024");
        Assert.Equal([new DateOnly(2024, 3, 5)], values);
        Assert.Equal("05/03/2024", cut.Find("input").GetAttribute("value"));

        // Clearing emits null as the latest value.
        cut.Find("button[aria-label='Clear date']").Click();
        Assert.Null(values[^1]);
    }

    [Fact]
    public void DatePickerV2_calendar_pick_selects_the_day()
    {
        DateOnly? value = null;
        var cut = Render<DatePickerV2>(p => p
            .Add(x => x.Value, new DateOnly(2024, 5, 10))
            .Add(x => x.ValueChanged, v => value = v));

        cut.Find("button[aria-label='Open date picker']").Click();
        // Day buttons are counted from 1 here too, so index 2 picks May 3.
        FindInProviders("button.day")[2].Click();

        Assert.Equal(new DateOnly(2024, 5, 3), value);
    }

    [Fact]
    public void TimePickerV2_splits_typed_digits_into_hours_and_minutes()
    {
        var values = new List<TimeOnly?>();
        var cut = Render<TimePickerV2>(p => p.Add(x => x.ValueChanged, v => values.Add(v)));

        // "930" gives 9:30 and "2" gives 2:00. In "1275" the minutes of 75 are clamped to 59,
        // giving 12:59. An input event with "14:05" is read as 14:05.
        cut.Find("input").Change("930");
        Assert.Equal(new TimeOnly(9, 30), values[^1]);
        cut.Find("input").Change("2");
        Assert.Equal(new TimeOnly(2, 0), values[^1]);
        cut.Find("input").Change("1275");
        Assert.Equal(new TimeOnly(12, 59), values[^1]);
        cut.Find("input").Input("14:05");
        Assert.Equal(new TimeOnly(14, 5), values[^1]);
    }

    [Fact]
    public void TimePickerV2_in_twelve_hour_mode_reads_the_digits_with_AM_or_PM()
    {
        var values = new List<TimeOnly?>();
        var cut = Render<TimePickerV2>(p => p
            .Add(x => x.UseTwelveHours, true)
            .Add(x => x.Clearable, true)
            .Add(x => x.ValueChanged, v => values.Add(v)));

        // With twelve hours and no AM or PM chosen, "330" gives 3:30.
        cut.Find("input").Change("330");
        Assert.Equal(new TimeOnly(3, 30), values[^1]);
        // The first Select<string> is the AM/PM choice. Option index 1 turns 3:30 into 15:30, so
        // that index is PM.
        var amPm = cut.FindComponents<Select<string>>().First();
        amPm.Find("input").Click();
        amPm.FindAll("[role=option]")[1].Click();
        Assert.Equal(new TimeOnly(15, 30), values[^1]);
        // With PM still chosen, "445" gives 16:45.
        cut.Find("input").Change("445");
        Assert.Equal(new TimeOnly(16, 45), values[^1]);

        cut.Find("button[aria-label='Clear time']").Click();
        Assert.Null(values[^1]);
    }

    [Fact]
    public void TimePickerV2_in_twelve_hour_mode_reads_typed_digits_with_AM_or_PM_while_typing()
    {
        var values = new List<TimeOnly?>();
        var cut = Render<TimePickerV2>(p => p.Add(x => x.UseTwelveHours, true).Add(x => x.ValueChanged, v => values.Add(v)));
        // PM is chosen before typing, so typed digits are read as afternoon times.
        PickItem(cut.FindComponents<Select<string>>().First(), "PM");

        // "0815" under PM gives 20:15.
        cut.Find("input").Input("0815");
        Assert.Equal([new TimeOnly(20, 15)], values);
        // The list does not grow for "1530", since 15 is outside the 1 to 12 hours of twelve-hour
        // mode.
        cut.Find("input").Input("1530");
        Assert.Equal([new TimeOnly(20, 15)], values);
    }

    [Fact]
    public void Twelve_hour_pickers_keep_a_typed_hour_when_PM_turns_to_AM()
    {
        var values = new List<TimeOnly?>();
        // Both pickers add to one list, and values[^1] checks the latest value.
        var v2 = Render<TimePickerV2>(p => p.Add(x => x.UseTwelveHours, true).Add(x => x.ValueChanged, v => values.Add(v)));
        PickItem(v2.FindComponents<Select<string>>().First(), "PM");
        // Focus and Blur surround the typing as in a browser, and the padded text "04:45" is
        // checked after Blur.
        v2.Find("input").Focus();
        v2.Find("input").Input("445");
        v2.Find("input").Blur();
        Assert.Equal("04:45", v2.Find("input").GetAttribute("value"));
        // Switching from PM to AM gives 4:45, keeping the typed hour 4 rather than turning 16 back
        // into 4.
        PickItem(v2.FindComponents<Select<string>>().First(), "AM");
        Assert.Equal(new TimeOnly(4, 45), values[^1]);

        // The original picker starts at 15:45, so it is in PM, and only its hour field is changed
        // to "4".
        var v1 = Render<TimePicker>(p => p
            .Add(x => x.UseTwelveHours, true)
            .Add(x => x.Value, new TimeOnly(15, 45))
            .Add(x => x.ValueChanged, v => values.Add(v)));
        v1.FindAll(".time-field")[0].Focus();
        v1.FindAll(".time-field")[0].Change("4");
        v1.FindAll(".time-field")[0].Blur();
        Assert.Equal("04", v1.FindAll(".time-field")[0].GetAttribute("value"));
        // AM with the typed hour 4 gives 4:45, the same result as the V2 picker.
        PickItem(v1.FindComponents<Select<string>>().First(), "AM");
        Assert.Equal(new TimeOnly(4, 45), values[^1]);
    }

    [Fact]
    public void TimePickerV2_in_twelve_hour_mode_keeps_the_time_when_the_popover_closes_without_a_pick()
    {
        TimeOnly? value = null;
        var cut = Render<TimePickerV2>(p => p.Add(x => x.UseTwelveHours, true).Add(x => x.ValueChanged, v => value = v));
        PickItem(cut.FindComponents<Select<string>>().First(), "PM");
        // "0330" under PM gives 15:30.
        cut.Find("input").Change("0330");
        Assert.Equal(new TimeOnly(15, 30), value);

        cut.Find("button[aria-label='Open time picker']").Click();
        // The popover's hour select is found by its aria-label among the provider's selects.
        var hours = _provider.FindComponents<Select<string>>().First(x => x.Instance.UserAttributes["aria-label"] is "Select hours");
        // In twelve-hour mode the hour items are "01" to "12".
        Assert.Equal(Enumerable.Range(1, 12).Select(x => x.ToString("00")), hours.Instance.Items);
        // Clicking the backdrop closes the popover without a pick, and the value must stay 15:30.
        FindInProviders(".wf-mui-overlay-backdrop")[0].Click();

        Assert.Equal(new TimeOnly(15, 30), value);
    }

    [Fact]
    public void TimePickerV2_popover_selects_set_the_time_when_it_closes()
    {
        TimeOnly? value = null;
        var cut = Render<TimePickerV2>(p => p.Add(x => x.ValueChanged, v => value = v));
        cut.Find("button[aria-label='Open time picker']").Click();

        // Hours and minutes are chosen in the popover, and the time is expected only after the
        // backdrop click below closes it.
        PickFromSelect("Select hours", "07");
        PickFromSelect("Select minutes", "45");
        FindInProviders(".wf-mui-overlay-backdrop")[0].Click();

        Assert.Equal(new TimeOnly(7, 45), value);
    }

    [Fact]
    public void DateTimePicker_makes_one_value_from_a_date_and_a_time_and_clears()
    {
        var values = new List<DateTimeOffset?>();
        var cut = Render<DateTimePicker>(p => p
            .Add(x => x.Clearable, true)
            .Add(x => x.ValueChanged, v => values.Add(v)));

        cut.Find(".year-field").Input("2024");
        cut.Find(".month-field").Input("6");
        cut.Find(".day-field").Input("15");
        // A complete date alone emits nothing, since no time has been set yet.
        Assert.Empty(values);
        cut.FindAll(".time-field")[0].Focus();
        // Each time field is changed between Focus and Blur, as a browser user would change it;
        // "8" and "20" give 08:20.
        cut.FindAll(".time-field")[0].Change("8");
        cut.FindAll(".time-field")[0].Blur();
        cut.FindAll(".time-field")[1].Focus();
        cut.FindAll(".time-field")[1].Change("20");
        cut.FindAll(".time-field")[1].Blur();

        var value = values[^1];
        Assert.Equal(new DateTime(2024, 6, 15, 8, 20, 0), value!.Value.DateTime);

        // The emitted value is passed back as Value, as a two-way binding would do, before Clear
        // is clicked.
        cut.Render(p => p.Add(x => x.Value, value));
        cut.Find("button[aria-label='Clear date and time']").Click();
        Assert.Null(values[^1]);
    }

    [Fact]
    public void DateTimePickerV2_makes_one_value_from_a_typed_date_and_time()
    {
        DateTimeOffset? value = null;
        var cut = Render<DateTimePickerV2>(p => p.Add(x => x.ValueChanged, v => value = v));

        // The first input takes the date in dd/MM/yyyy and the second takes the time digits, so
        // "0820" gives 08:20.
        cut.FindAll("input")[0].Change("15/06/2024");
        cut.FindAll("input")[1].Change("0820");

        Assert.Equal(new DateTime(2024, 6, 15, 8, 20, 0), value!.Value.DateTime);
    }

    [Fact]
    public void DateTimePickerV2_clear_empties_a_typed_time_that_repeated_its_value()
    {
        var cut = Render<DateTimePickerV2>(p => p.Add(x => x.Clearable, true));
        cut.FindAll("input")[0].Change("10/10/2024");
        cut.FindAll("input")[1].Input("100");
        cut.FindAll("input")[1].Input("1000");

        // After these typed inputs, Clear has to leave the time input empty.
        cut.Find("button[aria-label='Clear date and time']").Click();

        Assert.True(string.IsNullOrEmpty(cut.FindAll("input")[1].GetAttribute("value")));
    }

    [Fact]
    public void The_date_time_pickers_keep_the_bound_values_offset()
    {
        // A bound value with a +2 hour offset, so both pickers must keep that offset when a date
        // part changes.
        var bound = new DateTimeOffset(2024, 5, 1, 14, 30, 0, TimeSpan.FromHours(2));
        DateTimeOffset? value = null, valueV2 = null;
        var cut = Render<DateTimePicker>(p => p.Add(x => x.Value, bound).Add(x => x.ValueChanged, v => value = v));
        var v2 = Render<DateTimePickerV2>(p => p.Add(x => x.Value, bound).Add(x => x.ValueChanged, v => valueV2 = v));

        cut.Find(".day-field").Input("2");
        v2.FindAll("input")[0].Change("02/05/2024");

        // Only the day changes; 14:30 and the +2 offset stay.
        var expected = new DateTimeOffset(2024, 5, 2, 14, 30, 0, TimeSpan.FromHours(2));
        // DateTimeOffset equality compares instants only, so the offset is asserted separately.
        Assert.Equal(expected.Offset, value!.Value.Offset);
        Assert.Equal(expected, value);
        Assert.Equal(expected.Offset, valueV2!.Value.Offset);
        Assert.Equal(expected, valueV2);
    }

    private IReadOnlyList<AngleSharp.Dom.IElement> FindInProviders(string selector)
    {
        // Popover content arrives through a re-render of the provider, so the lookup is retried
        // until it matches.
        _provider.WaitForAssertion(() => Assert.NotEmpty(_provider.FindAll(selector)));
        return _provider.FindAll(selector);
    }

    private static void PickItem(IRenderedComponent<Select<string>> select, string item)
    {
        select.Find("input").Click();
        // Single fails when no option, or more than one option, has that text.
        select.FindAll("[role=option]").Single(x => x.TextContent == item).Click();
    }

    private void PickFromSelect(string label, string item)
    {
        // TryGetValue skips selects that have no aria-label among their user attributes.
        var select = _provider.FindComponents<Select<string>>()
            .Single(x => x.Instance.UserAttributes.TryGetValue("aria-label", out var l) && (string?)l == label);
        PickItem(select, item);
    }
}
