/*
 * Draws a ring-shaped progress indicator as an SVG with a static track circle and a bar circle
 * whose dash offset reveals the completed share. Value is clamped to 0–100 and drives both
 * aria-valuenow and the offset. In indeterminate mode the offset is fixed and aria-valuenow is
 * left out.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Globalization;

namespace SELVILOR.MuiBlazor;

public class CircularProgress : MuiComponentsBase
{
    [Parameter] public double Value { get; set; }
    [Parameter] public Size Size { get; set; } = Sizes.Medium;
    [Parameter] public bool Indeterminate { get; set; }
    [Parameter] public string? AriaLabel { get; set; }

    /// <summary>
    /// NaN becomes 0 because Math.Clamp returns NaN unchanged. Infinities clamp to 0 or 100.
    /// </summary>
    private double ClampedValue => double.IsNaN(Value) ? 0 : Math.Clamp(Value, 0, 100);

    /// <summary>
    /// Invariant culture keeps a point as the decimal separator, so 12.5 is written as "12.5" in
    /// every locale.
    /// </summary>
    private string ValueText => ClampedValue.ToString(CultureInfo.InvariantCulture);

    /// <summary>
    /// pathLength 100 makes dash units percentages of the circumference. Value 30 gives offset 70,
    /// leaving 30 units of the stroke drawn. Indeterminate mode uses a fixed 75, which draws a
    /// quarter arc.
    /// </summary>
    private string DashOffset => (Indeterminate ? 75 : 100 - ClampedValue)
        .ToString(CultureInfo.InvariantCulture);

    private string ClassName =>
        ClassBuilder.Create("wf-mui-circular-progress")
            .AddClass($"wf-mui-circular-progress-{Size}")
            .AddClass("wf-mui-circular-progress-indeterminate", Indeterminate)
            .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
            .Build();

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddMultipleAttributes(1, UserAttributes);
        __builder.AddAttribute(2, "class", ClassName);
        __builder.AddAttribute(3, "style", Style);
        __builder.AddAttribute(4, "role", "progressbar");
        __builder.AddAttribute(5, "aria-label", AriaLabel);
        __builder.AddAttribute(6, "aria-valuemin", "0");
        __builder.AddAttribute(7, "aria-valuemax", "100");
        __builder.AddAttribute(8, "aria-valuenow", Indeterminate ? null : ValueText);
        __builder.OpenElement(9, "svg");
        __builder.AddAttribute(10, "viewBox", "0 0 48 48");
        __builder.AddAttribute(11, "aria-hidden", "true");
        __builder.AddAttribute(12, "focusable", "false");
        __builder.AddMarkupContent(13, "<circle class=\"wf-mui-circular-progress-track\" cx=\"24\" cy=\"24\" r=\"20\"></circle>\n        ");
        __builder.OpenElement(14, "circle");
        __builder.AddAttribute(15, "class", "wf-mui-circular-progress-bar");
        __builder.AddAttribute(16, "cx", "24");
        __builder.AddAttribute(17, "cy", "24");
        __builder.AddAttribute(18, "r", "20");
        __builder.AddAttribute(19, "pathLength", "100");
        __builder.AddAttribute(20, "stroke-dasharray", "100");
        __builder.AddAttribute(21, "stroke-dashoffset", DashOffset);
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
