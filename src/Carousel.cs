/*
 * Renders a labelled carousel region with a control bar and a track that holds the child content.
 * The previous and next buttons sit in the control bar. A unique track id, built once per
 * instance, ties the parts together. The track uses it as its element id, both buttons name it in
 * aria-controls, and the click handlers pass it to the JavaScript function wfMuiCarouselScroll
 * with a direction of -1 or 1.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace SELVILOR.MuiBlazor;

public class Carousel : MuiComponentsBase
{
    [Inject]
    private IJSRuntime JsRuntime { get; set; } = default!;

    /// <summary>
    /// Built from a new Guid in "N" format when the instance is created, so separate carousels on
    /// one page get distinct track ids.
    /// </summary>
    private readonly string _trackId = $"wf-mui-carousel-{Guid.NewGuid():N}";

    [Parameter]
    [EditorRequired]
    public string Label { get; set; } = "Carousel";

    [Parameter]
    public string ItemsLabel { get; set; } = "Items";

    [Parameter]
    public string PreviousLabel { get; set; } = "Previous items";

    [Parameter]
    public string NextLabel { get; set; } = "Next items";

    [Parameter]
    public CarouselLayout Layout { get; set; }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    /// <summary>
    /// Uncontained layout adds its own modifier class. A caller's Class is appended only when it is
    /// not blank.
    /// </summary>
    private string ClassName => ClassBuilder.Create("wf-mui-carousel")
        .AddClass("wf-mui-carousel-uncontained", Layout == CarouselLayout.Uncontained)
        .AddClass(Class, !string.IsNullOrWhiteSpace(Class)).Build();

    /// <summary>
    /// Both handlers only forward to JavaScript, and no scroll position is kept in C#.
    /// </summary>
    private Task PreviousAsync() =>
        JsRuntime.InvokeVoidAsync("wfMuiCarouselScroll", _trackId, -1).AsTask();

    private Task NextAsync() =>
        JsRuntime.InvokeVoidAsync("wfMuiCarouselScroll", _trackId, 1).AsTask();

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "section");
        // UserAttributes come before class, style, role and labels, so the component's own values
        // win when a caller passes the same attribute names.
        __builder.AddMultipleAttributes(1, UserAttributes);
        __builder.AddAttribute(2, "class", ClassName);
        __builder.AddAttribute(3, "style", Style);
        __builder.AddAttribute(4, "role", "region");
        __builder.AddAttribute(5, "aria-roledescription", "carousel");
        __builder.AddAttribute(6, "aria-label", Label);
        __builder.OpenElement(7, "div");
        __builder.AddAttribute(8, "class", "wf-mui-carousel-controls");
        __builder.OpenElement(9, "button");
        __builder.AddAttribute(10, "type", "button");
        __builder.AddAttribute(11, "aria-label", PreviousLabel);
        __builder.AddAttribute(12, "aria-controls", _trackId);
        __builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, PreviousAsync));
        __builder.AddMarkupContent(14, "<span aria-hidden=\"true\">←</span>");
        __builder.CloseElement();
        __builder.AddMarkupContent(15, "\n        ");
        __builder.OpenElement(16, "button");
        __builder.AddAttribute(17, "type", "button");
        __builder.AddAttribute(18, "aria-label", NextLabel);
        __builder.AddAttribute(19, "aria-controls", _trackId);
        __builder.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NextAsync));
        __builder.AddMarkupContent(21, "<span aria-hidden=\"true\">→</span>");
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(22, "\n    ");
        __builder.OpenElement(23, "div");
        __builder.AddAttribute(24, "id", _trackId);
        __builder.AddAttribute(25, "class", "wf-mui-carousel-track");
        // tabindex 0 puts the track itself in the tab order, apart from the two buttons.
        __builder.AddAttribute(26, "tabindex", "0");
        __builder.AddAttribute(27, "role", "group");
        __builder.AddAttribute(28, "aria-label", ItemsLabel);
        __builder.AddContent(29, ChildContent);
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
