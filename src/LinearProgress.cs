/*
 * Renders a horizontal progress bar: an outer progressbar element with ARIA range values, a track,
 * and a bar whose inline width is the clamped percentage. In indeterminate mode the bar gets no
 * inline width and aria-valuenow is dropped.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Globalization;

namespace SELVILOR.MuiBlazor;

public class LinearProgress : MuiComponentsBase
{
    [Parameter] public double Value { get; set; }
    [Parameter] public bool Indeterminate { get; set; }
    [Parameter] public string? AriaLabel { get; set; }

    /// <summary>
    /// NaN is mapped to 0 before clamping, since Math.Clamp returns NaN unchanged. Invariant
    /// culture keeps a point separator, so 37.5 gives "37.5" in every locale.
    /// </summary>
    private string ValueText => (double.IsNaN(Value) ? 0 : Math.Clamp(Value, 0, 100))
        .ToString(CultureInfo.InvariantCulture);

    /// <summary>
    /// For example, Value 37.5 yields "width:37.5%" and Value 150 yields "width:100%".
    /// </summary>
    private string? BarStyle => Indeterminate ? null : $"width:{ValueText}%";

    private string ClassName =>
        ClassBuilder.Create("wf-mui-linear-progress")
            .AddClass("wf-mui-linear-progress-indeterminate", Indeterminate)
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
        __builder.OpenElement(9, "span");
        __builder.AddAttribute(10, "class", "wf-mui-linear-progress-track");
        __builder.AddAttribute(11, "aria-hidden", "true");
        __builder.OpenElement(12, "span");
        __builder.AddAttribute(13, "class", "wf-mui-linear-progress-bar");
        __builder.AddAttribute(14, "style", BarStyle);
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
