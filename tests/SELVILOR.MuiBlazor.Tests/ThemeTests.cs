/*
 * Tests theme behaviour with bUnit against a context whose theme sets only a dark primary colour.
 * Theme CSS variables are read from the markup of a HeadOutlet rendered before the manager. JS
 * interop is mocked: "darkModeChange" supplies the system's starting preference, and
 * "registerWatcher" receives a handle to the manager.
 */
using Bunit;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Xunit;

namespace SELVILOR.MuiBlazor.Tests;

public class ThemeTests() : MuiTestContext(new MuiTheme { Dark = new DarkMode { Primary = new ColorCode("#112233") } })
{
    // Colours are written as eight-digit hex with an ff alpha, so the dark value is the
    // constructor's "#112233" plus ff.
    private const string LightPrimary = "--wf-mui-primary: #1976d2ff;";
    private const string DarkPrimary = "--wf-mui-primary: #112233ff;";

    [Fact]
    public void A_field_without_a_variant_takes_the_default_underlined_variant()
    {
        var cut = Render<TextField<string>>();

        Assert.Contains("wf-mui-field-underlined", cut.Find("div").ClassName);
    }

    [Fact]
    public void ThemeManager_writes_the_light_palette_and_switches_when_the_system_prefers_dark()
    {
        var head = Render<HeadOutlet>();
        var changed = new List<bool>();
        // Returning false makes the starting preference light.
        JSInterop.Setup<bool>("darkModeChange").SetResult(false);
        var cut = Render<ThemeManager>(p => p.Add(x => x.IsDarkModeChanged, v => changed.Add(v)));
        head.WaitForAssertion(() => Assert.Contains(LightPrimary, head.Markup));
        Assert.Contains("--wf-mui-z-index-drawer: 1300;", head.Markup);
        Assert.Contains("--wf-mui-drawer-width-end: 250px;", head.Markup);
        JSInterop.VerifyInvoke("registerWatcher");

        // Stands in for the JS watcher reporting a dark preference, run through InvokeAsync so it
        // executes on the renderer's dispatcher.
        cut.InvokeAsync(() => cut.Instance.PreferenceChanged(true));

        head.WaitForAssertion(() => Assert.Contains(DarkPrimary, head.Markup));
        // A single true entry shows that the light start did not raise IsDarkModeChanged.
        Assert.Equal([true], changed);
        Assert.True(Services.GetRequiredService<MuiTheme>().IsDarkMode);
    }

    [Fact]
    public void ThemeManager_starts_dark_when_the_system_prefers_dark()
    {
        var head = Render<HeadOutlet>();
        JSInterop.Setup<bool>("darkModeChange").SetResult(true);
        var changed = false;

        Render<ThemeManager>(p => p.Add(x => x.IsDarkModeChanged, v => changed = v));

        head.WaitForAssertion(() => Assert.Contains(DarkPrimary, head.Markup));
        Assert.True(changed);
        Assert.True(Services.GetRequiredService<MuiTheme>().IsDarkMode);
    }

    [Fact]
    public async Task ThemeManager_removes_the_watcher_before_its_handle_and_outlives_a_lost_circuit()
    {
        var manager = Render<ThemeManager>().Instance;
        var handle = (DotNetObjectReference<ThemeManager>)JSInterop.VerifyInvoke("registerWatcher").Arguments[0]!;
        var removal = JSInterop.SetupVoid("disposeWatcher");

        // Disposal is started but not awaited, so the handle can be checked while "disposeWatcher"
        // is still pending.
        var disposal = DisposeComponentsAsync();
        Assert.Same(manager, handle.Value);
        // A lost circuit during removal must not reach the renderer as an unhandled exception, and
        // the handle must still end up disposed.
        removal.SetException(new JSDisconnectedException("The circuit is gone."));
        await disposal;

        Assert.Throws<ObjectDisposedException>(() => handle.Value);
        Assert.False(Renderer.UnhandledException.IsCompleted);
    }

    [Fact]
    public void BindCustomTheme_makes_the_apps_theme_type_injectable()
    {
        Services.BindCustomTheme<CustomTheme>();

        Assert.NotNull(Services.GetRequiredService<CustomTheme>());
    }

    private sealed class CustomTheme;
}
