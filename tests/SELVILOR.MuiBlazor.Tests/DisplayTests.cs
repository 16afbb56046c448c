/*
 * Renders each display component with a few parameters and asserts on the classes, attributes,
 * text and script calls in its markup. The assertions cover class order, value clamping, hidden
 * states and the arguments passed to the carousel script. Text wraps a string as a RenderFragment
 * so tests can pass it as child content.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Xunit;

namespace SELVILOR.MuiBlazor.Tests;

public class DisplayTests : MuiTestContext
{
    private static RenderFragment Text(string text) => b => b.AddContent(0, text);

    [Fact]
    public void Display_components_render_their_content_and_state_classes()
    {
        // These assertions compare the full class string, so they fix both which classes appear
        // and their order.
        Assert.Equal("wf-mui-alert wf-mui-alert-error wf-mui-alert-outlined",
            Render<Alert>(p => p.Add(x => x.Severity, Severity.Error).Add(x => x.Variant, Variants.Outlined)).Find("div").ClassName);
        Assert.Equal("wf-mui-chip wf-mui-chip-secondary wf-mui-chip-filled wf-mui-chip-small",
            Render<Chip>(p => p.Add(x => x.Color, ColorCodes.Secondary).Add(x => x.Size, Sizes.Small)).Find("span").ClassName);
        var icon = Render<Icon>(p => p.Add(x => x.MaterialSymbol, MaterialSymbols.Info).Add(x => x.Size, Sizes.Large));
        Assert.Equal("info", icon.Find("span").TextContent);
        Assert.Contains("wf-mui-icon-large", icon.Find("span").ClassName);
        Assert.Equal("a.png", Render<Image>(p => p.Add(x => x.Src, "a.png")).Find("img").GetAttribute("src"));
        Assert.Contains("paper", Render<Paper>(p => p.Add(x => x.ChildContent, Text("paper"))).Markup);
        Assert.Equal("flex-grow", Render<Spacer>().Find("div").ClassName);
        var heading = Render<WFText>(p => p.Add(x => x.Typo, Typo.H3).Add(x => x.ChildContent, Text("Heading")));
        Assert.Equal("wf-mui-text wf-mui-typo-h3", heading.Find("h3").ClassName);
        var tooltip = Render<Tooltip>(p => p.Add(x => x.Text, "Hint").Add(x => x.Position, TooltipPosition.Bottom).Add(x => x.ChildContent, Text("target")));
        Assert.Equal("wf-mui-tooltip-text bottom", tooltip.Find("[role=tooltip]").ClassName);

        var clicks = 0;
        // With Backdrop true the backdrop class is added, and a click on the overlay div raises
        // OnClick once.
        var overlay = Render<Overlay>(p => p.Add(x => x.Backdrop, true).Add(x => x.OnClick, () => clicks++));
        overlay.Find("div").Click();
        Assert.Equal(1, clicks);
        Assert.Equal("wf-mui-overlay wf-mui-overlay-backdrop", overlay.Find("div").ClassName);
    }

    /// <summary>
    /// Count 150 is shown as 99+ while aria-label keeps the full 150.
    /// </summary>
    [Fact]
    public void Badge_caps_its_count_at_Max_but_announces_the_full_count_and_hides_zero()
    {
        var badge = Render<Badge>(p => p.Add(x => x.Count, 150));
        Assert.Equal("99+", badge.Find(".wf-mui-badge-indicator span").TextContent);
        Assert.Equal("150", badge.Find(".wf-mui-badge-indicator").GetAttribute("aria-label"));

        // A count of zero hides the indicator. Setting ShowZero would show it, but Hidden removes
        // it anyway.
        badge.Render(p => p.Add(x => x.Count, 0));
        Assert.Empty(badge.FindAll(".wf-mui-badge-indicator"));
        badge.Render(p => p.Add(x => x.ShowZero, true).Add(x => x.Hidden, true));
        Assert.Empty(badge.FindAll(".wf-mui-badge-indicator"));
        // ShowZero is still true from the previous render. Count -3 is shown as 0, and the
        // indicator appears only because ShowZero remains set.
        badge.Render(p => p.Add(x => x.Hidden, false).Add(x => x.Count, -3));
        Assert.Equal("0", badge.Find(".wf-mui-badge-indicator span").TextContent);
    }

    [Fact]
    public void Progress_indicators_clamp_their_value_and_drop_it_when_indeterminate()
    {
        // A value of 140 is clamped to 100 in both aria-valuenow and the bar width. Setting
        // Indeterminate removes aria-valuenow.
        var linear = Render<LinearProgress>(p => p.Add(x => x.Value, 140));
        Assert.Equal("100", linear.Find("[role=progressbar]").GetAttribute("aria-valuenow"));
        Assert.Equal("width:100%", linear.Find(".wf-mui-linear-progress-bar").GetAttribute("style"));
        linear.Render(p => p.Add(x => x.Indeterminate, true));
        Assert.Null(linear.Find("[role=progressbar]").GetAttribute("aria-valuenow"));

        // Value 25 gives a dash offset of 75, which matches 100 minus the value. With no size set,
        // the component uses the medium class.
        var circular = Render<CircularProgress>(p => p.Add(x => x.Value, 25));
        Assert.Equal("75", circular.Find(".wf-mui-circular-progress-bar").GetAttribute("stroke-dashoffset"));
        Assert.Contains("wf-mui-circular-progress-medium", circular.Find("div").ClassName);

        var loading = Render<LoadingIndicator>(p => p.Add(x => x.Contained, true));
        Assert.Equal("Loading", loading.Find("[role=progressbar]").GetAttribute("aria-label"));
        Assert.Contains("wf-mui-loading-indicator-contained", loading.Find("div").ClassName);
    }

    /// <summary>
    /// Next passes direction 1 and Previous passes -1, each along with the track element's id. The
    /// calls are logged in click order.
    /// </summary>
    [Fact]
    public void Carousel_scroll_buttons_call_the_script_with_the_track_and_direction()
    {
        var cut = Render<Carousel>(p => p.Add(x => x.ChildContent, b =>
        {
            b.OpenComponent<CarouselItem>(0);
            b.AddComponentParameter(1, "ChildContent", Text("slide"));
            b.CloseComponent();
        }));
        var trackId = cut.Find(".wf-mui-carousel-track").Id;

        cut.Find("button[aria-label='Next items']").Click();
        cut.Find("button[aria-label='Previous items']").Click();

        var calls = JSInterop.Invocations["wfMuiCarouselScroll"];
        Assert.Equal([trackId, 1], calls[0].Arguments);
        Assert.Equal([trackId, -1], calls[1].Arguments);
        Assert.Contains("slide", cut.Find(".wf-mui-carousel-item").TextContent);
    }

    [Fact]
    public void List_items_raise_clicks_unless_disabled_and_reject_a_bad_line_count()
    {
        var clicks = 0;
        var cut = Render<List>(p => p.Add(x => x.Dense, true).Add(x => x.ChildContent, b =>
        {
            b.OpenComponent<ListItem>(0);
            b.AddComponentParameter(1, "ChildContent", Text("Inbox"));
            b.AddComponentParameter(2, "SupportingContent", Text("3 new"));
            b.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => clicks++));
            b.CloseComponent();
            b.OpenComponent<ListItem>(4);
            b.AddComponentParameter(5, "ChildContent", Text("Spam"));
            b.AddComponentParameter(6, "Disabled", true);
            b.AddComponentParameter(7, "OnClick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => clicks++));
            b.CloseComponent();
        }));
        Assert.Equal("wf-mui-list wf-mui-list-dense", cut.Find("ul").ClassName);
        Assert.Equal("3 new", cut.Find(".wf-mui-list-item-supporting").TextContent);

        cut.FindAll(".wf-mui-list-item-layout")[0].Click();
        cut.FindAll(".wf-mui-list-item-layout")[1].Click();

        Assert.Equal(1, clicks);
        Assert.Throws<ArgumentOutOfRangeException>(() => Render<ListItem>(p => p.Add(x => x.Lines, 4)));
    }

    /// <summary>
    /// The child content reads count only when it renders. After count becomes 5, calling
    /// StateHasChanged through IStateHasChanged must re-render to show 5.
    /// </summary>
    [Fact]
    public void Render_rerenders_through_IStateHasChanged_and_IfElse_picks_its_branch()
    {
        var count = 0;
        var render = Render<Render>(p => p.Add(x => x.ChildContent, b => b.AddContent(0, $"count {count}")));
        count = 5;
        render.InvokeAsync(() => ((IStateHasChanged)render.Instance).StateHasChanged());
        Assert.Equal("count 5", render.Markup);

        // Condition is a Func<bool> evaluated on each render. After show flips, a re-render with
        // no new parameters switches to ElseContent.
        var show = true;
        var ifElse = Render<IfElse>(p => p
            .Add(x => x.Condition, () => show)
            .Add(x => x.IfContent, Text("yes"))
            .Add(x => x.ElseContent, Text("no")));
        Assert.Equal("yes", ifElse.Markup);
        show = false;
        ifElse.Render();
        Assert.Equal("no", ifElse.Markup);
    }

    /// <summary>
    /// A TableCell inside TableHead renders as th with scope col, and its SortDirection appears as
    /// aria-sort. Inside TableBody it renders as td.
    /// </summary>
    [Fact]
    public void MaterialTable_parts_give_header_cells_their_scope_and_the_sort_label_flips()
    {
        var direction = TableSortDirection.None;
        var cut = Render<MaterialTable>(p => p.Add(x => x.Caption, "People").Add(x => x.ChildContent, b =>
        {
            b.OpenComponent<TableHead>(0);
            b.AddComponentParameter(1, "ChildContent", (RenderFragment)(h =>
            {
                h.OpenComponent<TableRow>(0);
                h.AddComponentParameter(1, "ChildContent", (RenderFragment)(r =>
                {
                    r.OpenComponent<TableCell>(0);
                    r.AddComponentParameter(1, "SortDirection", TableSortDirection.Descending);
                    r.AddComponentParameter(2, "ChildContent", (RenderFragment)(c =>
                    {
                        c.OpenComponent<TableSortLabel>(0);
                        // The label starts at None, and one click must report Ascending through
                        // DirectionChanged.
                        c.AddComponentParameter(1, "Direction", direction);
                        c.AddComponentParameter(2, "DirectionChanged", EventCallback.Factory.Create<TableSortDirection>(this, d => direction = d));
                        c.AddComponentParameter(3, "ChildContent", Text("Name"));
                        c.CloseComponent();
                    }));
                    r.CloseComponent();
                }));
                h.CloseComponent();
            }));
            b.CloseComponent();
            b.OpenComponent<TableBody>(2);
            b.AddComponentParameter(3, "ChildContent", (RenderFragment)(h =>
            {
                h.OpenComponent<TableRow>(0);
                h.AddComponentParameter(1, "ChildContent", (RenderFragment)(r =>
                {
                    r.OpenComponent<TableCell>(0);
                    r.AddComponentParameter(1, "ChildContent", Text("Ann"));
                    r.CloseComponent();
                }));
                h.CloseComponent();
            }));
            b.CloseComponent();
        }));

        var header = cut.Find("thead th");
        Assert.Equal("col", header.GetAttribute("scope"));
        Assert.Equal("descending", header.GetAttribute("aria-sort"));
        Assert.Equal("Ann", cut.Find("tbody td").TextContent);
        Assert.Equal("People", cut.Find("caption").TextContent);

        cut.Find("button.wf-mui-table-sort-label").Click();
        Assert.Equal(TableSortDirection.Ascending, direction);
    }

    /// <summary>
    /// For Count 20 and Selected 10, the pages shown are 1 and 2, then 9 to 11, then 19 and 20. The
    /// Selected parameter stays 10 throughout, yet the window moves after each click or key, so the
    /// component tracks its own selection.
    /// </summary>
    [Fact]
    public void Pagination_shows_a_window_around_the_selected_page_and_selects_by_click_and_key()
    {
        var selected = new List<int>();
        var cut = Render<Pagination>(p => p
            .Add(x => x.Count, 20)
            .Add(x => x.Selected, 10)
            .Add(x => x.SelectedChanged, v => selected.Add(v)));
        // Reads the text of each direct div child of the nav: page numbers and ellipses, joined by
        // spaces.
        string Pages() => string.Join(" ", cut.FindAll("nav > div").Select(x => x.TextContent));

        Assert.Equal("1 2 ... 9 10 11 ... 19 20", Pages());
        cut.FindAll("[role=button]").Single(x => x.TextContent == "20").Click();
        Assert.Equal("1 2 ... 15 16 17 18 19 20", Pages());
        cut.FindAll("[role=button]").Single(x => x.TextContent == "1").KeyDown(new Microsoft.AspNetCore.Components.Web.KeyboardEventArgs { Key = "Enter" });
        Assert.Equal("1 2 3 4 5 6 ... 19 20", Pages());
        // Only the last two reports are checked, so any report made while rendering does not
        // affect the result.
        Assert.Equal([20, 1], selected.Skip(selected.Count - 2));
    }

    /// <summary>
    /// Parameters are added in different orders. Selected 30 given after Count 12 is clamped to 12
    /// and reported. Selected 5 given before Count 12 must stay 5, not be clamped against an
    /// earlier Count.
    /// </summary>
    [Fact]
    public void Pagination_clamps_a_first_Selected_given_before_or_after_Count()
    {
        var reported = new List<int>();
        var after = Render<Pagination>(p => p.Add(x => x.SelectedChanged, v => reported.Add(v)).Add(x => x.Count, 12).Add(x => x.Selected, 30));
        var before = Render<Pagination>(p => p.Add(x => x.Selected, 5).Add(x => x.Count, 12));

        Assert.Equal("12", after.Find("[aria-current=page]").TextContent);
        Assert.Equal([12], reported);
        Assert.Equal("5", before.Find("[aria-current=page]").TextContent);
    }
}
