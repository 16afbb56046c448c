/*
 * Checks the services the library registers and the dialog, window-resize and search-view
 * components built on them, with browser calls recorded by bUnit's JSInterop. The dialog tests
 * render a DialogProvider, open dialogs through IDialogService and then wait for the markup,
 * because a dialog may render only after the service call returns. JS calls are verified by name
 * and arguments. Two tests make a pending JS call fail with JSDisconnectedException to show that
 * dialog disposal and listener removal still finish without throwing.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using Xunit;

namespace SELVILOR.MuiBlazor.Tests;

public class ServiceTests : MuiTestContext
{
    /// <summary>
    /// Looked up on each use from the same Services that the rendered components draw on.
    /// </summary>
    private IDialogService Dialogs => Services.GetRequiredService<IDialogService>();

    /// <summary>A dialog an app writes, with backdrop dismissal turned off.</summary>
    private sealed class KeptDialog : ComponentBase
    {
        /// <summary>
        /// The tree is built by hand with sequence numbers 0 to 2 for the Dialog and its
        /// parameters. The content fragment's own builder starts again at 0.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Dialog>(0);
            builder.AddComponentParameter(1, nameof(Dialog.DismissOnBackdropClick), false);
            builder.AddComponentParameter(2, nameof(Dialog.DialogContent), (RenderFragment)(b => b.AddContent(0, "kept open")));
            builder.CloseComponent();
        }
    }

    [Fact]
    public void AddMuiBlazor_and_AddMuiTheme_give_every_service_a_component_injects()
    {
        Type[] services =
        [
            typeof(MuiTheme), typeof(TimeProvider), typeof(SnackbarConfiguration), typeof(IPopoverService),
            typeof(ISlidingPanelService), typeof(IWindowResizeService), typeof(IDialogService),
            typeof(ISnackbarService), typeof(IFocusTrapService),
        ];

        // GetRequiredService throws for any type that is not registered, which fails Assert.All
        // for that entry.
        Assert.All(services, type => Assert.NotNull(Services.GetRequiredService(type)));
    }

    [Fact]
    public async Task MessageBox_close_icon_gives_null_and_the_focus_trap_is_set_up_and_released()
    {
        var provider = Render<DialogProvider>();
        // The awaited handle's Result completes when the dialog closes. The markup can appear
        // later, so the next line waits for it.
        var dialog = await Dialogs.ShowMessageBox("Title", "Message");
        provider.WaitForAssertion(() => Assert.NotEmpty(provider.FindAll("[role=dialog]")));
        var surfaceId = provider.Find("[role=dialog]").Id;
        // initializeFocusTrap received the dialog surface's id twice, followed by true.
        Assert.Equal([surfaceId, surfaceId, true], JSInterop.VerifyInvoke("initializeFocusTrap").Arguments);

        provider.Find("button[aria-label='Close dialog']").Click();

        // Closing by the icon completes Result with null.
        Assert.Null(await dialog.Result);
        provider.WaitForAssertion(() => Assert.Empty(provider.FindAll("[role=dialog]")));
        // Closing disposes the focus trap for that same surface id.
        Assert.Equal([surfaceId], JSInterop.VerifyInvoke("disposeFocusTrap").Arguments);

        // A dialog still open when the circuit is lost goes without an error.
        await Dialogs.ShowMessageBox("Title", "Message");
        provider.WaitForAssertion(() => Assert.NotEmpty(provider.FindAll("[role=dialog]")));
        // This setup holds the disposeFocusTrap call pending, so the test can fail it after
        // DisposeAsync has started.
        var removal = JSInterop.SetupVoid("disposeFocusTrap", _ => true);
        var disposal = provider.FindComponent<Dialog>().Instance.DisposeAsync();
        // The pending call fails with JSDisconnectedException, and awaiting the disposal next must
        // not throw.
        removal.SetException(new JSDisconnectedException("The circuit is gone."));
        await disposal;
    }

    [Fact]
    public async Task A_dialog_closes_on_Escape_and_on_the_backdrop_unless_that_is_turned_off()
    {
        var provider = Render<DialogProvider>();
        var first = await Dialogs.ShowDialog<MessageBox>(MessageBox.CreateMessageBox("T", "first", "Ok", "Cancel"));
        provider.WaitForAssertion(() => Assert.Contains("first", provider.Markup));
        // Enter on the dialog leaves Result incomplete; only Escape closes it.
        provider.Find("[role=dialog]").KeyDown(new KeyboardEventArgs { Key = "Enter" });
        Assert.False(first.Result.IsCompleted);
        provider.Find("[role=dialog]").KeyDown(new KeyboardEventArgs { Key = "Escape" });
        // Escape closes with a null result, as the close icon does.
        Assert.Null(await first.Result);

        var second = await Dialogs.ShowMessageBox("T", "second");
        provider.WaitForAssertion(() => Assert.Contains("second", provider.Markup));
        // A backdrop click closes a dialog that keeps the default dismissal.
        provider.Find(".wf-mui-dialog-backdrop").Click();
        Assert.Null(await second.Result);

        var kept = await Dialogs.ShowDialog<KeptDialog>();
        provider.WaitForAssertion(() => Assert.Contains("kept open", provider.Markup));
        // KeptDialog sets DismissOnBackdropClick to false, so the same click leaves it open with
        // its Result pending.
        provider.Find(".wf-mui-dialog-backdrop").Click();
        Assert.False(kept.Result.IsCompleted);
        Assert.Contains("kept open", provider.Markup);
    }

    [Fact]
    public async Task WindowResizeService_adds_and_removes_the_listener_reads_the_width_and_raises_changes()
    {
        // Every getCurrentWindowWidth call answers 1024.
        JSInterop.Setup<int>("getCurrentWindowWidth").SetResult(1024);
        var service = Services.GetRequiredService<IWindowResizeService>();
        var widths = new List<int>();
        service.OnWindowWidthChange += (_, width) => widths.Add(width);

        service.AddResizeListener();
        // The first argument passed to addResizeListener is kept, so a later line can check that
        // JS is handed a reference to the service itself.
        var reference = JSInterop.VerifyInvoke("addResizeListener").Arguments[0];
        // .Result is safe to read because the setup already completed the JS call with 1024.
        Assert.Equal(1024, service.GetCurrentWindowWidth().Result);
        ((WindowResizeService)service).ViewPortWidthChanged(480);
        // A second component adds the listener too: the first remove leaves it to that one.
        service.AddResizeListener();
        service.RemoveResizeListener();
        JSInterop.VerifyNotInvoke("removeResizeListener");
        // The second remove matches the second add, and only then does JS get
        // removeResizeListener, as checked below.
        service.RemoveResizeListener();

        Assert.IsType<DotNetObjectReference<WindowResizeService>>(reference);
        // Only the 480 pushed from JS reached the event; reading the width through
        // GetCurrentWindowWidth raised nothing.
        Assert.Equal([480], widths);
        JSInterop.VerifyInvoke("removeResizeListener");

        // The last removal after the circuit is lost ends quietly.
        await service.AddResizeListener();
        // The setup is left without a result, so the removal waits on JS until the test fails it.
        var removal = JSInterop.SetupVoid("removeResizeListener");
        var removing = service.RemoveResizeListener();
        removal.SetException(new JSDisconnectedException("The circuit is gone."));
        await removing;
    }

    [Fact]
    public void SearchView_opens_the_native_modal_and_Escape_or_the_close_button_close_it()
    {
        // open stays null until OpenChanged fires, so a later false shows that the event came.
        bool? open = null;
        string? submitted = null;
        var cut = Render<SearchView>(p => p
            .Add(x => x.OpenChanged, v => open = v)
            .Add(x => x.OnSubmit, q => submitted = q));

        cut.Find(".wf-mui-search-view-trigger").Click();
        // The trigger only asks to open through OpenChanged. The test then passes Open=true
        // itself, as a parent binding would.
        Assert.True(open);
        cut.Render(p => p.Add(x => x.Open, true));
        var dialogId = cut.Find("dialog").Id;
        // Opening shows the dialog element as a modal through JS, passing its id.
        cut.WaitForAssertion(() => Assert.Equal([dialogId], JSInterop.VerifyInvoke("wfMuiShowModal").Arguments));

        // Input sets the text, and submitting the form hands that text to OnSubmit.
        cut.Find("input").Input("cats");
        cut.Find("form").Submit();
        Assert.Equal("cats", submitted);

        cut.Find("dialog").KeyDown(new KeyboardEventArgs { Key = "Escape" });
        Assert.False(open);
        // open is reset here so that the close button's own false can be told apart from the one
        // Escape gave.
        open = null;
        cut.Find("button[aria-label='Close search']").Click();
        Assert.False(open);

        cut.Render(p => p.Add(x => x.Open, false));
        // Setting Open to false closes the modal through JS with the id and true.
        cut.WaitForAssertion(() => Assert.Equal([dialogId, true], JSInterop.VerifyInvoke("wfMuiCloseModal").Arguments));
    }
}
