/*
 * Builds a confirmation dialog on top of Dialog, with a title bar and close button, the message as
 * body text, and cancel and confirm buttons. Each button closes the cascaded DialogReference with
 * its own result. A caller awaiting Result gets true for confirm, false for cancel, and null for
 * the close button or any backdrop or Escape dismissal. CreateMessageBox packages the four strings
 * as a RenderFragment that can serve as a dialog's content.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;

namespace SELVILOR.MuiBlazor;

public class MessageBox : MuiComponentsBase
{
    /// <summary>
    /// Cascaded when the box is rendered through DialogProvider. When it is null, every button does
    /// nothing.
    /// </summary>
    [CascadingParameter] public DialogReference? DialogReference { get; set; }

    [Parameter] public required string Title { get; set; } = string.Empty;
    [Parameter] public required string Message { get; set; }
    [Parameter] public required string OkButton { get; set; }
    [Parameter] public required string CancelButton { get; set; }

    /// <summary>
    /// Null separates a dismissal from an explicit answer.
    /// </summary>
    private void OnDismissClicked()
    {
        DialogReference?.Close();
    }

    private void OnYesClicked()
    {
        DialogReference?.Close(true);
    }

    private void OnCancelClicked()
    {
        DialogReference?.Close(false);
    }

    public static RenderFragment CreateMessageBox(string title, string message, string okButtonText, string cancelButtonText)
    {
        // The returned fragment captures the four strings. The component is created and its
        // parameters set only when the fragment is rendered.
        return builder =>
        {
            builder.OpenComponent(0, typeof(MessageBox));
            builder.AddAttribute(1, "Title", title);
            builder.AddAttribute(2, "Message", message);
            builder.AddAttribute(3, "OkButton", okButtonText);
            builder.AddAttribute(4, "CancelButton", cancelButtonText);
            builder.CloseComponent();
        };
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Dialog>(0);
        // This class is added to Dialog's surface class list, so message box styling can target
        // it.
        __builder.AddComponentParameter(1, "Class", "wf-mui-message-box");
        __builder.AddComponentParameter(2, "DialogTitle", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenElement(3, "div");
            __builder2.AddAttribute(4, "class", "wf-mui-message-box-titlebar");
            __builder2.OpenComponent<WFText>(5);
            __builder2.AddComponentParameter(6, "Typo", Typo.H6);
            __builder2.AddComponentParameter(7, "Class", "wf-mui-message-box-title");
            __builder2.AddComponentParameter(8, "ChildContent", (RenderFragment)(__builder3 =>
            {
                __builder3.AddContent(9, Title);
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(10, "\n            ");
            __builder2.OpenComponent<IconButton>(11);
            __builder2.AddComponentParameter(12, "Class", "wf-mui-dialog-close");
            __builder2.AddComponentParameter(13, "MaterialSymbol", MaterialSymbols.Close);
            // This label is a fixed English string, unlike the caller-supplied button texts.
            __builder2.AddComponentParameter(14, "AriaLabel", "Close dialog");
            // Gives the close button no-answer semantics, the same as Dialog's own backdrop and
            // Escape handling.
            __builder2.AddComponentParameter(15, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(OnDismissClicked)));
            __builder2.CloseComponent();
            __builder2.CloseElement();
        }));
        __builder.AddComponentParameter(16, "DialogContent", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenComponent<WFText>(17);
            __builder2.AddComponentParameter(18, "Typo", Typo.Body1);
            __builder2.AddComponentParameter(19, "ChildContent", (RenderFragment)(__builder3 =>
            {
                __builder3.AddContent(20, Message);
            }));
            __builder2.CloseComponent();
        }));
        __builder.AddComponentParameter(21, "DialogActions", (RenderFragment)(__builder2 =>
        {
            __builder2.OpenComponent<Button>(22);
            // The cancel button is outlined and placed before the confirm button, which uses
            // Button's default variant.
            __builder2.AddComponentParameter(23, "Variant", (ButtonVariant?)ButtonVariant.Outlined);
            __builder2.AddComponentParameter(24, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(OnCancelClicked)));
            __builder2.AddComponentParameter(25, "ChildContent", (RenderFragment)(__builder3 =>
            {
                __builder3.AddContent(26, CancelButton);
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(27, "\n        ");
            __builder2.OpenComponent<Button>(28);
            __builder2.AddComponentParameter(29, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(OnYesClicked)));
            __builder2.AddComponentParameter(30, "ChildContent", (RenderFragment)(__builder3 =>
            {
                __builder3.AddContent(31, OkButton);
            }));
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
    }
    
}
