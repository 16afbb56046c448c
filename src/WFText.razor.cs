/*
 * Renders text inside an element chosen by Typo: h1 to h6 for headings, p for the subtitle and
 * body styles, and span for any other value, each with a matching wf-mui-typo class.
 * UserAttributes, Class, Style and the two click flags are applied to that element. When Ref is
 * set, the rendered element is captured and reported through RefChanged.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SELVILOR.MuiBlazor;

public class WFText : MuiComponentsBase
{
    [Parameter]
    public Typo Typo { get; set; }
    [Parameter]
    public RenderFragment? ChildContent { get; set; }
    /// <summary>
    /// True by default; the stop-propagation flag on the click event is its negation.
    /// </summary>
    [Parameter]
    public bool ClickPropagation { get; set; } = true;
    [Parameter]
    public ElementReference? Ref { get; set; }
    [Parameter]
    public EventCallback<ElementReference> RefChanged { get; set; }
    [Parameter]
    public bool PreventDefault { get; set; }
    /// <summary>
    /// Class is added before the Typo class, so Typo.H2 with Class "lead" gives the base class,
    /// "lead", then "wf-mui-typo-h2".
    /// </summary>
    private string ClassName =>
        ClassBuilder.Create("wf-mui-text")
                        .AddClass(Class, when: !string.IsNullOrWhiteSpace(Class))
                        .AddClass(GetTagClass(Typo))
                     .Build();
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        base.BuildRenderTree(builder);
        // Sequence numbers come from a counter, so the content's number is one higher when Ref is
        // set.
        var sequence = 0;
        builder.OpenElement(sequence++, GetTagName(Typo));
        // UserAttributes come first, so the class and style added after them replace entries with
        // the same name.
        builder.AddMultipleAttributes(sequence++, UserAttributes);
        builder.AddAttribute(sequence++, "class", ClassName);
        builder.AddAttribute(sequence++, "style", Style);
        builder.AddEventStopPropagationAttribute(sequence++, "onclick", !ClickPropagation);
        builder.AddEventPreventDefaultAttribute(sequence++, "onclick", PreventDefault);
        // The capture is registered only when Ref already has a value; the callback stores the
        // newly captured reference and passes it to RefChanged.
        if (Ref is not null)
        {
            builder.AddElementReferenceCapture(sequence++, async (capturedRef) =>
            {
                Ref = capturedRef;
                await RefChanged.InvokeAsync(Ref.Value);
            });
        }
        builder.AddContent(sequence, ChildContent);
        builder.CloseElement();
    }

    /// <summary>
    /// The subtitle and body variants share the p tag and differ only by class, and unlisted values
    /// fall back to span.
    /// </summary>
    static string GetTagName(Typo typo) => typo switch
    {
        Typo.H1 => "h1",
        Typo.H2 => "h2",
        Typo.H3 => "h3",
        Typo.H4 => "h4",
        Typo.H5 => "h5",
        Typo.H6 => "h6",
        Typo.Subtitle1 => "p",
        Typo.Subtitle2 => "p",
        Typo.Body1 => "p",
        Typo.Body2 => "p",
        _ => "span"
    };
    /// <summary>
    /// Must stay in step with GetTagName; the fallback class wf-mui-typo-span pairs with the span
    /// fallback.
    /// </summary>
    static string GetTagClass(Typo typo) => typo switch
    {
        Typo.H1 => "wf-mui-typo-h1",
        Typo.H2 => "wf-mui-typo-h2",
        Typo.H3 => "wf-mui-typo-h3",
        Typo.H4 => "wf-mui-typo-h4",
        Typo.H5 => "wf-mui-typo-h5",
        Typo.H6 => "wf-mui-typo-h6",
        Typo.Subtitle1 => "wf-mui-typo-subtitle1",
        Typo.Subtitle2 => "wf-mui-typo-subtitle2",
        Typo.Body1 => "wf-mui-typo-body1",
        Typo.Body2 => "wf-mui-typo-body2",
        _ => "wf-mui-typo-span"
    };

}
