/*
 * Drives the generic Select through bUnit the way a user would: clicking the input or a button,
 * sending key events and clicking options, then reading the rendered options, the input's value
 * attribute and what ValueChanged received. Each test renders its own Select over an Items list
 * and checks one behaviour. The listbox opens on a click or an arrow key, and a pick, Escape or
 * Enter closes it again. Which option is highlighted is read from the "selected-item" class on the
 * elements with role option.
 */
using Bunit;
using Microsoft.AspNetCore.Components.Web;
using Xunit;

namespace SELVILOR.MuiBlazor.Tests;

public class SelectTests : MuiTestContext
{
    [Fact]
    public void Select_opens_and_picks_an_item_by_click_showing_it_through_ToStringFunc()
    {
        // ValueChanged writes here, so the test sees what the Select reported without binding
        // Value back in.
        int? value = null;
        var cut = Render<Select<int?>>(p => p
            .Add(x => x.Items, [1, 2, 3])
            .Add(x => x.ToStringFunc, v => $"#{v}")
            .Add(x => x.ValueChanged, v => value = v));

        // The options are only in the markup after the input is clicked, so this click comes
        // before any FindAll.
        cut.Find("input").Click();
        Assert.Equal(["#1", "#2", "#3"], cut.FindAll("[role=option]").Select(x => x.TextContent));
        // Index 1 is the second option, item 2, so value becomes 2 and the input shows the
        // ToStringFunc text "#2".
        cut.FindAll("[role=option]")[1].Click();

        Assert.Equal(2, value);
        Assert.Equal("#2", cut.Find("input").GetAttribute("value"));
        // No listbox left means a pick also closes the list.
        Assert.Empty(cut.FindAll("[role=listbox]"));
    }

    [Fact]
    public void Arrow_keys_move_the_highlight_with_wrapping_and_Enter_picks_it()
    {
        int? value = null;
        var cut = Render<Select<int?>>(p => p
            .Add(x => x.Items, [1, 2, 3])
            .Add(x => x.DataTestId, "num")
            .Add(x => x.ValueChanged, v => value = v));
        cut.Find("input").Click();

        // Nothing is highlighted after opening, so ArrowUp wraps to the last of the three options,
        // index 2.
        cut.Find("input").KeyUp(new KeyboardEventArgs { Key = "ArrowUp" });
        Assert.Equal("selected-item", cut.FindAll("[role=option]")[2].ClassName);
        // Two ArrowDown presses go from index 2 round to 0 and then to 1, which leaves item 2
        // highlighted.
        cut.Find("input").KeyUp(new KeyboardEventArgs { Key = "ArrowDown" });
        cut.Find("input").KeyUp(new KeyboardEventArgs { Key = "ArrowDown" });
        // Each of the three arrow presses asks JS to scroll the highlighted option into view. The
        // id in the last call is built from DataTestId "num" and index 1.
        JSInterop.VerifyInvoke("scrollIntoView", 3);
        Assert.Equal("num-ResultView-Item1", JSInterop.Invocations["scrollIntoView"][^1].Arguments[0]);

        // Enter is sent on KeyDown while the arrows go on KeyUp. It picks the highlighted item 2.
        cut.Find("input").KeyDown(new KeyboardEventArgs { Key = "Enter" });

        Assert.Equal(2, value);
        Assert.Empty(cut.FindAll("[role=listbox]"));
        // Enter's keypress is kept from submitting a form; no later key, such as Tab, is held.
        Assert.True(cut.Find("input").HasAttribute("blazor:onkeypress:preventDefault"));
        Assert.False(cut.Find("input").HasAttribute("blazor:onkeydown:preventDefault"));
    }

