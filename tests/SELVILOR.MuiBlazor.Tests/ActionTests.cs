/*
 * Drives the action components through bUnit. Each test renders a component, fires DOM events on
 * its markup, and asserts on three things: the values its callbacks recorded, its attributes, and
 * the calls the JSInterop mock logged. Keyboard tests also check the script module path and count
 * focus calls on Blazor's DOM wrapper, so they are sensitive to how many times a component moves
 * focus. Actions builds a shared list of three entries, and each entry's callback appends its own
 * name to a list the test then inspects.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace SELVILOR.MuiBlazor.Tests;

public class ActionTests : MuiTestContext
{
    /// <summary>
    /// FabMenu and Toolbar both pass this path as the first argument of their "import" call.
    /// </summary>
    private const string KeyboardModule = "./_content/SELVILOR.MuiBlazor/js/ExpressiveKeyboard.js";
    /// <summary>
    /// The segmented-button test registers this path as a module mock, so it can count that
    /// module's attach, update and detach calls.
    /// </summary>
    private const string SegmentModule = "./_content/SELVILOR.MuiBlazor/js/SegmentedButtons.js";

    /// <summary>
    /// Builds Copy, Cut and Paste, in that order, so indexes 0, 1 and 2 line up with menu items and
    /// buttons. Each callback appends its name to ran, which records what ran and in what order.
    /// With secondDisabled set, Cut is disabled, so keyboard moves must skip index 1 and a click on
    /// it must add nothing.
    /// </summary>
    private ExpressiveAction[] Actions(List<string> ran, bool secondDisabled = false) =>
    [
        new("Copy", EventCallback.Factory.Create(this, () => ran.Add("Copy"))),
        new("Cut", EventCallback.Factory.Create(this, () => ran.Add("Cut")), Disabled: secondDisabled),
        new("Paste", EventCallback.Factory.Create(this, () => ran.Add("Paste"))),
    ];

    /// <summary>
    /// The expected total is two clicks: one from the IconButton and one from the enabled FAB. The
    /// click made after Disabled is set must add none.
    /// </summary>
    [Fact]
    public void IconButton_ToggleIconButton_and_FloatingActionButton_raise_their_clicks()
    {
        var clicks = 0;
        var icon = Render<IconButton>(p => p.Add(x => x.MaterialSymbol, MaterialSymbols.Close).Add(x => x.OnClick, () => clicks++));
        icon.Find("button").Click();
        Assert.Equal("close", icon.Find("button").TextContent);

        // toggled collects each value raised by ToggledChanged. One click from the untoggled state
        // must raise exactly one value, true.
        var toggled = new List<bool>();
        var toggle = Render<ToggleIconButton>(p => p
            .Add(x => x.Icon, MaterialSymbols.ExpandMore)
            .Add(x => x.ToggledIcon, MaterialSymbols.ExpandLess)
            .Add(x => x.ToggledChanged, v => toggled.Add(v)));
        toggle.Find("button").Click();
        Assert.Equal([true], toggled);
        Assert.Equal("expand_less", toggle.Find("button").TextContent.Trim());

        var fab = Render<FloatingActionButton>(p => p
            .Add(x => x.Icon, MaterialSymbols.Check)
            .Add(x => x.Extended, true)
            .Add(x => x.Label, "Done")
            .Add(x => x.OnClick, () => clicks++));
        fab.Find("button").Click();
        Assert.Equal("Done", fab.Find(".wf-mui-fab-label").TextContent);
        // Only Disabled is passed here. Blazor keeps the earlier parameter values, so OnClick is
        // still wired, and the next click shows that Disabled alone suppresses it.
        fab.Render(p => p.Add(x => x.Disabled, true));
        fab.Find("button").Click();

        Assert.Equal(2, clicks);
    }

    /// <summary>
    /// The click is fired on the inner icon span rather than the button. It has to bubble to the
    /// handler of the surrounding FAB and of the surrounding MenuItem, giving one count each.
    /// </summary>
    [Fact]
    public void A_click_on_an_icon_reaches_the_control_around_it()
    {
        var clicks = 0;
        var fab = Render<FloatingActionButton>(p => p.Add(x => x.Icon, MaterialSymbols.Check).Add(x => x.OnClick, () => clicks++));
        fab.Find(".wf-mui-icon").Click();
        var item = Render<MenuItem>(p => p
            .Add(x => x.Text, "Run")
            .Add(x => x.Icon, MaterialSymbols.Check)
            .Add(x => x.OnClick, () => clicks++));
        item.Find(".wf-mui-icon").Click();

        Assert.Equal(2, clicks);
    }

    /// <summary>
    /// Cut is disabled here, so the roving tab stop must pass over index 1.
    /// </summary>
    [Fact]
    public void FabMenu_opens_moves_focus_runs_an_action_and_closes_on_Escape()
    {
        var ran = new List<string>();
        var open = new List<bool>();
        var cut = Render<FabMenu>(p => p
            .Add(x => x.Items, Actions(ran, secondDisabled: true))
            .Add(x => x.OpenChanged, v => open.Add(v)));
        // The second attach argument must be a reference to this FabMenu, which lets script code
        // call back into the component.
        var attach = JSInterop.VerifyInvoke("attach");
        Assert.IsType<Microsoft.JSInterop.DotNetObjectReference<FabMenu>>(attach.Arguments[1]);
        Assert.Equal(KeyboardModule, JSInterop.VerifyInvoke("import").Arguments[0]);

        // The trigger click only raises OpenChanged(true). The test then passes Open back in, as a
        // two-way binding would.
        cut.Find(".wf-mui-fab-menu-trigger").Click();
        Assert.Equal([true], open);
        cut.Render(p => p.Add(x => x.Open, true));
        // ArrowDown from Copy at index 0 skips disabled Cut, so tabindex 0 lands on Paste at index
        // 2. Home then moves it back to index 0.
        cut.FindAll("[role=menuitem]")[0].KeyDown(new KeyboardEventArgs { Key = "ArrowDown" });
        Assert.Equal("0", cut.FindAll("[role=menuitem]")[2].GetAttribute("tabindex"));
        cut.FindAll("[role=menuitem]")[2].KeyDown(new KeyboardEventArgs { Key = "Home" });
        Assert.Equal("0", cut.FindAll("[role=menuitem]")[0].GetAttribute("tabindex"));

        // Clicking Paste runs its callback and also asks to close, which appends false to open.
        cut.FindAll("[role=menuitem]")[2].Click();
        Assert.Equal(["Paste"], ran);
        Assert.Equal([true, false], open);

        // Open is still true, so Escape raises OpenChanged(false) a second time. The re-render
        // after it closes the menu the way a parent binding would.
        cut.Find(".wf-mui-fab-menu").KeyDown(new KeyboardEventArgs { Key = "Escape" });
        Assert.Equal([true, false, false], open);
        cut.Render(p => p.Add(x => x.Open, false));
        // Opening, ArrowDown, Home and the Escape that returns focus to the trigger.
        Assert.Equal(4, JSInterop.Invocations.Count(x => x.Identifier == "Blazor._internal.domWrapper.focus"));
    }

    /// <summary>
    /// open starts as null, so Assert.False can only pass if OpenChanged actually raised false. The
    /// public handler runs on the renderer's dispatcher through InvokeAsync.
    /// </summary>
    [Fact]
    public async Task FabMenu_closes_when_focus_leaves_it()
    {
        bool? open = null;
        var cut = Render<FabMenu>(p => p
            .Add(x => x.Open, true)
            .Add(x => x.Items, Actions([]))
            .Add(x => x.OpenChanged, v => open = v));

        await cut.InvokeAsync(cut.Instance.OnCompositeFocusLeftAsync);

        Assert.False(open);
    }

    /// <summary>
    /// With RightToLeft set, ArrowLeft moves forward. From Copy it skips disabled Cut and lands on
    /// Paste. From Paste, the last item, it wraps to Copy. The click on disabled Cut adds nothing,
    /// so ran holds only Copy.
    /// </summary>
    [Fact]
    public void Toolbar_moves_its_tab_stop_with_the_arrow_keys_and_runs_actions()
    {
        var ran = new List<string>();
        var cut = Render<Toolbar>(p => p
            .Add(x => x.Items, Actions(ran, secondDisabled: true))
            .Add(x => x.RightToLeft, true));
        Assert.Equal(KeyboardModule, JSInterop.VerifyInvoke("import").Arguments[0]);

        cut.FindAll("button")[0].KeyDown(new KeyboardEventArgs { Key = "ArrowLeft" });
        Assert.Equal("0", cut.FindAll("button")[2].GetAttribute("tabindex"));
        cut.FindAll("button")[2].KeyDown(new KeyboardEventArgs { Key = "ArrowLeft" });
        Assert.Equal("0", cut.FindAll("button")[0].GetAttribute("tabindex"));
        cut.FindAll("button")[0].Click();
        cut.FindAll("button")[1].Click();
        Assert.Equal(["Copy"], ran);

        // RightToLeft keeps its earlier value. Vertical switches the arrow axis, so ArrowDown now
        // moves the tab stop from index 0 to index 2.
        cut.Render(p => p.Add(x => x.Vertical, true));
        cut.FindAll("button")[0].KeyDown(new KeyboardEventArgs { Key = "ArrowDown" });
        Assert.Equal("0", cut.FindAll("button")[2].GetAttribute("tabindex"));
        Assert.Equal("vertical", cut.Find("[role=toolbar]").GetAttribute("aria-orientation"));
    }

    [Fact]
    public void FabMenu_and_Toolbar_move_focus_to_a_kept_button_after_an_action_is_added()
    {
        var ran = new List<string>();
        var fab = Render<FabMenu>(p => p.Add(x => x.Open, true).Add(x => x.Items, Actions(ran)));
        var toolbar = Render<Toolbar>(p => p.Add(x => x.RightToLeft, false).Add(x => x.Items, Actions(ran)));
        // The fourth action carries only a label, so the list grows from three entries to four.
        ExpressiveAction[] more = [.. Actions(ran), new("Undo")];
        fab.Render(p => p.Add(x => x.Items, more));
        toolbar.Render(p => p.Add(x => x.Items, more));
        // This baseline is taken after both re-renders, so only the two key presses are measured.
        // Each one must cause exactly one focus call even though the item list changed.
        var focusCalls = JSInterop.Invocations.Count(x => x.Identifier == "Blazor._internal.domWrapper.focus");

        fab.FindAll("[role=menuitem]")[0].KeyDown(new KeyboardEventArgs { Key = "ArrowDown" });
        toolbar.FindAll("button")[0].KeyDown(new KeyboardEventArgs { Key = "ArrowRight" });

        Assert.Equal(focusCalls + 2, JSInterop.Invocations.Count(x => x.Identifier == "Blazor._internal.domWrapper.focus"));
    }

    [Fact]
    public async Task SegmentedButtonGroup_selects_one_or_many_and_attaches_its_keyboard_module()
    {
        // The module mock records every call made to the segmented buttons script.
        var module = JSInterop.SetupModule(SegmentModule);
        int single = 0;
        IReadOnlyCollection<int> many = [];
        // Builds three segments with values 1 to 3 and labels S1 to S3. When disableThird is true,
        // value 3 is disabled.
        RenderFragment Segments(bool disableThird) => b =>
        {
            for (var i = 1; i <= 3; i++)
            {
                b.OpenComponent<SegmentedButton<int>>(0);
                b.AddComponentParameter(1, "Value", i);
                b.AddComponentParameter(2, "Disabled", disableThird && i == 3);
                b.AddComponentParameter(3, "ChildContent", (RenderFragment)(c => c.AddContent(0, $"S{i}")));
                b.CloseComponent();
            }
        };
        var cut = Render<SegmentedButtonGroup<int>>(p => p
            .Add(x => x.Value, 1)
            .Add(x => x.ValueChanged, v => single = v)
            .Add(x => x.ChildContent, Segments(true)));
        // Clicking value 2 reports 2. Clicking the disabled value 3 reports nothing, so single
        // stays at 2.
        cut.FindAll("button")[1].Click();
        cut.FindAll("button")[2].Click();
        Assert.Equal(2, single);
        // single is never fed back into Value, which is still 1, so the first segment stays
        // pressed.
        Assert.Equal("true", cut.FindAll("button")[0].GetAttribute("aria-pressed"));
        module.VerifyInvoke("attach");
        Assert.NotEmpty(module.Invocations["update"]);

        var multi = Render<SegmentedButtonGroup<int>>(p => p
            .Add(x => x.Multiple, true)
            .Add(x => x.Values, [1, 2])
            .Add(x => x.ValuesChanged, v => many = v)
            .Add(x => x.ChildContent, Segments(false)));
        // In Multiple mode a click toggles a value: removing 1 from [1, 2] reports [2].
        multi.FindAll("button")[0].Click();
        Assert.Equal([2], many);
        // Values is still [1, 2] because many is never fed back. Toggling 3 therefore reports [1,
        // 2, 3], not [2, 3]: the result is computed from the parameter, not from the last report.
        multi.FindAll("button")[2].Click();
        Assert.Equal([1, 2, 3], many);

        // Disposing both groups must call detach once per group, two calls in total.
        await DisposeComponentsAsync();
        Assert.Equal(2, module.Invocations.Count(x => x.Identifier == "detach"));
    }

    [Fact]
    public void SimpleMenu_items_run_their_callback_or_navigate_and_close_the_menu()
    {
        var clicked = 0;
        // The first item runs a callback. The second item only carries an Href.
        RenderFragment items = b =>
        {
            b.OpenComponent<MenuItem>(0);
            b.AddComponentParameter(1, "Text", "Run");
            b.AddComponentParameter(2, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => clicked++));
            b.CloseComponent();
            b.OpenComponent<MenuItem>(3);
            b.AddComponentParameter(4, "Text", "Go");
            b.AddComponentParameter(5, "Href", "orders");
            b.CloseComponent();
        };
        var cut = Render<SimpleMenu>(p => p.Add(x => x.Label, "More").Add(x => x.ChildContent, items));

        // Clicking the menu button adds the open class. Clicking an item must remove it again.
        cut.Find("button").Click();
        Assert.Contains("wf-mui-simple-menu-open", cut.Find(".wf-mui-simple-menu").ClassName);
        cut.Find(".wf-mui-menuitem").Click();
        Assert.Equal(1, clicked);
        Assert.DoesNotContain("wf-mui-simple-menu-open", cut.Find(".wf-mui-simple-menu").ClassName);

        cut.Find("button").Click();
        // The link navigates by itself, once: the click adds no navigation of its own.
        Assert.Equal("orders", cut.FindAll(".wf-mui-menuitem")[1].GetAttribute("href"));
        cut.FindAll(".wf-mui-menuitem")[1].Click();
        // An empty history shows that the click made no NavigateTo call of its own.
        Assert.Empty(Services.GetRequiredService<Bunit.TestDoubles.BunitNavigationManager>().History);
        Assert.DoesNotContain("wf-mui-simple-menu-open", cut.Find(".wf-mui-simple-menu").ClassName);

        // A disabled link item prevents the default click action, so the browser does not follow
        // its href.
        var disabled = Render<MenuItem>(p => p.Add(x => x.Text, "Gone").Add(x => x.Href, "orders").Add(x => x.Disabled, true));
        Assert.True(disabled.Find("a").HasAttribute("blazor:onclick:preventDefault"));

        var menu = Render<Menu>(p => p.Add(x => x.Dense, true).AddChildContent("<p>entry</p>"));
        Assert.Equal("wf-mui-menu dense", menu.Find("div").ClassName);
    }
}
