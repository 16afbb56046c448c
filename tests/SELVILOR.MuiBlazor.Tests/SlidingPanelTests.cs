/*
 * Exercises the sliding panel stack. The ISlidingPanelService Perform* methods open, save, stop
 * loading and close panels, and a rendered SlidingPanelProvider shows the top panel as a drawer.
 * Service calls go through provider.InvokeAsync so they run on the renderer's dispatcher, and
 * WaitForAssertion waits for the re-render. The drawer width comes from getCurrentWindowWidth and
 * the matching SlidingPanelOptions entry. The last tests cover SideMenu alone and inside Container
 * and FluidContainer, where the menu's shown width becomes the container's inline-start padding
 * and the window width decides whether the menu starts closed.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace SELVILOR.MuiBlazor.Tests;

public class SlidingPanelTests : MuiTestContext
{
    private ISlidingPanelService Panels => Services.GetRequiredService<ISlidingPanelService>();

    /// <summary>
    /// Shared setup: sets the window width to 500, renders the provider and opens one panel with a
    /// title, a body, a footer and an Xs width of 100 percent. It returns only once the body has
    /// rendered.
    /// </summary>
    private IRenderedComponent<SlidingPanelProvider> OpenPanel(string title = "Edit item")
    {
        JSInterop.Setup<int>("getCurrentWindowWidth").SetResult(500);
        var provider = Render<SlidingPanelProvider>();
        var content = new SlidingPanelContent(b => b.AddContent(0, "panel body"), null)
        {
            Title = title,
            Footer = b => b.AddContent(0, "panel footer"),
            Options = new SlidingPanelOptions
            {
                ViewPortSizes = { [ViewPortSizes.Xs] = new SlidingPanelWidth(100, SizeUnits.Percent) },
            },
        };
        // The open runs on the renderer's dispatcher through InvokeAsync. The wait makes sure the
        // body is in the markup before any test looks.
        provider.InvokeAsync(() => Panels.PerformOpen(content));
        provider.WaitForAssertion(() => Assert.Contains("panel body", provider.Markup));
        return provider;
    }

    [Fact]
    public void PerformOpen_shows_title_content_and_footer_at_the_width_for_the_window()
    {
        var provider = OpenPanel();

        Assert.Contains("Edit item", provider.Find(".wf-mui-drawer-header").TextContent);
        Assert.Contains("panel footer", provider.Find(".wf-mui-drawer-footer").TextContent);
        var drawer = provider.Find(".wf-mui-drawer");
        Assert.Contains("wf-mui-drawer-open", drawer.ClassName);
        Assert.Contains("wf-mui-drawer-end", drawer.ClassName);
        // A window of 500 selects the Xs entry, so the drawer is 100% wide.
        Assert.Contains("width: 100%;", drawer.GetAttribute("style"));
        Assert.Equal("dialog", drawer.GetAttribute("role"));
        // Opening a panel adds a resize listener through JS.
        JSInterop.VerifyInvoke("addResizeListener");
    }

    [Fact]
    public void Save_shows_the_loading_state_until_StopLoading()
    {
        var provider = OpenPanel();

        // While the panel is saving, the loading text replaces the body.
        provider.InvokeAsync(() => Panels.PerformSave(new object()));
        provider.WaitForAssertion(() => Assert.Contains("LOADING...", provider.Markup));
        Assert.DoesNotContain("panel body", provider.Markup);

        // PerformStopLoading puts the body back.
        provider.InvokeAsync(Panels.PerformStopLoading);
        provider.WaitForAssertion(() => Assert.Contains("panel body", provider.Markup));
    }

    [Fact]
    public void Close_and_a_click_on_the_overlay_remove_the_top_panel()
    {
        var provider = OpenPanel("first");
        // A second panel is pushed on top of the first.
        provider.InvokeAsync(() => Panels.PerformOpen(new SlidingPanelContent(b => b.AddContent(0, "second body"), null)));
        provider.WaitForAssertion(() => Assert.Contains("second body", provider.Markup));

        // Close removes only the top panel, so the first panel's body shows again.
        provider.InvokeAsync(Panels.PerformClose);
        provider.WaitForAssertion(() => Assert.Contains("panel body", provider.Markup));

        // An overlay click closes the remaining panel. With no panel left, the drawer loses its
        // open class.
        provider.Find(".wf-mui-overlay").Click();
        provider.WaitForAssertion(() => Assert.DoesNotContain("panel body", provider.Markup));
        Assert.DoesNotContain("wf-mui-drawer-open", provider.Find(".wf-mui-drawer").ClassName);
    }

    [Fact]
    public void SaveAndClose_saves_the_item_and_removes_the_panel()
    {
        var provider = OpenPanel();
        object? saved = null;
        var item = new object();
        // The Save event receives the same item that was passed to PerformSaveAndClose.
        Panels.Save += (_, o) => saved = o;

        provider.InvokeAsync(() => Panels.PerformSaveAndClose(item));

        provider.WaitForAssertion(() => Assert.DoesNotContain("panel body", provider.Markup));
        Assert.Same(item, saved);
        // No loading text is left behind once the panel is gone.
        Assert.DoesNotContain("LOADING...", provider.Markup);
    }

    [Fact]
    public void Closing_the_top_panel_brings_back_the_width_of_the_one_below()
    {
        var provider = OpenPanel();
        // The second panel gets 320 pixels at Xs, against the first panel's 100%.
        var narrow = new SlidingPanelOptions
        {
            ViewPortSizes = { [ViewPortSizes.Xs] = new SlidingPanelWidth(320, SizeUnits.Pixels) },
        };
        provider.InvokeAsync(() => Panels.PerformOpen(new SlidingPanelContent(b => b.AddContent(0, "second body"), null) { Options = narrow }));
        provider.WaitForAssertion(() => Assert.Contains("width: 320px;", provider.Find(".wf-mui-drawer").GetAttribute("style")));

        provider.InvokeAsync(Panels.PerformClose);

        // After the close, the first panel's own options decide the width again.
        provider.WaitForAssertion(() => Assert.Contains("width: 100%;", provider.Find(".wf-mui-drawer").GetAttribute("style")));
    }

    /// <summary>
    /// Runs posted work at once and keeps what it throws, as a circuit does with the exception of an
    /// async void handler that was started on it.
    /// </summary>
    private sealed class CatchingContext : SynchronizationContext
    {
        /// <summary>
        /// The last exception caught by Post, or null if none was thrown.
        /// </summary>
        public Exception? Error { get; private set; }

        /// <summary>
        /// Runs the callback at once on the thread that posts it, and stores what it throws instead
        /// of letting it escape.
        /// </summary>
        public override void Post(SendOrPostCallback d, object? state)
        {
            try
            {
                d(state);
            }
            catch (Exception e)
            {
                Error = e;
            }
        }
    }

    [Fact]
    public async Task A_width_that_arrives_after_the_last_panel_closed_is_dropped()
    {
        var provider = OpenPanel();
        // This setup has no result yet, so the width read that the resize starts stays pending.
        var width = JSInterop.Setup<int>("getCurrentWindowWidth");
        var resize = (WindowResizeService)Services.GetRequiredService<IWindowResizeService>();
        var context = new CatchingContext();
        var previous = SynchronizationContext.Current;

        // The context is installed only around ViewPortWidthChanged, so asynchronous work started
        // by that call captures it and later resumes through Post.
        SynchronizationContext.SetSynchronizationContext(context);
        resize.ViewPortWidthChanged(700);
        SynchronizationContext.SetSynchronizationContext(previous);
        // The last panel closes while the width read is still pending.
        await provider.InvokeAsync(Panels.PerformClose);
        // Completing the read now resumes the captured work through CatchingContext.Post with no
        // panel left. Error staying null shows that the late width is dropped without an
        // exception.
        width.SetResult(700);

        Assert.Null(context.Error);
        Assert.DoesNotContain("panel body", provider.Markup);
    }

    [Fact]
    public void SideMenu_keeps_its_width_variable_beside_an_apps_Style()
    {
        var cut = Render<SideMenu>(p => p.Add(x => x.Style, "top:70px"));

        // With no Width given, the menu's own width variable of 150px comes first and the app's
        // Style follows it.
        Assert.Equal("--menu-width:150px; top:70px", cut.Find("[style]").GetAttribute("style")!.Trim());
    }

    [Fact]
    public void SideMenu_in_a_Container_is_closed_at_phone_width_and_offsets_it_by_what_it_shows()
    {
        // At a window of 500, the menu starts closed.
        JSInterop.Setup<int>("getCurrentWindowWidth").SetResult(500);
        RenderFragment menu = b =>
        {
            b.OpenComponent<SideMenu>(0);
            // Width is set by parameter name. The 200 shows up in the padding once the menu opens.
            b.AddComponentParameter(1, "Width", 200);
            b.CloseComponent();
        };

        var cut = Render<Container>(p => p.Add(x => x.ChildContent, menu));

        // While closed, the menu shows only 48px, and the container pads by that amount.
        cut.WaitForAssertion(() => Assert.Contains("padding-inline-start: 48px;", cut.Find(".wf-mui-layout-container").GetAttribute("style")));
        Assert.Contains("wf-mui-side-menu-closed", cut.Find(".wf-mui-side-menu").ClassName);
        // The container keeps its lg class even at a window width of 500.
        Assert.Contains("wf-mui-layout-container-lg", cut.Find(".wf-mui-layout-container").ClassName);

        // Opening through the toggler makes the container pad by the full Width of 200.
        cut.Find(".wf-mui-side-menu-toggler button").Click();
        cut.WaitForAssertion(() => Assert.Contains("padding-inline-start: 200px;", cut.Find(".wf-mui-layout-container").GetAttribute("style")));
    }

    [Fact]
    public void SideMenu_in_a_FluidContainer_toggles_and_follows_the_window_width()
    {
        // At 1280 the menu starts open at its 150px width.
        JSInterop.Setup<int>("getCurrentWindowWidth").SetResult(1280);
        var cut = Render<FluidContainer>(p => p.Add(x => x.ChildContent, b =>
        {
            b.OpenComponent<SideMenu>(0);
            b.CloseComponent();
        }));
        cut.WaitForAssertion(() => Assert.Contains("padding-inline-start: 150px;", cut.Find(".wf-mui-layout-container-fluid").GetAttribute("style")));
        Assert.DoesNotContain("closed", cut.Find(".wf-mui-side-menu").ClassName);

        // A manual toggle closes the menu.
        cut.Find(".wf-mui-side-menu-toggler button").Click();
        Assert.Contains("wf-mui-side-menu-closed", cut.Find(".wf-mui-side-menu").ClassName);

        var resize = (WindowResizeService)Services.GetRequiredService<IWindowResizeService>();
        // A width of 1000 pushed from JS opens the menu again despite the earlier toggle, and 420
        // closes it.
        cut.InvokeAsync(() => resize.ViewPortWidthChanged(1000));
        cut.WaitForAssertion(() => Assert.DoesNotContain("closed", cut.Find(".wf-mui-side-menu").ClassName));
        cut.InvokeAsync(() => resize.ViewPortWidthChanged(420));
        cut.WaitForAssertion(() => Assert.Contains("wf-mui-side-menu-closed", cut.Find(".wf-mui-side-menu").ClassName));
    }
}
