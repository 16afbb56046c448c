/*
 * Renders one list row as an li whose inner layout (optional leading slot, a text column with
 * optional overline, headline and optional supporting text, then an optional trailing slot) is
 * built once as a fragment. That fragment is placed inside a link when Href is non-blank, inside a
 * button when only OnClick is bound, or directly in the li otherwise. OnParametersSet rejects a
 * Lines value outside one to three before rendering, and both interactive forms route clicks
 * through HandleClick so that Disabled suppresses the callback.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor;

public class ListItem : MuiComponentsBase
{
    [Parameter]
    public RenderFragment? ChildContent {
        get;
        set;
    }

    [Parameter]
    public RenderFragment? Overline {
        get;
        set;
    }

    [Parameter]
    public RenderFragment? SupportingContent {
        get;
        set;
    }

    [Parameter]
    public RenderFragment? LeadingContent {
        get;
        set;
    }

    [Parameter]
    public RenderFragment? TrailingContent {
        get;
        set;
    }

    [Parameter]
    public bool Disabled {
        get;
        set;
    }

    [Parameter]
    public string? Href {
        get;
        set;
    }

    [Parameter]
    public string? Target {
        get;
        set;
    }

    [Parameter]
    public EventCallback<MouseEventArgs> OnClick {
        get;
        set;
    }

    /// <summary>
    /// The value is embedded in the class name, so Lines = 2 yields "wf-mui-list-item
    /// wf-mui-list-item-2-line".
    /// </summary>
    [Parameter]
    public int Lines { get; set; } = 1;

    private string ClassName =>
        ClassBuilder.Create($"wf-mui-list-item wf-mui-list-item-{Lines}-line")
            .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
            .AddClass("wf-mui-list-item-disabled", Disabled)
            .Build();

    /// <summary>
    /// Runs after parameters arrive and before the render, so ClassName never builds a class for 0
    /// or 4; an out-of-range value throws instead of rendering.
    /// </summary>
    protected override void OnParametersSet()
    {
        if (Lines < 1 || Lines > 3) {
            throw new System.ArgumentOutOfRangeException(nameof(Lines), "Lines must be between one and three.");
        }
    }

    /// <summary>
    /// Both the link and the button call this. When Disabled, it returns a completed task without
    /// invoking OnClick. With no bound delegate, InvokeAsync has nothing to run and simply
    /// completes.
    /// </summary>
    private Task HandleClick(MouseEventArgs args)
    {
        return Disabled ? Task.CompletedTask : OnClick.InvokeAsync(args);
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // Sequence numbers 0 to 18 belong to this fragment's own builder and are separate from 19
        // to 40 below. Each number must stay fixed for its call site so the renderer's diff keeps
        // matching elements.
        RenderFragment content = __builder2 =>
        {
            __builder2.OpenElement(0, "span");
            __builder2.AddAttribute(1, "class", "wf-mui-list-item-layout");

            if (LeadingContent != null) {
                __builder2.OpenElement(2, "span");
                __builder2.AddAttribute(3, "class", "wf-mui-list-item-leading");
                __builder2.AddContent(4, LeadingContent);
                __builder2.CloseElement();
            }

            __builder2.OpenElement(5, "span");
            __builder2.AddAttribute(6, "class", "wf-mui-list-item-text");

            if (Overline != null) {
                __builder2.OpenElement(7, "span");
                __builder2.AddAttribute(8, "class", "wf-mui-list-item-overline");
                __builder2.AddContent(9, Overline);
                __builder2.CloseElement();
            }

            // The headline span is always emitted, even when ChildContent is null, while the other
            // slots appear only when set.
            __builder2.OpenElement(10, "span");
            __builder2.AddAttribute(11, "class", "wf-mui-list-item-headline");
            __builder2.AddContent(12, ChildContent);
            __builder2.CloseElement();

            if (SupportingContent != null) {
                __builder2.OpenElement(13, "span");
                __builder2.AddAttribute(14, "class", "wf-mui-list-item-supporting");
                __builder2.AddContent(15, SupportingContent);
                __builder2.CloseElement();
            }

            __builder2.CloseElement();

            if (TrailingContent != null) {
                __builder2.OpenElement(16, "span");
                __builder2.AddAttribute(17, "class", "wf-mui-list-item-trailing");
                __builder2.AddContent(18, TrailingContent);
                __builder2.CloseElement();
            }

            __builder2.CloseElement();
        };

        __builder.OpenElement(19, "li");
        __builder.AddMultipleAttributes(20, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, object>>>(UserAttributes));
        __builder.AddAttribute(21, "class", ClassName);
        __builder.AddAttribute(22, "style", Style);
        // A null value makes the renderer omit the attribute, so aria-disabled appears only when
        // Disabled is true.
        __builder.AddAttribute(23, "aria-disabled", Disabled ? "true" : null);

        if (!string.IsNullOrWhiteSpace(Href)) {
            __builder.OpenElement(24, "a");
            __builder.AddAttribute(25, "class", "wf-mui-list-item-action");
            // Dropping href while disabled leaves an anchor that does not navigate; tabindex -1
            // below also removes it from keyboard focus order.
            __builder.AddAttribute(26, "href", Disabled ? null : Href);
            __builder.AddAttribute(27, "target", Target);
            // The comparison is exact and case-sensitive, so only "_blank" adds the rel values.
            __builder.AddAttribute(28, "rel", Target == "_blank" ? "noopener noreferrer" : null);
            __builder.AddAttribute(29, "aria-disabled", Disabled ? "true" : null);
            __builder.AddAttribute(30, "tabindex", Disabled ? "-1" : null);
            __builder.AddAttribute(31, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, HandleClick));
            // Blocks the browser's default navigation only while Disabled is true.
            __builder.AddEventPreventDefaultAttribute(32, "onclick", Disabled);
            __builder.AddContent(33, content);
            __builder.CloseElement();
        } else if (OnClick.HasDelegate) {
            __builder.OpenElement(34, "button");
            __builder.AddAttribute(35, "class", "wf-mui-list-item-action");
            // type="button" keeps the element from submitting an enclosing form; a false disabled
            // value is left out of the markup.
            __builder.AddAttribute(36, "type", "button");
            __builder.AddAttribute(37, "disabled", Disabled);
            __builder.AddAttribute(38, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MouseEventArgs>(this, HandleClick));
            __builder.AddContent(39, content);
            __builder.CloseElement();
        } else {
            __builder.AddContent(40, content);
        }

        __builder.CloseElement();
    }
}
