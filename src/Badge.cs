/*
 * Wraps child content in a span and, when visible, adds a small indicator showing either a dot or
 * a count capped at Max. The visible text is hidden from assistive technology. The indicator's
 * status role carries the full count, or AccessibleText, as its label.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Globalization;

namespace SELVILOR.MuiBlazor;

public class Badge : MuiComponentsBase
{
    [Parameter] public RenderFragment? ChildContent { get; set; }
    [Parameter] public bool Dot { get; set; }
    [Parameter] public int Count { get; set; }
    [Parameter] public bool ShowZero { get; set; }
    [Parameter] public bool Hidden { get; set; }
    [Parameter] public int Max { get; set; } = 99;
    [Parameter] public string? AccessibleText { get; set; }

    /// <summary>
    /// Hidden overrides everything. A dot shows without a count. Otherwise a zero or negative Count
    /// shows only when ShowZero is set.
    /// </summary>
    private bool Visible => !Hidden && (Dot || Count > 0 || ShowZero);

    private int NormalizedCount => Math.Max(0, Count);

    private string DisplayText
    {
        get
        {
            if (Dot)
            {
                return string.Empty;
            }

            // Negative Count and Max are treated as 0. For example, Count 150 with Max 99 gives
            // "99+", and Count 5 with Max -1 gives "0+".
            return NormalizedCount > Math.Max(0, Max)
                ? string.Concat(Math.Max(0, Max).ToString(CultureInfo.CurrentCulture), "+")
                : NormalizedCount.ToString(CultureInfo.CurrentCulture);
        }
    }

    /// <summary>
    /// With a dot and no AccessibleText this is null, so no aria-label is written and screen
    /// readers get no count.
    /// </summary>
    private string? AccessibleLabel =>
        AccessibleText ?? (Dot ? null : NormalizedCount.ToString(CultureInfo.CurrentCulture));

    private string ClassName =>
        ClassBuilder.Create("wf-mui-badge")
            .AddClass("wf-mui-badge-dot", Dot)
            .AddClass(Class, !string.IsNullOrWhiteSpace(Class))
            .Build();

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "span");
        __builder.AddMultipleAttributes(1, UserAttributes);
        __builder.AddAttribute(2, "class", ClassName);
        __builder.AddAttribute(3, "style", Style);
        __builder.AddContent(4, ChildContent);

        if (Visible)
        {
            __builder.OpenElement(5, "span");
            __builder.AddAttribute(6, "class", "wf-mui-badge-indicator");
            __builder.AddAttribute(7, "role", "status");
            __builder.AddAttribute(8, "aria-label", AccessibleLabel);
            __builder.OpenElement(9, "span");
            __builder.AddAttribute(10, "aria-hidden", "true");
            __builder.AddContent(11, DisplayText);
            __builder.CloseElement();
            __builder.CloseElement();
        }

        __builder.CloseElement();
    }
}
