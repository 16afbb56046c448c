/*
 * Covers the non-visual helpers: class and style builders, ColorCode parsing, range and unit
 * extensions, error-tolerant JS interop calls, the subscription gatekeeper, sliding panel width
 * options, and theme CSS generation. Each test calls the helper directly and compares its output
 * with literal strings or values.
 */
using System.Globalization;
using Bunit;
using Microsoft.JSInterop;
using Xunit;

namespace SELVILOR.MuiBlazor.Tests;

public class HelperTests : MuiTestContext
{
    [Fact]
    public void ClassBuilder_and_StyleBuilder_add_only_what_their_conditions_allow()
    {
        // A false condition skips its class or style. A base class of only whitespace builds to an
        // empty string. A style with a single argument is added as written.
        Assert.Equal("a c", ClassBuilder.Create("a").AddClass("b", false).AddClass("c").Build());
        Assert.Equal(string.Empty, ClassBuilder.Create("  ").Build());
        Assert.Equal("color: red; top: 0; raw",
            StyleBuilder.Create().AddStyle("color", "red").AddStyle("left", "1px", false).AddStyle("top", "0").AddStyle("raw").Build());
    }

    [Fact]
    public void ColorCode_reads_short_and_long_hex_forms_and_rejects_bad_ones()
    {
        // Three hex digits expand to six and get alpha ff, four digits include alpha, and eight
        // are kept. Channel values 300 and -5 are clamped to 255 and 0. Five digits throw
        // ArgumentException, and non-hex characters throw FormatException.
        Assert.Equal("#aabbccff", new ColorCode("#abc").HexValue);
        Assert.Equal("#aabbccdd", new ColorCode("abcd").HexValue);
        Assert.Equal("#12345678", new ColorCode("#12345678").HexValue);
        Assert.Equal("#ff0000ff", new ColorCode(300, -5, 0, 255).HexValue);
        Assert.Throws<ArgumentException>(() => new ColorCode("#12345"));
        Assert.Throws<FormatException>(() => new ColorCode("#ggg"));
    }

    [Fact]
    public void KeepInRange_and_SizeUnits_format_and_clamp()
    {
        // 15 is clamped to 10, -2.5 comes out as 0, and 999 becomes byte 255. A null int gives an
        // empty string from ToPx.
        Assert.Equal(10, 15.EnsureRange(0, 10));
        Assert.Equal(0d, (-2.5).EnsureRange(4));
        Assert.Equal((byte)255, 999.EnsureRangeToByte());
        Assert.Equal("12px", 12.ToPx());
        Assert.Equal(string.Empty, ((int?)null).ToPx());
        Assert.Equal("3rem", 3.ToRem());
        Assert.Equal("250ms", 250d.ToMs());
        Assert.Equal("50%", new SlidingPanelWidth(50, SizeUnits.Percent).ToString());
    }

    /// <summary>
    /// A JSException turns into false: the typed call returns false with the fallback -1, and the
    /// void call returns false. A working call returns true with its result.
    /// </summary>
    [Fact]
    public async Task IJSRuntimeExtensions_turn_script_errors_into_a_false_flag()
    {
        JSInterop.Setup<int>("broken").SetException(new JSException("boom"));
        JSInterop.SetupVoid("brokenVoid").SetException(new JSException("boom"));
        JSInterop.Setup<int>("works").SetResult(7);
        var js = Services.GetService(typeof(IJSRuntime)) as IJSRuntime;

        Assert.Equal((false, -1), await js!.InvokeAsyncWithErrorHandling(-1, "broken", CancellationToken.None));
        Assert.Equal((true, 7), await js.InvokeAsyncWithErrorHandling<int>("works", CancellationToken.None));
        Assert.False(await js.InvokeVoidAsyncWithErrorHandling("brokenVoid", CancellationToken.None));
    }

    /// <summary>
    /// While first is subscribed to Close, adding second throws. Once first is removed, second is
    /// accepted. StopLoading is tracked separately, so two subscribers remain.
    /// </summary>
    [Fact]
    public void GateKeeper_allows_one_subscription_per_event_and_namespace()
    {
        var service = new SlidingPanelService();
        EventHandler first = (_, _) => { };
        EventHandler second = (_, _) => { };

        service.Close += first;
        Assert.Throws<InvalidOperationException>(() => service.Close += second);
        service.Close -= first;
        service.Close += second;
        service.StopLoading += first;

        Assert.Equal(2, service.GateKeeper.Subscribers.Count);
    }

    /// <summary>
    /// 375 maps to the phone entry and 500 to the Xs entry. 1200 matches neither entry that was
    /// set, and its result formats as 400px.
    /// </summary>
    [Fact]
    public void SlidingPanelOptions_take_the_first_range_that_holds_the_width()
    {
        var phone = new SlidingPanelWidth(100, SizeUnits.Percent);
        var small = new SlidingPanelWidth(80, SizeUnits.Percent);
        var options = new SlidingPanelOptions
        {
            ViewPortSizes = { [ViewPortSizes.PortraitPhone] = phone, [ViewPortSizes.Xs] = small },
        };

        Assert.Same(phone, options.GetOption(375));
        Assert.Same(small, options.GetOption(500));
        Assert.Equal("400px", options.GetOption(1200).ToString());
    }

    /// <summary>
    /// de-DE writes decimals with a comma, so 1.25 and 62.5 prove the output uses the invariant
    /// culture. The culture is restored in finally so later code on the thread is unaffected.
    /// </summary>
    [Fact]
    public void ThemeStyleBuilder_and_SizeUnits_write_numbers_in_the_invariant_culture_and_only_set_typography()
    {
        var previous = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            var theme = new MuiTheme { Typography = new Typography { H1 = new H1 { LineHeight = 1.25m, FontFamily = ["Roboto", "sans-serif"] } } };

            var css = ThemeStyleBuilder.BuildCss(theme, false);

            Assert.Contains("--wf-mui-typography-h1-line-height: 1.25;", css);
            Assert.Contains("--wf-mui-typography-h1-font-family: Roboto, sans-serif;", css);
            // Only H1 was set, so no h2 variables appear. The button text transform and the app
            // bar height are still written.
            Assert.DoesNotContain("--wf-mui-typography-h2-", css);
            Assert.Contains("--wf-mui-typography-button-text-transform: uppercase;", css);
            Assert.Contains("--wf-mui-app-bar-height: 0px;", css);
            Assert.StartsWith(":root {", css);
            Assert.Equal("62.5ms", 62.5d.ToMs());
        }
        finally
        {
            CultureInfo.CurrentCulture = previous;
        }
    }
}
