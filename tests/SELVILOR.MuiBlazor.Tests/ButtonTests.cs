/*
 * Covers Button, SplitButton and the message box opened through IDialogService. Each test renders
 * the component, clicks parts of its markup, and checks the values passed back through callbacks
 * or through the dialog's Result task.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace SELVILOR.MuiBlazor.Tests;

public class ButtonTests : MuiTestContext
{
    /// <summary>
    /// Index 0 stands for OK and expects true. Index 1 stands for Cancel and expects false.
    /// </summary>
    [Theory]
    [InlineData(0, true)]
    [InlineData(1, false)]
    public async Task MessageBox_OK_gives_true_and_Cancel_gives_false(int buttonIndex, bool expected)
    {
        // DialogProvider is rendered first, so the dialog opened via the service appears in its
        // markup. WaitForAssertion waits for that render, which happens asynchronously.
        var provider = Render<DialogProvider>();
        var dialog = await Services.GetRequiredService<IDialogService>().ShowMessageBox("Title", "Sure?", "Yes", "No");
        provider.WaitForAssertion(() => Assert.Contains("Sure?", provider.Markup));

        // The actions render Cancel first, then OK.
        provider.FindAll(".wf-mui-dialog-actions button")[1 - buttonIndex].Click();

        // Result completes only after the click, with the value of the pressed button. The
        // dialog's text then disappears from the provider.
        Assert.Equal(expected, await dialog.Result);
        provider.WaitForAssertion(() => Assert.DoesNotContain("Sure?", provider.Markup));
    }

    /// <summary>
    /// With no Variant set, the button gets the filled class.
    /// </summary>
    [Fact]
    public void Button_renders_its_variant_and_type_and_a_disabled_one_raises_nothing()
    {
        var clicks = 0;
        var cut = Render<Button>(p => p
            .Add(x => x.Type, ButtonType.Submit)
            .Add(x => x.OnClick, () => clicks++)
            .AddChildContent("Go"));
        Assert.Equal("submit", cut.Find("button").GetAttribute("type"));
        Assert.Contains("wf-mui-button-filled", cut.Find("button").ClassName);

        cut.Find("button").Click();
        // The click after this re-render must not count, and the class must now follow the Text
        // variant.
        cut.Render(p => p.Add(x => x.Disabled, true).Add(x => x.Variant, ButtonVariant.Text));
        cut.Find("button").Click();

        Assert.Equal(1, clicks);
        Assert.Contains("wf-mui-button-text", cut.Find("button").ClassName);
    }

    /// <summary>
    /// open starts as null, so Assert.False shows that running the menu action raised
    /// OpenChanged(false).
    /// </summary>
    [Fact]
    public void SplitButton_primary_raises_OnClick_and_a_menu_action_runs_and_asks_to_close()
    {
        var primary = 0;
        var ran = false;
        bool? open = null;
        var cut = Render<SplitButton>(p => p
            .Add(x => x.Open, true)
            .Add(x => x.OpenChanged, v => open = v)
            .Add(x => x.OnClick, () => primary++)
            .Add(x => x.Items, new[] { new ExpressiveAction("Save copy", EventCallback.Factory.Create(this, () => ran = true)) }));
        Assert.Equal("group", cut.Find(".wf-mui-button-group").GetAttribute("role"));

        // The plain button.wf-mui-button selector targets the primary part of the split button.
        cut.Find("button.wf-mui-button").Click();
        cut.Find("[role=menuitem]").Click();

        Assert.Equal(1, primary);
        Assert.True(ran);
        Assert.False(open);
    }
}
