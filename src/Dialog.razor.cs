/*
 * Renders a modal dialog made of a backdrop and, beside it, a scroll body holding the surface. The
 * surface has an optional title, the required content and optional actions. Per-instance ids tie
 * the surface to its title and content through ARIA attributes. The same ids identify the surface
 * to the focus trap service, which is set up after the first render and released on disposal.
 * Backdrop clicks and the Escape key close the cascaded DialogReference when the matching flag
 * allows it and a reference is present.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;

namespace SELVILOR.MuiBlazor;

public class Dialog : MuiComponentsBase, IAsyncDisposable
{
    [Inject] private IFocusTrapService FocusTrapService { get; set; } = default!;
    /// <summary>
    /// Set when rendered inside DialogProvider's cascading value. When it is null, backdrop and
    /// Escape handling do nothing.
    /// </summary>
    [CascadingParameter] public DialogReference? DialogReference { get; set; }

    [Parameter] [EditorRequired] public required RenderFragment DialogContent { get; set; }
    [Parameter] public RenderFragment? DialogTitle { get; set; }
    [Parameter] public RenderFragment? DialogActions { get; set; }

    [Parameter] public bool ReturnFocusOnClose { get; set; } = true;
    [Parameter] public bool DismissOnBackdropClick { get; set; } = true;
    [Parameter] public bool DismissOnEscapeKey { get; set; } = true;

    /// <summary>
    /// A new Guid per instance keeps ids unique when several dialogs are open at once, so aria
    /// references and the focus trap target the right surface.
    /// </summary>
    private readonly string _dialogId = $"wf-mui-dialog-{Guid.NewGuid()}";
    private readonly string _dialogTitleId = $"wf-mui-dialog-title-{Guid.NewGuid()}";
    private readonly string _dialogContentId = $"wf-mui-dialog-content-{Guid.NewGuid()}";

    private string SurfaceClassName =>
        ClassBuilder.Create("wf-mui-dialog wf-mui-dialog-surface")
            .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
            .Build();

    private string SurfaceStyle =>
        StyleBuilder.Create()
            .AddStyle(Style, !string.IsNullOrWhiteSpace(Style))
            .Build();

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // The element with _dialogId exists in the DOM only after the first render, so the trap is
        // initialized here, once. The same id is passed for both id arguments.
        if (firstRender)
        {
            await FocusTrapService.InitializeAsync(_dialogId, _dialogId, ReturnFocusOnClose);
        }

        await base.OnAfterRenderAsync(firstRender);
    }

    private Task HandleBackdropClick()
    {
        if (!DismissOnBackdropClick || DialogReference is null)
        {
            return Task.CompletedTask;
        }

        // Closing with no argument completes the reference's result with null.
        DialogReference.Close();
        return Task.CompletedTask;
    }

    private Task HandleKeyDownAsync(KeyboardEventArgs args)
    {
        // Key must equal "Escape" exactly. Any other key passes through untouched.
        if (!DismissOnEscapeKey ||  DialogReference is null || args.Key != "Escape")
        {
            return Task.CompletedTask;
        }

        DialogReference.Close();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Releases the trap for this dialog id so focus handling does not outlive the component. A
    /// lost circuit has taken the page's trap with it.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        try
        {
            await FocusTrapService.DisposeAsync(_dialogId);
        }
        catch (JSDisconnectedException)
        {
        }
    }


    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "wf-mui-dialog-host");
        __builder.OpenElement(2, "div");
        // The backdrop is a sibling of the scroll body, not its ancestor, so clicks on the surface
        // never bubble to this handler.
        __builder.AddAttribute(3, "class", "wf-mui-dialog-backdrop");
        __builder.AddAttribute(4, "aria-hidden", "true");
        __builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>((object)this, new System.Func<Task>(HandleBackdropClick)));
        __builder.CloseElement();
        __builder.AddMarkupContent(6, "\n    ");
        __builder.OpenElement(7, "div");
        __builder.AddAttribute(8, "class", "wf-mui-dialog-scroll-body");
        __builder.OpenElement(9, "div");
        __builder.AddMultipleAttributes(10, UserAttributes);
        __builder.AddAttribute(11, "class", SurfaceClassName);
        __builder.AddAttribute(12, "style", SurfaceStyle);
        __builder.AddAttribute(13, "id", _dialogId);
        __builder.AddAttribute(14, "role", "dialog");
        __builder.AddAttribute(15, "aria-modal", "true");
        // aria-labelledby points at the title element only when one is rendered. A null value
        // leaves the attribute out.
        __builder.AddAttribute(16, "aria-labelledby", DialogTitle is null ? null : _dialogTitleId);
        __builder.AddAttribute(17, "aria-describedby", _dialogContentId);
        // tabindex -1 lets the surface take focus from script without entering the Tab order, so
        // its keydown handler can receive Escape.
        __builder.AddAttribute(18, "tabindex", "-1");
        __builder.AddAttribute(19, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>((object)this, new System.Func<KeyboardEventArgs, Task>(HandleKeyDownAsync)));
        if (DialogTitle is not null)
        {
            __builder.OpenElement(20, "div");
            __builder.AddAttribute(21, "class", "wf-mui-dialog-title");
            __builder.AddAttribute(22, "id", _dialogTitleId);
            __builder.AddContent(23, DialogTitle);
            __builder.CloseElement();
        }
        __builder.OpenElement(24, "div");
        __builder.AddAttribute(25, "class", "wf-mui-dialog-content");
        __builder.AddAttribute(26, "id", _dialogContentId);
        __builder.AddContent(27, DialogContent);
        __builder.CloseElement();
        if (DialogActions is not null)
        {
            __builder.OpenElement(28, "div");
            __builder.AddAttribute(29, "class", "wf-mui-dialog-actions");
            __builder.AddContent(30, DialogActions);
            __builder.CloseElement();
        }
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
