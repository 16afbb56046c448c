/*
 * Tests for components built as .razor markup: RadioGroup, NumericField, RangeSlider, Tabs,
 * SearchBar, NavigationRail and TimePicker. Each test renders through bUnit, captures callbacks in
 * local variables, and checks the values, ARIA attributes and classes that follow from clicks,
 * keys and inputs. The Tabs tests wait for the tab headers to appear before acting, and use the
 * Panels helper to build keyed panel lists that can be re-rendered with a panel removed.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Xunit;

namespace SELVILOR.MuiBlazor.Tests;

/// <summary>
/// The components written as .razor markup with a code-behind part.
/// </summary>
public class RazorComponentTests : MuiTestContext
{
    [Fact]
    public void RadioGroup_selects_by_click_and_by_key_and_ignores_a_read_only_group()
    {
        string? selected = null;
        RenderFragment buttons = b =>
        {
            b.OpenComponent<RadioButton<string>>(0);
            b.AddComponentParameter(1, "Value", "a");
            b.CloseComponent();
            b.OpenComponent<RadioButton<string>>(2);
            b.AddComponentParameter(3, "Value", "b");
            b.CloseComponent();
        };
        var cut = Render<RadioGroup<string>>(p => p
            .Add(x => x.ValueChanged, v => selected = v)
            .Add(x => x.ChildContent, buttons));

        // Clicking the second radio input reports "b" and marks it with aria-checked.
        cut.FindAll("input")[1].Click();
        Assert.Equal("b", selected);
        Assert.Equal("true", cut.FindAll("input")[1].GetAttribute("aria-checked"));

        // Space on a label selects that label's radio button.
        cut.FindAll("label")[0].KeyDown(new KeyboardEventArgs { Key = Keys.Space });
        Assert.Equal("a", selected);

        // Once the group is read-only, a click leaves the selection at "a".
        cut.Render(p => p.Add(x => x.ReadOnly, true));
        cut.FindAll("input")[1].Click();
        Assert.Equal("a", selected);
    }

    [Fact]
    public void NumericField_reports_the_typed_number()
    {
        int value = 0;
        var cut = Render<NumericField<int>>(p => p
            .Add(x => x.Label, "Count")
            .Add(x => x.ValueChanged, v => value = v));

        cut.Find("input").Change("42");

        Assert.Equal(42, value);
        // With no variant given, the outer div carries the underlined field class.
        Assert.Contains("wf-mui-field-underlined", cut.Find("div").ClassName);
    }

    [Fact]
    public void RangeSlider_keeps_the_lower_thumb_below_the_upper()
    {
        RangeSliderValue value = default;
        var cut = Render<RangeSlider>(p => p
            .Add(x => x.Value, new RangeSliderValue(20, 60))
            .Add(x => x.ValueChanged, v => value = v));

        // Moving the lower thumb to 90, past the upper value of 60, clamps it to 60 and leaves the
        // upper value as it was.
        cut.Find("input[id$='-lower']").Input("90");

        Assert.Equal(new RangeSliderValue(60, 60), value);
    }

    [Fact]
    public void Tabs_switch_by_click_and_by_arrow_keys_but_skip_a_disabled_click()
    {
        RenderFragment panels = b =>
        {
            b.OpenComponent<TabPanel>(0);
            b.AddComponentParameter(1, "Title", "One");
            b.AddComponentParameter(2, "ChildContent", (RenderFragment)(c => c.AddContent(0, "first")));
            b.CloseComponent();
            b.OpenComponent<TabPanel>(3);
            b.AddComponentParameter(4, "Title", "Two");
            b.AddComponentParameter(5, "ChildContent", (RenderFragment)(c => c.AddContent(0, "second")));
            b.CloseComponent();
            b.OpenComponent<TabPanel>(6);
            b.AddComponentParameter(7, "Title", "Three");
            b.AddComponentParameter(8, "Disabled", true);
            b.CloseComponent();
        };
        var cut = Render<Tabs>(p => p.Add(x => x.ChildContent, panels));
        // Tab headers are awaited because the panels register with Tabs before the headers render.
        cut.WaitForAssertion(() => Assert.Equal(3, cut.FindAll("[role=tab]").Count));
        Assert.Contains("first", cut.Find("[role=tabpanel]").TextContent);

        cut.FindAll("[role=tab]")[1].Click();
        cut.WaitForAssertion(() => Assert.Contains("second", cut.Find("[role=tabpanel]").TextContent));

        // Clicking the disabled third tab leaves the second panel showing.
        cut.FindAll("[role=tab]")[2].Click();
        Assert.Contains("second", cut.Find("[role=tabpanel]").TextContent);

        // ArrowLeft from the second tab goes back to the first, which also takes the roving
        // tabindex of 0.
        cut.FindAll("[role=tab]")[1].KeyDown(new KeyboardEventArgs { Key = "ArrowLeft" });
        cut.WaitForAssertion(() => Assert.Contains("first", cut.Find("[role=tabpanel]").TextContent));
        Assert.Equal("0", cut.FindAll("[role=tab]")[0].GetAttribute("tabindex"));
    }

    private static RenderFragment Panels(params (string Title, bool Disabled)[] panels) => b =>
    {
        foreach (var (title, disabled) in panels)
        {
            b.OpenComponent<TabPanel>(0);
            // Keys by title let a re-render with a panel removed keep the remaining panels matched
            // to their own components.
            b.SetKey(title);
            b.AddComponentParameter(1, "Title", title);
            b.AddComponentParameter(2, "Disabled", disabled);
            b.AddComponentParameter(3, "ChildContent", (RenderFragment)(c => c.AddContent(0, title + " body")));
            b.CloseComponent();
        }
    };

    [Fact]
    public void Tabs_arrow_keys_follow_focus_and_skip_disabled_tabs()
    {
        var cut = Render<Tabs>(p => p.Add(x => x.ChildContent,
            Panels(("Inbox", false), ("Drafts", false), ("Archive", true), ("Sent", false), ("Spam", false))));
        cut.WaitForAssertion(() => Assert.Equal(5, cut.FindAll("[role=tab]").Count));
        var focused = cut.FindAll("[role=tab]")[0];
        var focusTargets = new List<string>();
        var reached = new List<string>();

        // Three ArrowRight presses from Inbox reach Drafts, skip the disabled Archive to reach
        // Sent, and then reach Spam.
        for (var i = 1; i <= 3; i++)
        {
            focused.KeyDown(new KeyboardEventArgs { Key = "ArrowRight" });
            // Each step moves focus; bUnit's markup does not name the focused element, so the next
            // key goes to the tab that took the tab stop.
            var focus = JSInterop.Invocations["Blazor._internal.domWrapper.focus"];
            // Each step makes exactly one more focus call through Blazor's internal DOM wrapper.
            Assert.Equal(i, focus.Count);
            focusTargets.Add(((ElementReference)focus[^1].Arguments[0]!).Id);
            focused = cut.Find("[role=tab][tabindex='0']");
            reached.Add(focused.TextContent.Trim());
        }

        // Three distinct element references show focus moved to a different tab each time.
        Assert.Equal(3, focusTargets.Distinct().Count());
        Assert.Equal(["Drafts", "Sent", "Spam"], reached);
        // The last tab reached, Spam, is also the one whose body is shown.
        cut.WaitForAssertion(() => Assert.Contains("Spam body", cut.Find("[role=tabpanel]").TextContent));
    }

    [Fact]
    public void Removing_a_tab_keeps_the_header_and_the_body_on_one_panel()
    {
        var cut = Render<Tabs>(p => p.Add(x => x.ChildContent, Panels(("A", false), ("B", false), ("C", false))));
        cut.WaitForAssertion(() => Assert.Equal(3, cut.FindAll("[role=tab]").Count));
        cut.FindAll("[role=tab]")[1].Click();

        // Removing "A" moves the selected "B" from index 1 to index 0.
        cut.Render(p => p.Add(x => x.ChildContent, Panels(("B", false), ("C", false))));

        cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll("[role=tab]").Count));
        // "B" keeps both the active header and the shown body, so the two stay on the same panel
        // after the removal.
        Assert.Equal("B", cut.Find("[role=tab].active").TextContent.Trim());
        Assert.Contains("B body", cut.Find("[role=tabpanel]").TextContent);
    }

    [Fact]
    public void SearchBar_passes_input_clear_and_submit_through()
    {
        string? query = null, submitted = null;
        var cleared = false;
        var cut = Render<SearchBar>(p => p
            .Add(x => x.QueryChanged, q => query = q)
            .Add(x => x.OnSubmit, q => submitted = q)
            .Add(x => x.OnClear, () => cleared = true));

        cut.Find("input").Input("blazor");
        Assert.Equal("blazor", query);

        cut.Find("form").Submit();
        Assert.Equal("blazor", submitted);

        // Clear resets the query to an empty string and raises OnClear.
        cut.Find("button[data-clear]").Click();
        Assert.Equal(string.Empty, query);
        Assert.True(cleared);
    }

    [Fact]
    public void NavigationRail_item_asks_to_be_selected_unless_disabled()
    {
        var selected = 0;
        RenderFragment items = b =>
        {
            b.OpenComponent<NavigationRailItem>(0);
            b.AddComponentParameter(1, "Label", "Home");
            // The counter rises each time an item raises SelectedChanged.
            b.AddComponentParameter(2, "SelectedChanged", EventCallback.Factory.Create<bool>(this, () => selected++));
            b.CloseComponent();
            b.OpenComponent<NavigationRailItem>(3);
            b.AddComponentParameter(4, "Label", "Off");
            b.AddComponentParameter(5, "Disabled", true);
            b.AddComponentParameter(6, "SelectedChanged", EventCallback.Factory.Create<bool>(this, () => selected++));
            b.CloseComponent();
        };
        var cut = Render<NavigationRail>(p => p.Add(x => x.ChildContent, items));

        Assert.Equal("Primary navigation", cut.Find("nav").GetAttribute("aria-label"));
        cut.FindAll("button")[0].Click();
        Assert.Equal(1, selected);
        // The disabled item's button carries the disabled attribute.
        Assert.True(cut.FindAll("button")[1].HasAttribute("disabled"));
    }

    [Fact]
    public void TimePicker_makes_a_time_from_typed_hours_and_minutes()
    {
        // A provider is rendered so the picker has somewhere to show any popover it opens.
        Render<PopoverProvider>();
        TimeOnly? value = null;
        var cut = Render<TimePicker>(p => p.Add(x => x.ValueChanged, v => value = v));

        cut.FindAll("input")[0].Focus();
        cut.FindAll("input")[0].Change("9");
        cut.FindAll("input")[0].Blur();
        cut.FindAll("input")[1].Focus();
        // Minutes of 75 are clamped to 59, so the result is 9:59.
        cut.FindAll("input")[1].Change("75");
        cut.FindAll("input")[1].Blur();

        Assert.Equal(new TimeOnly(9, 59), value);
        Assert.Contains("wf-mui-timepicker", cut.Find("div").ClassName);
    }
}
