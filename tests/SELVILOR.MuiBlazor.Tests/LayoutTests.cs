/*
 * Tests for the layout components (AppBar, Navbar with NavbarItem, and Drawer), each rendered in a
 * MuiTestContext with the library's real services and loose JS interop. Each test drives DOM
 * events or navigation through bUnit and then checks classes, attributes, JS invocations or
 * callback counts. Navigation runs inside cut.InvokeAsync so that it reaches the components on the
 * renderer's dispatcher. WaitForAssertion then retries until the resulting re-render shows. Tests
 * that depend on the window width set up getCurrentWindowWidth before rendering, because loose
 * mode would otherwise answer with the default value.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Xunit;

namespace SELVILOR.MuiBlazor.Tests;

public class LayoutTests : MuiTestContext
{
    [Fact]
    public async Task Top_AppBar_registers_the_scroll_watcher_and_disposes_it_and_a_bottom_bar_does_neither()
    {
        // The top bar is rendered first and a bottom bar second; the single registerScrollWatcher
        // call verified below shows that only the top one registers.
        var top = Render<AppBar>(p => p.AddChildContent("Title"));
        Render<AppBar>(p => p.Add(x => x.Bottom, true));

        // The header id marks the bar as the top one.
        Assert.Equal("appBar-top", top.Find("header").Id);
        // VerifyInvoke with a count of 1 fails if the bottom bar also registered. The first
        // argument is the .NET reference handed to the script, kept so its disposal can be checked
        // afterwards.
        var handle = (DotNetObjectReference<AppBar>)JSInterop.VerifyInvoke("registerScrollWatcher", 1)[0].Arguments[0]!;
        // Setting up the void call after rendering gives a pending invocation whose completion the
        // test controls, so disposal waits at disposeScrollWatcher until it is failed below.
        var removal = JSInterop.SetupVoid("disposeScrollWatcher");

        // The watcher goes before its handle, and a lost circuit does not stop the release.
        var disposal = DisposeComponentsAsync();
        // While disposal is still waiting on disposeScrollWatcher, the reference is still usable.
        Assert.NotNull(handle.Value);
        // Fails the pending call with the exception a lost circuit raises; disposal is still
        // expected to complete.
        removal.SetException(new JSDisconnectedException("The circuit is gone."));
        await disposal;
        JSInterop.VerifyInvoke("disposeScrollWatcher", 1);
        // Reading Value on a disposed DotNetObjectReference throws ObjectDisposedException, so
        // this shows the handle was released after the failed call.
        Assert.Throws<ObjectDisposedException>(() => handle.Value);
    }

    [Fact]
    public void Navbar_item_opens_its_dropdown_by_click_hover_and_keys_and_follows_the_active_link()
    {
        // A desktop-wide answer of 1280, so hover is allowed to open the dropdown; compare the 400
        // used in the phone-width test.
        JSInterop.Setup<int>("getCurrentWindowWidth").SetResult(1280);
        // The child item has an Href. The outer Products item has none, so the only button found
        // below is the parent's toggle.
        RenderFragment children = b =>
        {
            b.OpenComponent<NavbarItem>(0);
            b.AddComponentParameter(1, "Text", "Shoes");
            b.AddComponentParameter(2, "Href", "products/shoes");
            b.CloseComponent();
        };
        var cut = Render<Navbar>(p => p.Add(x => x.ChildContent, b =>
        {
            b.OpenComponent<NavbarItem>(0);
            b.AddComponentParameter(1, "Text", "Products");
            b.AddComponentParameter(2, "ChildItems", children);
            b.CloseComponent();
        }));
        // A function rather than a value, so each check reads the class from the current render.
        var dropdown = () => cut.Find(".wf-mui-navbar-dropdown").ClassName;
        // Checking for "visible" alone also covers any visible-state class name.
        Assert.DoesNotContain("visible", dropdown());

        cut.Find("button").Click();
        Assert.Contains("wf-mui-navbar-dropdown-visible", dropdown());
        // Escape closes the open dropdown and ArrowDown reopens it, so keyboard and click share
        // the same open state.
        cut.Find("button").KeyDown(new KeyboardEventArgs { Key = "Escape" });
        Assert.DoesNotContain("visible", dropdown());
        cut.Find("button").KeyDown(new KeyboardEventArgs { Key = "ArrowDown" });
        Assert.Contains("wf-mui-navbar-dropdown-visible", dropdown());
        // Mouse leave closes a dropdown even though a key opened it; mouse enter opens it again.
        cut.Find(".wf-mui-navbar-item").MouseLeave();
        Assert.DoesNotContain("visible", dropdown());
        cut.Find(".wf-mui-navbar-item").MouseEnter();
        Assert.Contains("wf-mui-navbar-dropdown-visible", dropdown());

        // Navigates to the child's Href so that the active-link logic runs.
        cut.InvokeAsync(() => Services.GetRequiredService<NavigationManager>().NavigateTo("products/shoes"));

        // Two active items means both the matching child link and its parent are marked.
        cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll(".wf-mui-navbar-item-active").Count));
    }

    [Fact]
    public void Navbar_parent_stays_active_while_any_child_is()
    {
        RenderFragment children = b =>
        {
            // Sequence numbers 0 and 10 keep the frames of the two iterations apart in the render
            // tree.
            foreach (var (name, seq) in new[] { ("a", 0), ("b", 10) })
            {
                b.OpenComponent<NavbarItem>(seq);
                b.AddComponentParameter(seq + 1, "Text", name);
                b.AddComponentParameter(seq + 2, "Href", name);
                b.CloseComponent();
            }
        };
        var cut = Render<NavbarItem>(p => p.Add(x => x.Text, "Parent").Add(x => x.ChildItems, children));
        var navigation = Services.GetRequiredService<NavigationManager>();
        var parentActive = () => cut.Find(".wf-mui-navbar-item").ClassList.Contains("wf-mui-navbar-item-active");

        // Navigating to the second child has to mark the parent active.
        cut.InvokeAsync(() => navigation.NavigateTo("b"));
        cut.WaitForAssertion(() => Assert.True(parentActive()));
        // Moving to the other child leaves one active link, and the parent stays active because a
        // child still matches.
        cut.InvokeAsync(() => navigation.NavigateTo("a"));
        cut.WaitForAssertion(() => Assert.Single(cut.FindAll("a.active")));
        Assert.True(parentActive());
    }

    [Fact]
    public void A_Navbar_link_stays_active_with_a_query_and_a_disabled_link_does_nothing()
    {
        var clicks = 0;
        RenderFragment children = b =>
        {
            b.OpenComponent<NavbarItem>(0);
            b.AddComponentParameter(1, "Text", "Shoes");
            b.AddComponentParameter(2, "Href", "products/shoes");
            b.CloseComponent();
            b.OpenComponent<NavbarItem>(3);
            b.AddComponentParameter(4, "Text", "Old");
            b.AddComponentParameter(5, "Href", "products/old");
            b.AddComponentParameter(6, "Disabled", true);
            b.AddComponentParameter(7, "OnClick", EventCallback.Factory.Create(this, () => clicks++));
            b.CloseComponent();
        };
        var cut = Render<NavbarItem>(p => p.Add(x => x.Text, "Products").Add(x => x.ChildItems, children));

        // The query string and fragment are expected not to stop "products/shoes" from matching,
        // so the child and its parent are both active.
        cut.InvokeAsync(() => Services.GetRequiredService<NavigationManager>().NavigateTo("products/shoes?color=red#sizes"));
        cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll(".wf-mui-navbar-item-active").Count));

        // Opens the dropdown, which has to remain open after the disabled link is clicked.
        cut.Find("button").Click();
        // bUnit writes preventDefault into the markup as this attribute, meaning the browser would
        // not follow the disabled link's href.
        Assert.True(cut.Find("a[href='products/old']").HasAttribute("blazor:onclick:preventDefault"));
        cut.Find("a[href='products/old']").Click();
        // The disabled item's OnClick never ran.
        Assert.Equal(0, clicks);
        Assert.Contains("wf-mui-navbar-dropdown-visible", cut.Find(".wf-mui-navbar-dropdown").ClassName);
    }

    [Fact]
    public void Enter_on_a_Navbar_button_item_runs_OnClick_once()
    {
        var clicks = 0;
        // An item with no Href and no ChildItems renders as a button.
        var cut = Render<NavbarItem>(p => p.Add(x => x.Text, "Run").Add(x => x.OnClick, () => clicks++));

        // In a browser the native button turns Enter into a click as well.
        cut.Find("button").KeyDown(new KeyboardEventArgs { Key = "Enter" });
        cut.Find("button").Click();

        // One run for the key and the click together, so Enter and the click the browser makes
        // from it do not both call OnClick.
        Assert.Equal(1, clicks);
    }

    [Fact]
    public void Navbar_item_does_not_open_on_hover_at_phone_width()
    {
        // 400 is a phone width, at which hovering is expected not to open the dropdown.
        JSInterop.Setup<int>("getCurrentWindowWidth").SetResult(400);
        var cut = Render<NavbarItem>(p => p.Add(x => x.Text, "Products").Add(x => x.ChildItems, b => b.AddContent(0, "child")));

        cut.Find(".wf-mui-navbar-item").MouseEnter();

        Assert.DoesNotContain("visible", cut.Find(".wf-mui-navbar-dropdown").ClassName);
    }

    [Fact]
    public void Drawer_shows_its_header_body_and_footer_at_the_themes_width_for_its_side()
    {
        var cut = Render<Drawer>(p => p
            .Add(x => x.Opened, true)
            .Add(x => x.ChildContent, b =>
            {
                b.OpenComponent<DrawerHeader>(0);
                b.AddComponentParameter(1, "ChildContent", (RenderFragment)(c => c.AddContent(0, "head")));
                b.CloseComponent();
                b.OpenComponent<DrawerBody>(2);
                b.AddComponentParameter(3, "ChildContent", (RenderFragment)(c => c.AddContent(0, "body")));
                b.CloseComponent();
                b.OpenComponent<DrawerFooter>(4);
                b.AddComponentParameter(5, "ChildContent", (RenderFragment)(c => c.AddContent(0, "foot")));
                b.CloseComponent();
            }));

        var drawer = cut.Find("aside");
        // The classes show the default start side and the open state.
        Assert.Equal("wf-mui-drawer wf-mui-drawer-start wf-mui-drawer-open", drawer.ClassName);
        // 250px comes from the theme registered by AddMuiTheme, because no Width is given.
        Assert.Equal("width: 250px;", drawer.GetAttribute("style"));
        // No role attribute is rendered on the aside.
        Assert.Null(drawer.GetAttribute("role"));
        // The header, body and footer appear as direct children in the order they were declared.
        Assert.Equal(["head", "body", "foot"], drawer.Children.Select(x => x.TextContent));
        Assert.Equal("header", drawer.Children[0].TagName.ToLowerInvariant());

        // A re-render that closes the drawer, moves it to the end side and gives an explicit
        // width, which takes the place of the theme's width.
        cut.Render(p => p.Add(x => x.Opened, false).Add(x => x.Position, DrawerPosition.End).Add(x => x.Width, "40%"));
        Assert.Equal("wf-mui-drawer wf-mui-drawer-end", cut.Find("aside").ClassName);
        Assert.Equal("width: 40%;", cut.Find("aside").GetAttribute("style"));
    }
}
