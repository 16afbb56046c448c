using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SELVILOR.MuiBlazor;

/// <summary>
///     A loading indicator informs the users about the status of ongoing processes, such as loading an application or submitting a form.
/// </summary>
public class LoadingIndicator : MuiComponentsBase
{
    /// <summary>
    ///     Aria label to add for when loading indicator is visible. Use AriaLabel to define for when it is not visible.
    ///     <para><b>Note:</b> Required parameter.</para>
    /// </summary>
    [Parameter]
    public string Label { get; set; } = "Loading";
    
    /// <summary>
    ///     When Contained the height changes to 240px and width stretches to fit the parent container.
    /// </summary>
    [Parameter]
    public bool Contained { get; set; }

    private string ClassName => ClassBuilder.Create("wf-mui-loading-indicator")
        .AddClass("wf-mui-loading-indicator-contained", Contained)
        .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
        .Build();

    /// <summary>
    /// This runs on every parameter set. A Label set to null, empty or whitespace throws, even
    /// though the default is "Loading".
    /// </summary>
    protected override void OnParametersSet()
    {
        if (string.IsNullOrWhiteSpace(Label))
        {
            throw new ArgumentException("A loading indicator requires a label.", nameof(Label));
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        // User attributes go first, so the class, style, role and aria-label written after them
        // take precedence over same-named entries.
        __builder.AddMultipleAttributes(1, UserAttributes);
        __builder.AddAttribute(2, "class", ClassName);
        __builder.AddAttribute(3, "style", Style);
        __builder.AddAttribute(4, "role", "progressbar");
        __builder.AddAttribute(5, "aria-label", Label);
        // The shape is decorative and hidden from assistive technology. The aria-label carries the
        // meaning.
        __builder.AddMarkupContent(6, "<span class=\"wf-mui-loading-indicator-shape\" aria-hidden=\"true\"></span>");
        __builder.CloseElement();
    }
}
