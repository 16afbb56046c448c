/*
 * Tests the snackbar service together with a SnackbarProvider under different
 * SnackbarConfiguration values. Add puts a message on ShownSnackbars and the provider renders it.
 * The tests check the severity and variant classes, the close button, timeouts, click callbacks,
 * the display limit, duplicates, ordering, Clear and clearing on navigation. Each test adds its
 * configuration to Services before the provider is rendered. A DisplayTimeout of 0 keeps a
 * snackbar shown until something else removes it.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace SELVILOR.MuiBlazor.Tests;

public class SnackbarTests : MuiTestContext
{
    private ISnackbarService Snackbars => Services.GetRequiredService<ISnackbarService>();

    /// <summary>
    /// The configuration is registered first and the provider rendered after, so the provider is
    /// built with that configuration.
    /// </summary>
    private IRenderedComponent<SnackbarProvider> Provider(SnackbarConfiguration configuration)
    {
        Services.AddScoped(_ => configuration);
        return Render<SnackbarProvider>();
    }

    [Fact]
    public void Add_shows_the_message_and_its_close_button_removes_it()
    {
        // A timeout of 0 keeps the snackbar from leaving by itself, so only the close button can
        // remove it.
        var provider = Provider(new SnackbarConfiguration { DisplayTimeout = 0 });

        provider.InvokeAsync(() => Snackbars.Add("Saved", Severity.Error, Variants.Outlined));

        provider.WaitForAssertion(() => Assert.Contains("Saved", provider.Markup));
        var snackbar = provider.Find(".wf-mui-snackbar");
        Assert.Contains("wf-mui-snackbar-error", snackbar.ClassName);
        Assert.Contains("wf-mui-snackbar-outlined", snackbar.ClassName);
        // The first div carries the location class, top-left here, with no location set in the
        // configuration.
        Assert.Contains("wf-mui-snackbar-location-top-left", provider.Find("div").ClassName);

        provider.Find("button[aria-label=Close]").Click();
        // Up to two seconds is allowed for the removal to show in the markup.
        provider.WaitForAssertion(() => Assert.Empty(provider.FindAll(".wf-mui-snackbar")), TimeSpan.FromSeconds(2));
    }

    [Fact]
    public void ShowCloseIcon_false_leaves_the_close_button_out()
    {
        var provider = Provider(new SnackbarConfiguration { DisplayTimeout = 0, ShowCloseIcon = false });

        provider.InvokeAsync(() => Snackbars.Add("Saved"));

        provider.WaitForAssertion(() => Assert.Contains("Saved", provider.Markup));
        Assert.Empty(provider.FindAll("button[aria-label=Close]"));
    }

    [Fact]
    public void A_short_timeout_removes_a_snackbar()
    {
        // A nonzero timeout removes the snackbar from ShownSnackbars within the two-second wait.
        var provider = Provider(new SnackbarConfiguration { DisplayTimeout = 50 });

        provider.InvokeAsync(() => Snackbars.Add("Gone soon"));

        provider.WaitForAssertion(() => Assert.Empty(Snackbars.ShownSnackbars), TimeSpan.FromSeconds(2));
    }

    [Fact]
    public async Task A_zero_timeout_keeps_the_snackbar_and_a_click_runs_the_callback()
    {
        var provider = Provider(new SnackbarConfiguration { DisplayTimeout = 0 });
        var clicked = 0;
        await provider.InvokeAsync(() => Snackbars.Add("Undo?", onClick: () => clicked++));

        // The wait gives any timer time to fire. With a timeout of 0, the snackbar is still shown
        // afterwards.
        await Task.Delay(400);
        var snackbar = provider.Find(".wf-mui-snackbar");
        Assert.Contains("wf-mui-snackbar-shown", snackbar.ClassName);
        Assert.Contains("wf-mui-clickable-snackbar", snackbar.ClassName);
        // Passing onClick adds the clickable class. A click then runs the callback once and leaves
        // the snackbar in place.
        snackbar.Click();

        Assert.Equal(1, clicked);
        Assert.Single(Snackbars.ShownSnackbars);
    }

    [Fact]
    public void Clear_MaxDisplayed_PreventDuplicates_NewestOnTop_and_keys_hold()
    {
        var provider = Provider(new SnackbarConfiguration
        {
            DisplayTimeout = 0,
            MaxDisplayedSnackbars = 2,
            PreventDuplicates = true,
        });

        // All five Adds run inside one dispatcher call, before any re-render.
        provider.InvokeAsync(() =>
        {
            Snackbars.Add("one", key: "k1");
            Snackbars.Add("two");
            Snackbars.Add("two");
            Snackbars.Add("again", key: "k1");
            Snackbars.Add("three");
        });

        // Of the five adds, only two and three remain on ShownSnackbars, in the order they were
        // added.
        Assert.Equal(["two", "three"], Snackbars.ShownSnackbars.Select(x => x.Message));
        provider.WaitForAssertion(() => Assert.Equal(2, provider.FindAll(".wf-mui-snackbar").Count));
        // In the markup, three, the newer one, appears before two, as the ordinal positions show.
        Assert.True(provider.Markup.IndexOf("three", StringComparison.Ordinal) < provider.Markup.IndexOf("two", StringComparison.Ordinal));

        provider.InvokeAsync(Snackbars.Clear);
        provider.WaitForAssertion(() => Assert.Empty(provider.FindAll(".wf-mui-snackbar")));
    }

    [Fact]
    public void ClearOnNavigation_clears_when_the_location_changes()
    {
        Provider(new SnackbarConfiguration { DisplayTimeout = 0, ClearOnNavigation = true });
        Snackbars.Add("before");

        // Navigating through the NavigationManager alone is enough to empty ShownSnackbars.
        Services.GetRequiredService<NavigationManager>().NavigateTo("/elsewhere");

        Assert.Empty(Snackbars.ShownSnackbars);
    }
}
