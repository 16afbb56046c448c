/*
 * Tests for popovers: content shown through PopoverProvider, parameter updates, disposal, the
 * checks for a missing or duplicate provider, and the service's monitoring that drops holders no
 * provider renders. Each test renders its own provider when it needs one and reads state through
 * IPopoverService.ActivePopovers.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace SELVILOR.MuiBlazor.Tests;

public class PopoverTests : MuiTestContext
{
    private static RenderFragment Text(string text) => b => b.AddContent(0, text);

    [Fact]
    public void DatePicker_calendar_shows_in_the_provider_and_a_day_click_selects_and_hides_it()
    {
        var provider = Render<PopoverProvider>();
        DateOnly? value = null;
        var cut = Render<DatePicker>(p => p
            .Add(x => x.Value, new DateOnly(2024, 5, 10))
            .Add(x => x.ValueChanged, v => value = v));
        // The calendar is absent until its button is clicked.
        Assert.Empty(provider.FindAll(".datepicker-container"));

        cut.Find("button[aria-label='Open date picker']").Click();
        provider.WaitForAssertion(() => Assert.NotEmpty(provider.FindAll(".datepicker-days button")));
        Assert.Contains("wf-mui-popover-open", provider.Find("[id^=popovercontent-]").ClassName);

        // Day buttons are counted from 1, so index 19 is May 20. Picking it sets the value and
        // closes the calendar.
        provider.FindAll(".datepicker-days button")[19].Click();

        Assert.Equal(new DateOnly(2024, 5, 20), value);
        provider.WaitForAssertion(() => Assert.Empty(provider.FindAll(".datepicker-container")));
    }

    [Fact]
    public async Task A_changed_parameter_shows_in_the_holder_and_disposal_removes_it()
    {
        var provider = Render<PopoverProvider>();
        var cut = Render<Popover>(p => p.Add(x => x.Open, true).Add(x => x.ChildContent, Text("first")));
        provider.WaitForAssertion(() => Assert.Contains("first", provider.Markup));

        // Changing ChildContent and Class on the popover has to show in the provider's rendered
        // copy.
        cut.Render(p => p.Add(x => x.ChildContent, Text("second")).Add(x => x.Class, "mine"));
        provider.WaitForAssertion(() => Assert.Contains("second", provider.Markup));
        Assert.Contains("mine", provider.Find("[id^=popovercontent-]").ClassName);

        // Disposing the components leaves the service with no active popovers.
        await DisposeComponentsAsync();
        Assert.Empty(Services.GetRequiredService<IPopoverService>().ActivePopovers);
    }

    [Fact]
    public void A_popover_without_a_provider_throws()
    {
        // Rendering a popover with no provider throws, and the message names PopoverProvider.
        var error = Assert.Throws<InvalidOperationException>(() => Render<Popover>());
        Assert.Contains("PopoverProvider", error.Message);
    }

    [Fact]
    public void A_second_provider_throws_unless_duplicates_are_allowed()
    {
        Render<PopoverProvider>();
        Assert.Throws<InvalidOperationException>(() => Render<PopoverProvider>());

        // With ThrowOnDuplicateProvider off, the second provider renders empty markup instead of
        // throwing.
        Services.GetRequiredService<IPopoverService>().PopoverOptions.ThrowOnDuplicateProvider = false;
        var second = Render<PopoverProvider>();
        Assert.Empty(second.Markup);
    }

    [Fact]
    public async Task A_holder_no_provider_renders_is_dropped_after_MaxResponseTime()
    {
        Services.Configure<PopoverOptions>(o =>
        {
            // The provider check is turned off so that a popover can render without one, and the
            // times are short so the drop happens quickly.
            o.CheckForPopoverProvider = false;
            o.MaxResponseTime = TimeSpan.FromMilliseconds(50);
            o.MonitoringInterval = TimeSpan.FromMilliseconds(20);
        });
        var service = Services.GetRequiredService<IPopoverService>();
        Render<Popover>();
        var holder = Assert.Single(service.ActivePopovers);

        // Polls every 20 ms, for up to 100 rounds (about two seconds), until the holder is gone.
        for (var i = 0; i < 100 && service.ActivePopovers.Any(); i++)
        {
            await Task.Delay(20);
        }

        Assert.Empty(service.ActivePopovers);
        // The dropped holder is marked detached.
        Assert.True(holder.IsDetached);
    }
}