    [Fact]
    public void Escape_closes_without_picking_and_Clearable_clears()
    {
        // A list instead of one value lets the test prove that no call came at all, and later that
        // exactly one null came.
        var values = new List<int?>();
        var cut = Render<Select<int?>>(p => p
            .Add(x => x.Items, [1, 2, 3])
            .Add(x => x.Value, 3)
            .Add(x => x.Clearable, true)
            .Add(x => x.ValueChanged, v => values.Add(v)));
        cut.Find("input").Click();
        // A highlight exists before Escape, so the test shows that Escape drops it instead of
        // picking it.
        cut.Find("input").KeyUp(new KeyboardEventArgs { Key = "ArrowDown" });

        cut.Find("input").KeyDown(new KeyboardEventArgs { Key = "Escape" });
        Assert.Empty(cut.FindAll("[role=listbox]"));
        Assert.Empty(values);

        // The clear button reports null through ValueChanged and empties the input's value.
        cut.Find("button.clear-button").Click();
        Assert.Equal([null], values);
        Assert.Equal(string.Empty, cut.Find("input").GetAttribute("value"));
    }

    /// <summary>
    /// Records compare by value, so Apple and Pear are unequal even though ToString gives both the
    /// same text. If the highlight followed the shown text, both options would match.
    /// </summary>
    private sealed record Fruit(string Name)
    {
        // No ToString of its own: every Fruit gives the same text.
        public override string ToString() => nameof(Fruit);
    }

    [Fact]
    public void Only_the_item_equal_to_Value_is_highlighted()
    {
        Fruit[] fruits = [new("Apple"), new("Pear")];
        var cut = Render<Select<Fruit>>(p => p.Add(x => x.Items, fruits).Add(x => x.Value, fruits[1]));
        cut.Find("input").Click();

        // Value is fruits[1], so only the second option has the class. The first has no class
        // attribute at all and reads as null.
        Assert.Equal([null, "selected-item"], cut.FindAll("[role=option]").Select(x => x.GetAttribute("class")));
    }

    [Fact]
    public void An_arrow_key_on_a_closed_Select_opens_its_list()
    {
        var cut = Render<Select<int?>>(p => p.Add(x => x.Items, [1, 2, 3]));

        // There is no click first: the arrow key alone opens the list and highlights the first
        // option.
        cut.Find("input").KeyUp(new KeyboardEventArgs { Key = "ArrowDown" });

        Assert.Equal("selected-item", cut.FindAll("[role=option]")[0].ClassName);
    }

    [Fact]
    public void A_keyboard_highlight_is_the_only_one_shown()
    {
        var cut = Render<Select<string>>(p => p.Add(x => x.Items, ["Apple", "Banana", "Cherry"]).Add(x => x.Value, "Cherry"));
        cut.Find("input").Click();

        // The keyboard highlight moves to Apple at index 0, and Cherry, the Value's item, loses
        // its class, so only one option is marked.
        cut.Find("input").KeyUp(new KeyboardEventArgs { Key = "ArrowDown" });

        Assert.Equal(["selected-item", null, null], cut.FindAll("[role=option]").Select(x => x.GetAttribute("class")));
    }

    [Fact]
    public void A_disabled_Select_neither_opens_nor_picks_nor_clears()
    {
        var values = new List<int?>();
        var cut = Render<Select<int?>>(p => p
            .Add(x => x.Items, [1, 2, 3])
            .Add(x => x.Value, 3)
            .Add(x => x.Clearable, true)
            .Add(x => x.Disabled, true)
            .Add(x => x.ValueChanged, v => values.Add(v)));

        Assert.True(cut.Find("input").HasAttribute("disabled"));
        // Clicking the dropdown button on a disabled Select renders no options.
        cut.Find("button.dropdown").Click();
        Assert.Empty(cut.FindAll("[role=option]"));
        cut.Find("input").KeyUp(new KeyboardEventArgs { Key = "ArrowDown" });
        cut.Find("input").KeyDown(new KeyboardEventArgs { Key = "Enter" });
        cut.Find("button.clear-button").Click();
        // None of the arrow key, the Enter or the clear-button click reached ValueChanged.
        Assert.Empty(values);
    }
}
